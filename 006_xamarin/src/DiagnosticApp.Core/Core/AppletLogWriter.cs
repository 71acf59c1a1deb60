namespace QuavaRel.MenuProtocol
{
	/// <summary>
	/// Writes the applet's errors to the loger set by <see cref="BL.Applet.SetLoger"/>.
	/// </summary>
	internal static class AppletLogWriter
	{
		public static IApplerLoger Loger { get; set; }

		public static void Error(object message)
		{
			var loger = Loger;
			if (loger != null)
			{
				loger.Error(message);
			}
		}
	}
}
