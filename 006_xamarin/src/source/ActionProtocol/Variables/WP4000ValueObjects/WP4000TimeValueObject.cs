/*
 * A long value object for time values, with no behaviour beyond WP4000LongValueObject.
 */
namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    class WP4000TimeValueObject : WP4000LongValueObject
    {
        public WP4000TimeValueObject(WP4000Type wp4000Type) : base(wp4000Type) {}
    }
}
