/*
 * Exposes the login callback that a login request resolver reports its results to.
 */
using QuavaRel.ActionProtocol.Callback;

namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces
{
    internal interface ILoginSpecificRequestResolver
    {
        ILoginCallback LoginCallback { get; set; }
    }
}
