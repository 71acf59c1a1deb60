using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using SpendingTracker.Utilities;

namespace SpendingTracker.Views
{
	// How often to be reminded to add expenses, and at what time; the reminder is scheduled again on each change.
	public class RemindersFragment : MySherlockFragment
	{
		static readonly string[] frequencies = { "Every Day", "Every Week", "Every Month", "Never" };

		RadioGroup frequency;
		Button time;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var layout = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
			frequency = new RadioGroup(Activity) { Id = Resource.Id.frequency };
			for (int i = 0; i < frequencies.Length; i++)
			{
				frequency.AddView(new RadioButton(Activity) { Text = frequencies[i], Id = i + 1 });
			}
			frequency.Check((int)Utils.getOptionValueForKey("reminders_freq", typeof(int)) + 1);
			frequency.CheckedChange += (sender, e) =>
			{
				Utils.setOptionValueForKey("reminders_freq", e.CheckedId - 1);
				SpendingTrackerApp.Instance.scheduleReminder();
			};
			layout.AddView(frequency);

			time = new Button(Activity) { Id = Resource.Id.time };
			showTime();
			time.Click += (sender, e) =>
			{
				new TimePickerFragment(timeSet, notifyTime()).Show(Activity.SupportFragmentManager, "timePicker");
			};
			layout.AddView(time);
			return layout;
		}

		static DateTime notifyTime()
		{
			return new DateTime((long)Utils.getOptionValueForKey("notify_time_pref", typeof(long)));
		}

		void showTime()
		{
			time.Text = notifyTime().ToString("t");
		}

		void timeSet(object sender, Android.App.TimePickerDialog.TimeSetEventArgs e)
		{
			Utils.setOptionValueForKey("notify_time_pref", new DateTime(2000, 1, 1, e.HourOfDay, e.Minute, 0).Ticks);
			showTime();
			SpendingTrackerApp.Instance.scheduleReminder();
		}
	}
}
