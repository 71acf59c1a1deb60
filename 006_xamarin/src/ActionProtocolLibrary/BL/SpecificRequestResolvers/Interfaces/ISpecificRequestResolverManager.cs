/*
 * Looks up the specific request resolver that handles a given request type.
 */
namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces
{
    internal interface ISpecificRequestResolverManager
    {
        SpecificRequestResolver GetSpecificRequestResolver(RequestType type);
    }
}
