/*
 * Assigns fixed numeric codes to packet kinds, with Illegal as 0, the enum's default value.
 * Requests and their responses mostly take adjacent codes, such as ListRequest 9 with ListResponse
 * 10 and OptDataRequest 20 with OptDataResponse 21.
 */
namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    public enum MessagePacketType
    {
        Illegal = 0,
        LoginRequest = 1,
        LoginChallenge = 2,
        ChallengeResponse = 3,
        Logout = 4,
        RequestResponse = 5,
        GetDataRequest = 6,
        DataResponse = 7,
        SubscriptionResponse = 8,
        ListRequest = 9,
        ListResponse = 10,
        TimeRequest = 11,
        TimeResponse = 12,
        CommandRequest = 13,
        SetUserRightsRequest = 14,
        SetDataRequest = 15,
        SetDataResponse = 16,
        PlainLoginRequest = 17,
        OptListRequest = 18,
        OptListResponse = 19,
        OptDataRequest = 20,
        OptDataResponse = 21,
    }
}
