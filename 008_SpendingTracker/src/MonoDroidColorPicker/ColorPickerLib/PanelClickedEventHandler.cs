/*
 * Handler signature for panel clicks, sharing the ColorChangedEventArgs payload with colour-change
 * handlers.
 */
namespace MonoDroid.ColorPickers
{
    public delegate void PanelClickedEventHandler(object sender, ColorChangedEventArgs e);
}
