/*
 * Names three graph kinds, plus aliases that share their values.
 */
namespace GALSAZA.Core.ViewModels
{
    public enum GraphTypes
    {
        AtivityAndRuminationChanges,
        Rumination24h,
        MilkYield,
        /// <summary>
        /// Activity and HealthIndex both equal 0.
        /// </summary>
        Activity = AtivityAndRuminationChanges, HealthIndex = AtivityAndRuminationChanges,
        Rumination = Rumination24h, ColorMark = Rumination24h,
        Milk = MilkYield, Yield = MilkYield
    }
}
