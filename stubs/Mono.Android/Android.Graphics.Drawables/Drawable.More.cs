// Part of the stand-in for Android.Graphics.Drawables.Drawable: filters, bounds and mutation (nothing is drawn).
namespace Android.Graphics.Drawables
{
	public abstract partial class Drawable
	{
		public ColorFilter ColorFilter { get; private set; }
		public Rect Bounds { get; set; } = new Rect ();
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;

		public void SetColorFilter (ColorFilter cf) => ColorFilter = cf;
		public void SetColorFilter (Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter (color, mode);
		public void ClearColorFilter () => ColorFilter = null;
		public Drawable Mutate () => this;
		public void SetBounds (int left, int top, int right, int bottom) { }
		public virtual void Draw (Canvas canvas) { }
	}
}
