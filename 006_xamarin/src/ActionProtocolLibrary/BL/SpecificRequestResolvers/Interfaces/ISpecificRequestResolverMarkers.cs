namespace QuavaRel.ActionProtocol.BL.SpecificRequestResolvers.Interfaces
{
    internal interface IVarDbSpecificRequestResolver
    {
    }

    internal interface IGetListSpecificRequestResolver
    {
    }

    internal interface ISetVardbSpecificRequestResolver
    {
    }
}
