// Stand-in for Android.App.AlarmManager: alarms are recorded (nothing fires them on the Device).
using System.Collections.Generic;

namespace Android.App
{
	public partial class AlarmManager : Java.Lang.Object
	{
		public static List<(AlarmType type, long time, PendingIntent operation)> Alarms { get; } = new List<(AlarmType, long, PendingIntent)> ();

		public const long IntervalDay = 86400000;

		public bool CanScheduleExactAlarms () => true;
		public void Set (AlarmType type, long triggerAtMillis, PendingIntent operation) => Alarms.Add ((type, triggerAtMillis, operation));
		public void SetExact (AlarmType type, long triggerAtMillis, PendingIntent operation) => Set (type, triggerAtMillis, operation);
		public void SetAndAllowWhileIdle (AlarmType type, long triggerAtMillis, PendingIntent operation) => Set (type, triggerAtMillis, operation);
		public void SetRepeating (AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) => Set (type, triggerAtMillis, operation);
		public void Cancel (PendingIntent operation) => Alarms.RemoveAll (a => a.operation?.Intent?.ComponentType == operation?.Intent?.ComponentType);
	}
}
