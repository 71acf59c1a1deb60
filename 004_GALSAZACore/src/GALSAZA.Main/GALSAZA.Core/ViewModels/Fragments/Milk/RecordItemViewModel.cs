/*
 * Supplies translated labels and figures for a milk record item. The three label properties and
 * the two bar titles translate on each get and store nothing. IndetifiedCowValue,
 * NotIndetifiedCowValue and WeeklyAvgValue raise a change notification on each set, so bound views
 * update when they change. The three double averages are plain properties that raise none, so a
 * view bound to them shows a new value only when it reads them again.
 */
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.ViewModels.Fragments.Milk
{
	public class RecordItemViewModel : BaseMilkItemViewModel
	{
		int _indetifiedCowValue;
		public string IndetifiedCow
		{
			get
			{
				return LocalSettings.GetTranslation("IndetifiedCows", "");
			}
		}

		int _notIndetifiedCowValue;
		public string NotIndetifiedCow
		{
			get
			{
				return LocalSettings.GetTranslation("NotIdentifiedCows", "");
			}
		}

		int _weeklyAvgValue;
		public string AvgMilkCow
		{
			get
			{
				return LocalSettings.GetTranslation("AverageMilkPerCow", "");
			}
		}

		double _avgMilkPerCowValue;

		public double AvgMilkPerCowValue
		{
			get { return _avgMilkPerCowValue; }
			set { _avgMilkPerCowValue = value;}
		}

		public int IndetifiedCowValue
		{
			get
			{
				return _indetifiedCowValue;
			}
			set
			{
				_indetifiedCowValue = value;
				RaisePropertyChanged(() => IndetifiedCowValue);
			}
		}

		public int NotIndetifiedCowValue
		{
			get
			{
				return _notIndetifiedCowValue;
			}
			set
			{
				_notIndetifiedCowValue = value;
				RaisePropertyChanged(() => NotIndetifiedCowValue);
			}
		}

		public int WeeklyAvgValue
		{
			get
			{
				return _weeklyAvgValue;
			}
			set
			{
				_weeklyAvgValue = value;
				RaisePropertyChanged(() => WeeklyAvgValue);
			}
		}

		public double AverageMilkPerCow24 { get; set; }

		public double WeeklyAverageMilkPerCow { get; set; }

		public override string BarTopTitle
		{
			get
			{
				return LocalSettings.GetTranslation("ShiftTotal", "");
			}
		}

		public override string BarBottomTitle
		{
			get
			{
				return "7 " + LocalSettings.GetTranslation("DaysAvarage", "");
			}
		}
	}
}
