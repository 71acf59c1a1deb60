/*
 * Reports a button click by id with an attached tag.
 */
namespace QuavaRel.DiagnosticApp.Android
{
    public interface IButtonClickCallback
    {
        void ButtonClicked(string id, object tag);
    }
}
