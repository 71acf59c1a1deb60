/*
 * Carries the text a user entered for a line's new value.
 */
namespace QuavaRel.MenuProtocol.EventArgs
{
    public class UpdateValueEventArgs : System.EventArgs
    {
        public string StringValue { get; set; }

        public UpdateValueEventArgs()
        {
        }
    }
}
