/*
 * Scaling operations stored as byte codes 0 to 4.
 */
namespace QuavaRel.ActionProtocol.Controller
{
    public enum WP4000ScaleType : byte
    {
        None = 0,
        Divide = 1,
        Multiply = 2,
        ExponentMultiply = 3,
        ExponentDivide = 4,
    }
}
