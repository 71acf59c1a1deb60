/*
 * Immutable holder pairing a displayed value with its name, unit and primary flag, derived from
 * Java.Lang.Object so it can be passed where Android expects a Java object.
 */
using Java.Lang;

namespace QuavaRel.DiagnosticApp.Android
{
    public class ControlValueItem : Object
    {
        public ControlValueItem(string value, string name, string unit, bool primary)
        {
            Value = value;
            Name = name;
            Unit = unit;
            Primary = primary;
        }

        public string Name { get; private set; }

        public string Unit { get; private set; }

        public string Value { get; private set; }

        public bool Primary { get; private set; }
    }
}
