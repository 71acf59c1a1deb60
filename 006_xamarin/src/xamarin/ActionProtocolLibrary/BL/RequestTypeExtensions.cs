namespace QuavaRel.ActionProtocol.BL
{
    internal static class RequestTypeExtensions
    {
        public static string ConvertToString(this RequestType requestType)
        {
            return requestType.ToString();
        }
    }
}
