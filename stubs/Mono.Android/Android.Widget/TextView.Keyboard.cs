// Part of the stand-in for Android.Widget.TextView: keyboard options, gravity and the single-line setting.
namespace Android.Widget
{
	public partial class TextView
	{
		public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
		public Android.Views.GravityFlags Gravity { get; set; }
		public virtual void SetSingleLine (bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
	}
}
