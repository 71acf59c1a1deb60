// Stand-in for OxyPlot.Xamarin.Android.PlotView (OxyPlot's Android control): shows a PlotModel (OxyPlot.Core) in a view of
// a fixed client area; Invalidate updates the model's data, as the control does before it draws.
using Android.Content;
using Android.Views;

namespace OxyPlot.Xamarin.Android
{
	public partial class PlotView : View, IPlotView
	{
		PlotModel model;

		public PlotView (Context context) : base (context)
		{
		}

		public PlotModel Model {
			get => model;
			set {
				((IPlotModel) model)?.AttachPlotView (null);
				model = value;
				((IPlotModel) model)?.AttachPlotView (this);
				InvalidatePlot (true);
			}
		}

		public OxyRect ClientArea => new OxyRect (0, 0, 480, 320);

		Model IView.ActualModel => model;
		PlotModel IPlotView.ActualModel => model;
		public IController ActualController => null;

		public void InvalidatePlot (bool updateData = true)
		{
			((IPlotModel) model)?.Update (updateData);
			Invalidate ();
		}

		public void HideTracker () { }
		public void HideZoomRectangle () { }
		public void SetClipboardText (string text) { }
		public void SetCursorType (CursorType cursorType) { }
		public void ShowTracker (TrackerHitResult trackerHitResult) { }
		public void ShowZoomRectangle (OxyRect rectangle) { }
	}
}
