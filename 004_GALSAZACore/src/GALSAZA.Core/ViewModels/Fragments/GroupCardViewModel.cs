/*
 * Drives one group's card screen. Initialize takes the group id, name, graph type and browsing
 * list from the navigation argument and the shared group record repository. InitGroupCardTask
 * loads the group's report record when none is held, and InitGetChartsTask or the chart-type
 * command fetches one graph and rebuilds the series data. The previous/next commands move an index
 * through FullRecordList, write it back to the repository, publish a NavigateBetweenCows message
 * and disable both buttons until AllowNavigation is called. Chart data and axis values raise no
 * change notification themselves; the only notification after a rebuild is IsGotCharts or
 * IsChangedCharts being set to true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Models.Graphs;
using GALSAZA.Core.Models.Graphs.Group;
using static GALSAZA.Core.Models.Graphs.Group.GroupGraph;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.ViewModels.Fragments
{
	public class GroupCardViewModel : BaseViewModel<GroupCardArgs>
	{
		private int _groupId;
		private string _groupName;
		private bool _hasPrevGroup;
		private bool _hasNextGroup;
		private bool _hasHighRuminationAlert;
		private bool _hasIntermediateRuminationAlert;
		private bool _hasHighActivityAlert;
		private bool _hasIntermediateActivityAlert;
		private GroupRoutineReportRecord _currentGroup;
		private int _groupIndex;
		private double _yAxesMin;
		private double _yAxesMax;
		private double _yAxesInc;
		private GroupGraphType _currentGraphType;
		private Dictionary<GroupEventTypes, string> _groupEventImages;
		private string _graphTitle;
		private string _legend1Title;
		private string _legend2Title;
		private bool _isGotCharts;
		private bool _isChangedCharts;
		/// <summary>
		/// Set once the first graph response carrying events is applied; later fetches, including
		/// those for other chart types, keep the events from that first response.
		/// </summary>
		private bool _eventsAdded;

		/// <summary>
		/// Starts on the routine activity graph with empty series and events, so bindings see
		/// non-null collections before any fetch; Points and GraphData stay null until
		/// SetChartSeries runs.
		/// </summary>
		public GroupCardViewModel()
		{
			CurrentGraphType = GroupGraphType.RoutineActivity;
			GraphSeries = new List<GroupGraphSeries>();
			GroupEvents = new Dictionary<int, List<GroupEvent>>();
			InitGroupEventImages();
		}

		public GroupRoutineReportRecord CurrentGroup
		{
			get => _currentGroup;
			set
			{
				_currentGroup = value;
				RaisePropertyChanged(() => CurrentGroup);
			}
		}

		/// <summary>
		/// Notifies only when assigned true; assigning false is silent, and assigning true again
		/// notifies again because there is no equality check.
		/// </summary>
		public bool IsGotCharts
		{
			get => _isGotCharts;

			set
			{
				_isGotCharts = value;

				if (_isGotCharts)
				{
					RaisePropertyChanged(() => IsGotCharts);
				}
			}
		}

		/// <summary>
		/// Same pattern as IsGotCharts: only a true assignment raises the change, and it does so
		/// every time.
		/// </summary>
		public bool IsChangedCharts
		{
			get => _isChangedCharts;

			set
			{
				_isChangedCharts = value;

				if (_isChangedCharts)
				{
					RaisePropertyChanged(() => IsChangedCharts);
				}
			}
		}

		public string Title => LocalSettings.GetTranslation("GroupCard", "Group Card");

		public string GroupActivityGraphTitle => LocalSettings.GetTranslation("GroupActivityGraph", "Group Activity");
		public string GroupRuminationGraphTitle => LocalSettings.GetTranslation("GroupRuminationGraph", "Group Rumination");
		public string GroupHeatStressGraphTitle => LocalSettings.GetTranslation("HeatStressGroupReport", "Heat Stress");

		public int GroupId
		{
			get => _groupId;
			set => _groupId = value;
		}

		public string GroupName
		{
			get => _groupName;
			set => _groupName = value;
		}

		/// <summary>
		/// Each successful fetch rebuilds this list in place with Clear then Add, so the list
		/// instance held by bindings never changes.
		/// </summary>
		public List<GroupGraphSeries> GraphSeries { get; private set; }

		/// <summary>
		/// Index i here and in GraphData matches index i of GraphSeries; SetChartSeries replaces
		/// both lists wholesale.
		/// </summary>
		public List<List<GroupGraphPoint>> Points { get; private set; }

		public List<Dictionary<DateTime, double?>> GraphData { get; private set; }

		/// <summary>
		/// The axis values are set only by InitGraph and raise no change notification.
		/// </summary>
		public double YAxesMin
		{
			get => _yAxesMin;
			private set => _yAxesMin = value;
		}

		public double YAxesMax
		{
			get => _yAxesMax;
			private set => _yAxesMax = value;
		}

		public double YAxesInc
		{
			get => _yAxesInc;
			private set => _yAxesInc = value;
		}

		public Dictionary<GroupEventTypes, string> GroupEventImages
		{
			get => _groupEventImages;
			set => _groupEventImages = value;
		}

		public string GraphTitle
		{
			get => _graphTitle;
			set
			{
				_graphTitle = value;
				RaisePropertyChanged(() => GraphTitle);
			}
		}

		public string Legend1Title
		{
			get => _legend1Title;
			set
			{
				_legend1Title = value;
				RaisePropertyChanged(() => Legend1Title);
			}
		}

		public string Legend2Title
		{
			get => _legend2Title;
			set
			{
				_legend2Title = value;
				RaisePropertyChanged(() => Legend2Title);
			}
		}

		private ObservableCollection<GroupRoutineReportRecord> _fullRecordList;
		public ObservableCollection<GroupRoutineReportRecord> FullRecordList
		{
			get
			{
				return _fullRecordList;
			}
			set
			{
				_fullRecordList = value;
				RaisePropertyChanged(() => FullRecordList);
			}
		}

		BaseCommand<GroupGraphType> _setChartTypeByTypeCommand;
		public BaseCommand<GroupGraphType> SetChartTypeByTypeCommand => _setChartTypeByTypeCommand = _setChartTypeByTypeCommand ?? new BaseCommand<GroupGraphType>(async (graphType) => await ExecuteSetChartType(graphType));

		Dictionary<int, List<GroupEvent>> _groupEvents;

		public Dictionary<int, List<GroupEvent>> GroupEvents
		{
			get => _groupEvents;
			set
			{
				_groupEvents = value;
				RaisePropertyChanged(() => GroupEvents);
			}
		}

		BaseCommand _showPreviousCardCommand;
		public BaseCommand ShowPreviousCardCommand => _showPreviousCardCommand = _showPreviousCardCommand ?? (new BaseCommand(ExecuteShowPreviousCard));

		BaseCommand _showNextCardCommand;
		public BaseCommand ShowNextCardCommand => _showNextCardCommand = _showNextCardCommand ?? (new BaseCommand(ExecuteShowNextCard));

		public bool HasNextGroup
		{
			get => _hasNextGroup;
			set
			{
				_hasNextGroup = value;
				RaisePropertyChanged(() => HasNextGroup);
			}
		}

		public bool HasPrevGroup
		{
			get => _hasPrevGroup;
			set
			{
				_hasPrevGroup = value;
				RaisePropertyChanged(() => HasPrevGroup);
			}
		}

		public bool HasHighRuminationAlert
		{
			get => _hasHighRuminationAlert;
			set
			{
				_hasHighRuminationAlert = value;
				RaisePropertyChanged(() => HasHighRuminationAlert);
			}
		}

		public bool HasIntermediateRuminationAlert
		{
			get => _hasIntermediateRuminationAlert;
			set
			{
				_hasIntermediateRuminationAlert = value;
				RaisePropertyChanged(() => HasIntermediateRuminationAlert);
			}
		}

		public bool HasHighActivityAlert
		{
			get => _hasHighActivityAlert;
			set
			{
				_hasHighActivityAlert = value;
				RaisePropertyChanged(() => HasHighActivityAlert);
			}
		}

		public bool HasIntermediateActivityAlert
		{
			get => _hasIntermediateActivityAlert;
			set
			{
				_hasIntermediateActivityAlert = value;
				RaisePropertyChanged(() => HasIntermediateActivityAlert);
			}
		}

		/// <summary>
		/// True only when the card was opened with a non-empty browsing list; it is raised
		/// explicitly after InitGroupCardTask finds the record.
		/// </summary>
		public bool IsFromReport => _fullRecordList != null && _fullRecordList.Count != 0;

		public GroupGraphType CurrentGraphType
		{
			get => _currentGraphType;
			set
			{
				_currentGraphType = value;
				RaisePropertyChanged(() => CurrentGraphType);
			}
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			_groupId = NavigationParameter.GroupId;
			_groupName = NavigationParameter.GroupName;
			// The repository's list is handed over once: it is copied here and then set to null,
			// so a later card opened without a fresh list gets an empty FullRecordList and no
			// navigation, while GroupIndex is left in place.
			var records = IocHelper.Resolve<IGroupRecordRepository>().RecordList;
			_groupIndex = IocHelper.Resolve<IGroupRecordRepository>().GroupIndex;
			FullRecordList = records == null ? new ObservableCollection<GroupRoutineReportRecord>() : new ObservableCollection<GroupRoutineReportRecord>(records);
			IocHelper.Resolve<IGroupRecordRepository>().RecordList = null;

			await RaisePropertyChanged(() => GroupId);
			await RaisePropertyChanged(() => GroupName);

			// Example: with five records at index 4, prev is true and next is false; with an empty
			// list, Count - 1 is -1, so next is false.
			HasPrevGroup = _groupIndex > 0;
			HasNextGroup = _groupIndex < FullRecordList.Count - 1;

			// RoutineActivity is the constructor default, so only other types need setting, and
			// IsChangedCharts announces the chosen type before any chart is fetched.
			if (NavigationParameter.CurrentGraphType != GroupGraphType.RoutineActivity)
			{
				CurrentGraphType = NavigationParameter.CurrentGraphType;
				IsChangedCharts = true;
			}
		}

		public async Task InitGroupCardTask()
		{
			try
			{
				// The report is fetched only when no record is held; NavigateFromCurrentGroupCard
				// clears CurrentGroup so the next call loads the new group.
				if (CurrentGroup == null)
				{
					var groupReport = await KPIsAndReportsWebAccessManager.GetInstance().GetGroupRoutineReportAsync();

					// Leaves CurrentGroup null when the report is missing or empty, or when no
					// group id was set.
					if (groupReport?.Data == null || groupReport.Data.Result.Count == 0 || _groupId == 0)
					{
						return;
					}

					// SingleOrDefault yields null when no record matches and throws
					// InvalidOperationException when several do; the catch below rethrows that
					// exception with the group id in the message.
					CurrentGroup = groupReport.Data.Result.SingleOrDefault(g => g.GroupId == _groupId);

					await RaisePropertyChanged(() => IsFromReport);
				}
			}
			catch (InvalidOperationException ox)
			{
				throw new InvalidOperationException("GroupId = " + _groupId, ox);
			}
		}

		public async Task InitGetChartsTask()
		{
			await GetGraphAsync();
			IsGotCharts = true;
		}

		/// <summary>
		/// Recomputes both flags from the current index with the same bounds as Initialize; it is
		/// the counterpart of PreventNavigation, which NavigateFromCurrentGroupCard calls last.
		/// </summary>
		public void AllowNavigation()
		{
			HasPrevGroup = _groupIndex > 0;
			HasNextGroup = _groupIndex < FullRecordList.Count - 1;
		}

		public void PreventNavigation()
		{
			HasPrevGroup = false;
			HasNextGroup = false;
		}

		/// <summary>
		/// Moves the index before navigating; the flags set here are overridden by
		/// PreventNavigation at the end of NavigateFromCurrentGroupCard.
		/// </summary>
		private void ExecuteShowPreviousCard()
		{
			HasNextGroup = true;
			_groupIndex--;
			HasPrevGroup = _groupIndex >= 0;

			NavigateFromCurrentGroupCard();
		}

		private void ExecuteShowNextCard()
		{
			HasPrevGroup = true;
			_groupIndex++;
			HasNextGroup = _groupIndex <= FullRecordList.Count - 1;

			NavigateFromCurrentGroupCard();
		}

		/// <summary>
		/// The new index is stored in the repository before the message is published, and
		/// CurrentGroup is cleared so the record for the new group id is fetched again.
		/// </summary>
		private void NavigateFromCurrentGroupCard()
		{
			IocHelper.Resolve<IGroupRecordRepository>().GroupIndex = _groupIndex;
			_groupId = FullRecordList[_groupIndex].GroupId;
			_groupName = FullRecordList[_groupIndex].GroupName;
			CurrentGroup = null;

			RaisePropertyChanged(() => GroupId);
			RaisePropertyChanged(() => GroupName);

			IocHelper.Resolve<IMvxMessenger>().Publish<NavigateBetweenCows>(new NavigateBetweenCows(this));

			PreventNavigation();
		}

		/// <summary>
		/// The type is set first because GetGraphAsync reads CurrentGraphType to choose the
		/// request.
		/// </summary>
		private async Task ExecuteSetChartType(GroupGraphType graphType)
		{
			CurrentGraphType = graphType;
			await GetGraphAsync();
			IsChangedCharts = true;
		}

		/// <summary>
		/// HeatStress has its own request; every other type goes through the routine chart request.
		/// </summary>
		private async Task GetGraphAsync()
		{
			if (CurrentGraphType == GroupGraphType.HeatStress)
			{
				await GetHeatStressGraphAsync(CurrentGraphType);
			}
			else
			{
				await GetGroupRoutineGraphAsync(CurrentGraphType);
			}
		}

		/// <summary>
		/// When the response has no data, the previous series, titles and axis values stay as they
		/// were; this path never touches the alert flags.
		/// </summary>
		private async Task GetHeatStressGraphAsync(GroupGraphType groupType)
		{
			var wResult = await GroupCardWebAccessManager.GetInstance().GetHeatStressGraphAsync(GroupId, groupType);
			var heatStressGraph = wResult?.Data;

			if (heatStressGraph != null)
			{
				InitGraph(groupType);

				// Heat stress yields two series, HeavyBreathing at index 0 and CurrentSeries at
				// index 1, and that position decides their MinMaxValue in SetChartSeries.
				GraphSeries.Clear();
				GraphSeries.Add(heatStressGraph.HeavyBreathing);
				GraphSeries.Add(heatStressGraph.CurrentSeries);

				SetChartSeries();
			}

			if (wResult?.Data != null && wResult.Data.GroupEvents != null && !_eventsAdded)
			{
				AddGraphEvents(wResult.Data.GroupEvents);
			}
		}

		private async Task GetGroupRoutineGraphAsync(GroupGraphType groupType)
		{
			var wResult = await GroupCardWebAccessManager.GetInstance().GetChartAsync(GroupId, groupType);
			var groupRoutineGraph = wResult?.Data;

			if (groupRoutineGraph != null)
			{
				InitGraph(groupType);

				// Four series go in a fixed order: MaxStdLine, MinStdLine, DailySeries,
				// CurrentSeries. SetChartSeries relies on that order to give the first two their
				// MinMaxValue.
				GraphSeries.Clear();
				GraphSeries.Add(groupRoutineGraph.MaxStdLine);
				GraphSeries.Add(groupRoutineGraph.MinStdLine);
				GraphSeries.Add(groupRoutineGraph.DailySeries);
				GraphSeries.Add(groupRoutineGraph.CurrentSeries);

				SetChartSeries();

				HasHighRuminationAlert = groupRoutineGraph.HasHighRuminationAlert;
				HasIntermediateRuminationAlert = groupRoutineGraph.HasIntermediateRuminationAlert;
				HasHighActivityAlert = groupRoutineGraph.HasHighActivityAlert;
				HasIntermediateActivityAlert = groupRoutineGraph.HasIntermediateActivityAlert;
			}
			else
			{
				// A missing response clears all four alert flags but leaves the previous series
				// and titles in place.
				HasHighRuminationAlert = false;
				HasIntermediateRuminationAlert = false;
				HasHighActivityAlert = false;
				HasIntermediateActivityAlert = false;
			}

			if (wResult?.Data != null && wResult.Data.GroupEvents != null && !_eventsAdded)
			{
				AddGraphEvents(wResult.Data.GroupEvents);
			}
		}

		/// <summary>
		/// Buckets events by StartHour and sorts each bucket by StartMinute, then replaces
		/// GroupEvents in one assignment so a single change notification fires. Example: events at
		/// 6:30, 14:00 and 6:05 become {6: [6:05, 6:30], 14: [14:00]}.
		/// </summary>
		private void AddGraphEvents(List<GroupEvent> groupEvents)
		{
			_eventsAdded = true;
			var groupEventsDictionary = new Dictionary<int, List<GroupEvent>>();

			foreach (var event_ in groupEvents)
			{
				if (groupEventsDictionary.ContainsKey(event_.StartHour))
				{
					groupEventsDictionary[event_.StartHour].Add(event_);
				}
				else
				{
					groupEventsDictionary.Add(event_.StartHour, new List<GroupEvent>() { event_ });
				}
			}

			// The keys are copied to a list so each bucket can be replaced while looping over
			// them.
			var keys = groupEventsDictionary.Keys.ToList();

			foreach (var key in keys)
			{
				var sortedEvents = groupEventsDictionary[key].OrderBy(o => o.StartMinute).ToList();
				groupEventsDictionary[key] = sortedEvents;
			}

			GroupEvents = groupEventsDictionary;
		}

		/// <summary>
		/// YAxesMin is always reset to 0; a type not listed in the switch keeps the previous title,
		/// legends, axis maximum and step.
		/// </summary>
		private void InitGraph(GroupGraphType groupType)
		{
			YAxesMin = 0;

			switch (groupType)
			{
				case GroupGraphType.Rumination:
					GraphTitle = GroupRuminationGraphTitle;
					YAxesMax = 100;
					YAxesInc = 50;
					Legend1Title = LocalSettings.GetTranslation("CurrentRoutine", "Current");
					Legend2Title = LocalSettings.GetTranslation("HistoryRoutine", "History");
					break;
				case GroupGraphType.HeatStress:
					GraphTitle = GroupHeatStressGraphTitle;
					YAxesMax = 100;
					YAxesInc = 25;
					Legend1Title = LocalSettings.GetTranslation("HeavyBreathingCows", "Panting Cows");
					// Heat stress has a single legend, so the second title is cleared.
					Legend2Title = null;
					break;
				case GroupGraphType.RoutineActivity:
					GraphTitle = GroupActivityGraphTitle;
					YAxesMax = 200;
					YAxesInc = 50;
					Legend1Title = LocalSettings.GetTranslation("CurrentRoutine", "Current");
					Legend2Title = LocalSettings.GetTranslation("HistoryRoutine", "History");
					break;
			}
		}

		/// <summary>
		/// Converts each series' raw points: U becomes CellStartTime through
		/// Utilities.UlongToDateTime and V becomes the value, filling Points and GraphData at the
		/// same index. Any exception, such as Dictionary.Add throwing on a repeated timestamp
		/// within one series, goes to LogHelper.BreakOnException and leaves the lists partly built.
		/// </summary>
		private void SetChartSeries()
		{
			try
			{
				GraphData = new List<Dictionary<DateTime, double?>>();
				Points = new List<List<GroupGraphPoint>>();

				for (int s = 0; s < GraphSeries.Count; s++)
				{
					GraphData.Add(new Dictionary<DateTime, double?>());
					Points.Add(new List<GroupGraphPoint>());

					foreach (GraphPointDouble p in GraphSeries[s].GraphPoints)
					{
						GroupGraphPoint point = new GroupGraphPoint()
						{
							CellStartTime = Utilities.UlongToDateTime(p.U),
							Value = p.V
						};

						// MinMaxValue depends only on series position: 600 at index 0, 0 at index
						// 1 and null for the rest. For heat stress, that puts 600 on
						// HeavyBreathing and 0 on CurrentSeries.
						if (s == 0)
						{
							point.MinMaxValue = 600;
						}
						else if (s == 1)
						{
							point.MinMaxValue = 0;
						}
						else
						{
							point.MinMaxValue = null;
						}

						Points[s].Add(point);
						GraphData[s].Add(point.CellStartTime, point.Value);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.BreakOnException(ex);
			}
		}

		/// <summary>
		/// Maps each event type to an image file name; indexing with a type not listed here throws
		/// KeyNotFoundException.
		/// </summary>
		private void InitGroupEventImages()
		{
			GroupEventImages = new Dictionary<GroupEventTypes, string>
			{
				{GroupEventTypes.BackFromPasture, "group_event_coming_back_from_pasture.png" },
				{GroupEventTypes.Cooling, "group_event_cooling.png" },
				{GroupEventTypes.FreshFeedDeliver, "group_fresh_feed_deliver.png" },
				{GroupEventTypes.HeadLocking, "group_event_head_locking.png" },
				{GroupEventTypes.Milking, "group_event_milking.png" },
				{GroupEventTypes.OutToPasture, "group_event_going_out_to_pasture.png" },
				{GroupEventTypes.PushupFeed, "group_event_pushup_feed.png" }
			};
		}
	}
}
