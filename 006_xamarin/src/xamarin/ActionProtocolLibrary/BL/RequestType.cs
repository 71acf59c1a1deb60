namespace QuavaRel.ActionProtocol.BL
{
    /// <summary>
    /// Contains all names of requests used in action protocol
    /// </summary>
    public enum RequestType
    {
        /// <summary>
        /// Key that ISpecificRequestResolverManager uses to pick a resolver.
        /// </summary>
        GetVardb,
        Login,
        LoginChallenge,
        PlainLogin,
        ListRequest,
        SetData
    }
}
