namespace QuavaRel.ActionProtocol.Controller
{
    /// <summary>
    /// Value type codes of a Type1 variable object that get special handling.
    /// </summary>
    public enum ValueType1
    {
        Time = WP4000Type.TypeTIME,
    }
}
