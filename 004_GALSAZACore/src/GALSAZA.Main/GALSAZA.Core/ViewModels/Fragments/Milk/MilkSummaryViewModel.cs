/*
 * Supplies the translated labels for the 24-hour milk summary, plus two plain drop values. Each
 * label is looked up again on every get through LocalSettings.GetTranslation, and some are
 * prefixed with a fixed count. If a key is missing while other translations are loaded, the lookup
 * returns # plus the lowercased key, so HeaderTitle would read 24 #hoursummary.
 */
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.ViewModels.Fragments.Milk
{
	public class MilkSummaryViewModel : BaseMilkItemViewModel
	{
		public string CowsMilkLastShift
		{
			get
			{
				return LocalSettings.GetTranslation("Milkcowsmilkedlastshift", "");
			}
		}

		public string Houres24
		{
			get
			{
				return "24 " + LocalSettings.GetTranslation("Hours", "");
			}
		}

		public string Days7
		{
			get
			{
				return "7 " + LocalSettings.GetTranslation("Days", "");
			}
		}

		public string AverageMilkPerCow
		{
			get
			{
				return LocalSettings.GetTranslation("AverageMilkPerCow", "");
			}
		}

		public override string HeaderTitle
		{
			get
			{
				return "24 " + LocalSettings.GetTranslation("HourSummary", "");
			}
		}

		public override string BarTopTitle
		{
			get
			{
				return "24 " + LocalSettings.GetTranslation("HoursTotal", "");
			}
		}

		public override string BarBottomTitle
		{
			get
			{
				return "7 " + LocalSettings.GetTranslation("DaysAvarage", "");
			}
		}
		public double HourDropValue { get; set; }
		public double DaysDropValue { get; set; }
	}
}
