/*
 * Handler signature: a sender object plus ColorChangedEventArgs describing the change.
 */
namespace MonoDroid.ColorPickers
{
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);
}
