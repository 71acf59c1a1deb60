namespace GALSAZA.Core.ViewModels
{
    public enum GraphTypes
    {
        AtivityAndRuminationChanges,
        Rumination24h,
        MilkYield
    }
}
