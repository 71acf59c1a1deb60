/*
 * Maps a request type to its resolver. Each resolver is created on first use and the same instance
 * is returned afterwards, so one resolver serves all requests of its type. Any state set on it,
 * such as a LoginCallback, is shared by those requests. Types without a case get null.
 */
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers
{
    internal class SpecificRequestResolverManager : ISpecificRequestResolverManager
    {
        /// <summary>
        /// Most fields hold interface types, so each is cast back to SpecificRequestResolver when
        /// returned.
        /// </summary>
        private IVarDbSpecificRequestResolver _varDbSpecificRequestResolver;
        private ILoginSpecificRequestResolver _plainLoginSpecificRequestResolver;
        /// <summary>
        /// Held by its concrete type, so its return needs no cast.
        /// </summary>
        private LoginSpecificRequestResolver _loginSpecificRequestResolver;
        private ILoginSpecificRequestResolver _loginChallengeSpecificRequestResolver;
        private IGetListSpecificRequestResolver _listSpecificRequestResolver;
        private ISetVardbSpecificRequestResolver _setVardbSpecificRequestResolver;

        public SpecificRequestResolver GetSpecificRequestResolver(RequestType type)
        {
            // Example: two GetVardb lookups return the same GetVarDbSpecificRequestResolver
            // object, while a type with no case below returns null.
            switch (type)
            {
                case RequestType.GetVardb:
                    if (_varDbSpecificRequestResolver == null)
                        _varDbSpecificRequestResolver = new GetVarDbSpecificRequestResolver();
                    return (SpecificRequestResolver)_varDbSpecificRequestResolver;
                case RequestType.PlainLogin:
                    if (_plainLoginSpecificRequestResolver == null)
                        _plainLoginSpecificRequestResolver = new PlainLoginSpecificRequestResolver();
                    return (SpecificRequestResolver)_plainLoginSpecificRequestResolver;
                case RequestType.Login:
                    if (_loginSpecificRequestResolver == null)
                        _loginSpecificRequestResolver = new LoginSpecificRequestResolver();
                    return _loginSpecificRequestResolver;
                case RequestType.LoginChallenge:
                    if (_loginChallengeSpecificRequestResolver == null)
                        _loginChallengeSpecificRequestResolver = new LoginChallengeSpecificRequestResolver();
                    return (SpecificRequestResolver)_loginChallengeSpecificRequestResolver;
                case RequestType.ListRequest:
                    if (_listSpecificRequestResolver == null)
                        _listSpecificRequestResolver = new GetListSpecificRequestResolver();
                    return (SpecificRequestResolver)_listSpecificRequestResolver;
                case RequestType.SetData:
                    if (_setVardbSpecificRequestResolver == null)
                        _setVardbSpecificRequestResolver = new SetVardbSpecificRequestResolver();
                    return (SpecificRequestResolver)_setVardbSpecificRequestResolver;
                default:
                    return null;
            }
        }
    }
}
