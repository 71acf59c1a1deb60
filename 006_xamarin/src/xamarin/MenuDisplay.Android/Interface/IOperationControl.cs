/*
 * A disposable operation control with its view, the item it shows, and sizing by orientation or
 * explicit size; SetNewItemAndStartRequesting swaps the item under an Android context.
 */
using Android.Content;
using Android.Views;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.OperationItems;

namespace QuavaRel.DiagnosticApp.Android
{
    public interface IOperationControl : IObjectiveDisposable
    {
        View ControlView { get; }
        int GetWidth(bool landscape);
        int GetHeight(bool landscape);
        ControlItem Item { get; }
        void SetNewItemAndStartRequesting(ControlItem item, Context context);
        void SetSize(bool isLandscape);
        void SetSize(int x, int y);
        void Redraw();
    }
}
