// Stand-in for Android.Widget.SeekBar.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class SeekBar : ProgressBar
	{
		public SeekBar (Context context) : base (context)
		{
		}

		public SeekBar (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		public new int Progress {
			get => base.Progress;
			set {
				base.Progress = value;
				ProgressChanged?.Invoke (this, new ProgressChangedEventArgs (this, value, true));
			}
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs (SeekBar seekBar, int progress, bool fromUser)
			{
				SeekBar = seekBar;
				Progress = progress;
				FromUser = fromUser;
			}

			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
	}
}
