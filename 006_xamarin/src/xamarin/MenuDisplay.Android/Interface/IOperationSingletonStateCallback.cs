/*
 * Reports loading start, loading end with header controls, sections and an exception message, and
 * updates.
 */
using QuavaRel.DiagnosticApp.Core.OperationItems;

namespace QuavaRel.DiagnosticApp.Android
{
    public interface IOperationSingletonStateCallback
    {
        void LoadingStarted();

        void LoadingFinished(ControlItem[] headerControls, SectionItem[] sections, string exception);

        void Updated();
    }
}
