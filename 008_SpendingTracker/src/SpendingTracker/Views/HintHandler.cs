/*
 * Process-wide singleton that shows at most one floating hint at a time over the current activity.
 * showHint skips hints whose name is already stored as shown. Under a lock, it marks a hint as
 * showing, stores the name and starts a 100 ms timer. On the UI thread, showHintOnUIThread then
 * builds a Hint, positions it next to a source view, adds it to the window's decor view, fades it
 * in and schedules its dismissal. dismissHintOnUIThread stops the timer and removes or fades the
 * hint, then clears the showing state so the next hint can appear. The timer, the hint and the
 * showing flag are shared between the timer threads and the UI thread.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Views.Animations;
using Android.OS;
using Android.Graphics;
using Android.Content;
using SpendingTracker.Utilities;
using System.Collections.Generic;
using System.Threading;

namespace SpendingTracker.Views
{
    public sealed class HintHandler
    {
        private static readonly HintHandler instance = new HintHandler();
        /// <summary>
        /// True from the moment a hint is claimed until it is dismissed. It is volatile because
        /// timer callbacks and UI-thread code read it outside the lock.
        /// </summary>
        private volatile bool hintShowing = false;
        /// <summary>
        /// Holds only one pending callback at a time, either the delayed show or the delayed
        /// dismissal. createTimer disposes any earlier timer before making a new one.
        /// </summary>
        private Timer timer;
        private Hint hint;
        private object mutex = new object();

        /// <summary>
        /// Time in seconds before a hint that is shown dismisses itself. It is multiplied by 1000
        /// to get the timer's milliseconds.
        /// </summary>
        private int hint_duration = 18;

        private HintHandler() { }

        public static HintHandler Instance {
            get {
                return instance;
            }
        }

        public bool hintShown(string hintName) {
            // A hint name counts as shown once its option value is enabled. showHint writes that
            // value, so each named hint appears only once.
            return Utils.optionEnabled(hintName);
        }

        public void showHelp(int width, int height, Dictionary<string, string> helpText, SpeechBubble.Position voicePosition, View source, SpeechBubble.Position sourcePosition) {
            lock (mutex) {
                // Returns at once while another hint is showing, so help is never stacked over an
                // existing hint.
                if (hintShowing) {
                    return;
                }
                hintShowing = true;
                showHintOnUIThread(width, height, helpText, voicePosition, source, sourcePosition, 10);
            }
        }

        public bool showHint(string hintName, int width, int height, string hintText, View source = null, SpeechBubble.Position sourcePosition = SpeechBubble.Position.TopMiddle)
        {
            return showHint(hintName, width, height, hintText, SpeechBubble.Position.BottomMiddle, source, sourcePosition);
        }

        /// <summary>
        /// Returns false when this hint was shown before or another hint is on screen. Otherwise it
        /// returns true and the hint appears about 100 ms later.
        /// </summary>
        public bool showHint(string hintName, int width, int height, string hintText, SpeechBubble.Position voicePosition, View source = null, SpeechBubble.Position sourcePosition = SpeechBubble.Position.TopMiddle, int offset = 10) {
            if (hintShown(hintName)) {
                return false;
            }
            lock (mutex) {
                if (hintShowing) {
                    return false;
                }
                hintShowing = true;
                // The name is stored as shown before the hint is actually displayed, so a failed
                // display still counts as shown.
                Utils.setOptionValueForKey(hintName, (object)true);
                var hintParams = new HintParams(width, height, hintText, voicePosition, source, sourcePosition, offset);
                // The timer fires once, after 100 ms, on a thread-pool thread. That is why
                // showHintOnUIThread then marshals its work onto the UI thread.
                timer = createTimer(showHintOnUIThread, hintParams, 100);
                return true;
            }
        }

        public void showHintOnUIThread(object param) {
            var hintParams = (HintParams)param;
            // Skips the call when a hint is already attached, when there are no parameters or when
            // there is no current activity.
            if (this.hint != null || hintParams == null || SpendingTrackerApp.Instance.CurrentActivity == null) {
                return;
            }
            SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() =>
            {
                if (SpendingTrackerApp.Instance.CurrentActivity == null) {
                    return;
                }
                try {
                    var deviceHeight = Utils.getDeviceHeight(SpendingTrackerApp.Instance.CurrentActivity);
                    // Height of whatever part of the screen the decor view does not cover. It is
                    // the default top margin when no source view gives a position.
                    var topParent = deviceHeight - SpendingTrackerApp.Instance.CurrentActivity.Window.DecorView.MeasuredHeight;
                    var leftMargin = 0;
                    this.hint = new Hint(SpendingTrackerApp.Instance.CurrentActivity, hintParams.hintText, hintParams.voicePosition);
                    FrameLayout.LayoutParams layoutpars = null;
                    var topMargin = topParent;
                    if (hintParams.source != null) {
                        var location = new int[2];
                        hintParams.source.GetLocationInWindow(location);
                        switch (hintParams.sourcePosition) {
                            case SpeechBubble.Position.TopMiddle:
                                // Centres the hint horizontally over the source, but never closer
                                // than getDP(10) to the left edge. Example: a source at x 300 with
                                // width 120 and a hint width of 200 gives max(getDP(10), 300 + 60
                                // - getDP(100)). Note that width / 2 is an integer division done
                                // before getDP.
                                leftMargin = Math.Max(Utils.getDP(10), location[0] + hintParams.source.Width / 2 - Utils.getDP(hintParams.width / 2));
                                topMargin = location[1] - Utils.getDP(hintParams.height);
                                layoutpars = new FrameLayout.LayoutParams(Utils.getDP(hintParams.width), Utils.getDP(hintParams.height), GravityFlags.Left | GravityFlags.Top);
                                break;
                            case SpeechBubble.Position.BottomMiddle:
                                leftMargin = Math.Max(Utils.getDP(10), location[0] + hintParams.source.Width / 2 - Utils.getDP(hintParams.width / 2));
                                // Places the hint over the source's bottom edge, raised by twice
                                // the scaled offset and moved right by the scaled offset.
                                topMargin = location[1] + hintParams.source.Height - Utils.getDP(hintParams.offset) - Utils.getDP(hintParams.offset);
                                leftMargin += Utils.getDP(hintParams.offset);
                                layoutpars = new FrameLayout.LayoutParams(Utils.getDP(hintParams.width), Utils.getDP(hintParams.height), GravityFlags.Left | GravityFlags.Top);
                                break;
                            case SpeechBubble.Position.LeftMiddle:
                                leftMargin = location[0] - Utils.getDP(hintParams.width);
                                topMargin = location[1];
                                layoutpars = new FrameLayout.LayoutParams(Utils.getDP(hintParams.width), Utils.getDP(hintParams.height), GravityFlags.Left | GravityFlags.Top);
                                break;
                            case SpeechBubble.Position.TopLeft:
                                leftMargin = location[0] - Utils.getDP(hintParams.width - hintParams.offset);
                                topMargin = location[1] - Utils.getDP(hintParams.height - hintParams.offset);
                                layoutpars = new FrameLayout.LayoutParams(Utils.getDP(hintParams.width), Utils.getDP(hintParams.height), GravityFlags.Left | GravityFlags.Top);
                                break;
                            case SpeechBubble.Position.TopRight:
                                leftMargin = location[0] + hintParams.offset;
                                topMargin = location[1] - Utils.getDP(hintParams.height);
                                layoutpars = new FrameLayout.LayoutParams(Utils.getDP(hintParams.width), Utils.getDP(hintParams.height), GravityFlags.Left | GravityFlags.Top);
                                break;
                            case SpeechBubble.Position.BottomLeft:
                                leftMargin = location[0] - Utils.getDP(hintParams.width - hintParams.offset);
                                topMargin = location[1] + Utils.getDP(hintParams.offset);
                                layoutpars = new FrameLayout.LayoutParams(Utils.getDP(hintParams.width), Utils.getDP(hintParams.height), GravityFlags.Left | GravityFlags.Top);
                                break;
                        }
                    }
                    // Used when there is no source view or when sourcePosition is not handled
                    // above. The hint is then centred by gravity, with the default margins still
                    // applied.
                    if (layoutpars == null) {
                        layoutpars = new FrameLayout.LayoutParams(Utils.getDP(hintParams.width), Utils.getDP(hintParams.height), GravityFlags.Center);
                    }
                    layoutpars.TopMargin = topMargin;
                    layoutpars.LeftMargin = leftMargin;

                    ((ViewGroup)SpendingTrackerApp.Instance.CurrentActivity.Window.DecorView).AddView(hint, layoutpars);
                    // Posted so that it runs after layout, when the close button's hit rectangle
                    // has real bounds.
                    SpendingTrackerApp.Instance.CurrentActivity.Window.DecorView.Post(new Action(() =>
                    {
                        try {
                            var button = this.hint.FindViewById<ImageButton>(Resource.Id.close);

                            var touchableRect = new Rect();
                            button.GetHitRect(touchableRect);
                            // Widens the close button's touch area by getDP(50) on every side. It
                            // works through a TouchDelegate on the button's parent, so a small
                            // button is still easy to tap.
                            touchableRect.Top -= Utils.getDP(50);
                            touchableRect.Bottom += Utils.getDP(50);
                            touchableRect.Left -= Utils.getDP(50);
                            touchableRect.Right += Utils.getDP(50);
                            TouchDelegate touchableDelegate = new TouchDelegate(touchableRect, button);

                            if (button.Parent != null) {
                                ((View)button.Parent).TouchDelegate = touchableDelegate;
                            }
                        } catch (Exception) {
                        }
                    }));

                    var showAnim = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity, Android.Resource.Animation.FadeIn);
                    this.hint.StartAnimation(showAnim);
                    // Schedules dismissal with fade set to true after hint_duration seconds. This
                    // replaces the finished show timer.
                    this.timer = createTimer(dismissHintOnUIThread, true, this.hint_duration * 1000);
                } catch (Exception) {
                }
            });
        }
   
        public void dismissHintOnUIThread(object param) {
            lock (mutex) {
                // Stops any pending show or dismissal first, so a manual close and the
                // auto-dismiss timer cannot both run the removal.
                destroyTimer();
                if (this.hint == null) {
                    this.hintShowing = false;
                    return;
                }
                if (SpendingTrackerApp.Instance.CurrentActivity == null) {
                    return;
                }
                // Fade comes from the boxed bool that was passed in, true from both the close
                // button and the auto-dismiss timer. With fade, the hint plays a fade-out and is
                // set to Gone, but it stays attached to the decor view. Without fade, it is
                // removed from its parent.
                var fade = (bool)param;
                SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() =>
                {
                    if (SpendingTrackerApp.Instance.CurrentActivity != null && this.hint != null && hint.Parent != null) {
                        if (fade) {
                            var hideAnim = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity, Android.Resource.Animation.FadeOut);
                            this.hint.StartAnimation(hideAnim);
                            this.hint.Visibility = ViewStates.Gone;
                        } else {
                            ((ViewGroup)this.hint.Parent).RemoveView(hint);
                        }
                    }
                    // Cleared on the UI thread after the view work is done, so a new hint cannot
                    // start while the old one is still being removed.
                    this.hintShowing = false;
                    this.hint = null;
                });
            }
        }

        public void showHint(int width, int height, string hintText, SpeechBubble.Position voicePosition, View source, SpeechBubble.Position sourcePosition, int offset) { }
        public void showHintOnUIThread(int width, int height, string hintText, SpeechBubble.Position voicePosition, View source, SpeechBubble.Position sourcePosition, int offset) {
            showHintOnUIThread(width, height, new Dictionary<string, string>() { { "header", hintText } }, voicePosition, source, sourcePosition, offset);
        }
        public void showHintOnUIThread(int width, int height, Dictionary<string, string> text, SpeechBubble.Position voicePosition, View source, SpeechBubble.Position sourcePosition, int offset) { }

        /// <summary>
        /// Both arguments set to -1 stop the old timer before it is disposed. A period of 0 makes
        /// the new timer fire only once.
        /// </summary>
        private Timer createTimer(TimerCallback callback, object param, int dueTime) {
            if (timer != null) {
                timer.Change(-1, -1);
                timer.Dispose();
            }
            return new Timer(callback, param, dueTime, 0);
        }

        private void destroyTimer() {
            if (timer != null) {
                timer.Change(-1, -1);
                timer.Dispose();
                timer = null;
            }
        }

        private class HintParams {
            public int width;
            public int height;
            public string hintText;
            public SpeechBubble.Position voicePosition;
            public View source;
            public SpeechBubble.Position sourcePosition;
            public int offset;

            public HintParams(int width, int height, string hintText, SpeechBubble.Position voicePosition, View source, SpeechBubble.Position sourcePosition, int offset) {
                this.width = width;
                this.height = height;
                this.hintText = hintText;
                this.voicePosition = voicePosition;
                this.source = source;
                this.sourcePosition = sourcePosition;
                this.offset = offset;
            }
        }

		public static bool arePrimaryHintsShown() {
			var shownSpending = Instance.hintShown("hint_spending");

			// On tablets the rotate hint counts as shown whatever its stored value.
			var shownRotate = Utils.isTablet() || Instance.hintShown("hint_rotate");

			var shownDate = Instance.hintShown("hint_date");
			return shownSpending && shownRotate && shownDate;
		}
    }
}
