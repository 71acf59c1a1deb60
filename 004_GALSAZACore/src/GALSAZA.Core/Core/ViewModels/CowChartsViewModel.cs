/*
 * Loads one cow's chart data for the selected graph type and turns it into per-series lookup
 * tables that a chart view reads. The constructor builds the list of graph types that the settings
 * allow. Two commands pick a type, either by paging through that list or by naming it, and
 * GetChartsTask then calls the matching loader. Each loader fetches by CowID from
 * CowCardWebAccessManager, sets titles, legends and axis ranges, fills GraphSeries and calls
 * SetChartSeries. Setting IsChangedCharts runs the OnChangedCharts callback, which lets the owning
 * card know the chart changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Enums;
using GALSAZA.Core.Models.Graphs;
using GALSAZA.Core.Models.Graphs.Cow;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using MvvmCross.Commands;

namespace GALSAZA.Core.ViewModels
{
    public class CowChartsViewModel : BaseViewModel
    {
        /// <summary>
        /// Position of CurrentGraphType within _graphList, used by the paging command.
        /// </summary>
        public int GraphIndex = 0;
        private List<GraphTypes> _graphList;
        private GraphTypes _currentGraphType;
        private string _graphTitle;

        private string _legend1Title;
        private string _legend2Title;

        private bool _isChangedCharts;

        /// <summary>
        /// Set by the owning view model. It is invoked from the IsChangedCharts setter on every
        /// assignment, not only when the value changes.
        /// </summary>
        public Action OnChangedCharts { get; set; }

        public GraphTypes CurrentGraphType
        {
            get => _currentGraphType;
            set
            {
                _currentGraphType = value;
                RaisePropertyChanged("CurrentGraphType");
            }
        }

        public bool IsChangedCharts
        {
            get => _isChangedCharts;
            set
            {
                _isChangedCharts = value;
                RaisePropertyChanged(nameof(IsChangedCharts));
                OnChangedCharts?.Invoke();
            }
        }

        /// <summary>
        /// Series as received. Null means the last load returned no data or the owner cleared them.
        /// </summary>
        public List<GraphSeries> GraphSeries { get; private set; }
        /// <summary>
        /// Points, GraphData and GraphDataMilk are filled by SetChartSeries with one entry per
        /// series, at the same index as in GraphSeries.
        /// </summary>
        public List<List<DateTimeGraphPoint>> Points { get; private set; }


        /// <summary>
        /// Holds the first value for each timestamp per series; later points with the same
        /// timestamp are left out.
        /// </summary>
        public List<Dictionary<DateTime, int?>> GraphData { get; private set; }
        public ObservableCollection<Legend> LegendList { get; set; }
        /// <summary>
        /// Milk points per series, keyed by calendar day. SetLegendCurrentValue reads them to show
        /// the value for a selected date.
        /// </summary>
        public List<Dictionary<DateTime, DateTimeGraphPoint>> GraphDataMilk { get; private set; }
        /// <summary>
        /// Each loader sets the left axis. Only the rumination loader sets the right axis, so on
        /// other graph types the right-axis values keep whatever was set before.
        /// </summary>
        public double YAxesMin { get; private set; }
        public double YAxesMax { get; private set; }
        public double YAxesInc { get; private set; }
        public double RightYAxesMin { get; private set; }
        public double RightYAxesMax { get; private set; }
        public double RightYAxesInc { get; private set; }

        public string GraphTitle
        {
            get => _graphTitle;
            set
            {
                _graphTitle = value;
                RaisePropertyChanged(nameof(GraphTitle));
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

        #region SetChartTypeCommand

        private BaseCommand<bool?> _setChartTypeCommand;

        public BaseCommand<bool?> SetChartTypeCommand
        {
            // The argument pages through the graphs: true moves to the next one, false to the
            // previous one, and null resyncs GraphIndex.
            get => _setChartTypeCommand ?? (_setChartTypeCommand = new BaseCommand<bool?>(async changeGraph => { await ExecuteSetChartType(changeGraph); }));
        }

        private BaseCommand<GraphTypes> _setChartTypeByTypeCommand;

        public BaseCommand<GraphTypes> SetChartTypeByTypeCommand
        {
            get => _setChartTypeByTypeCommand ?? (_setChartTypeByTypeCommand = new BaseCommand<GraphTypes>(async graphType => { await ExecuteSetChartType(graphType); }));
        }
        #endregion

        /// <summary>
        /// Id sent with each chart request. The card updates it on navigation before charts are
        /// reloaded.
        /// </summary>
        public int CowID { get; set; }

        public string ActivityAndRuminationChangeTitle => LocalSettings.GetTranslation("ActivityAndRuminationChange");
        public string Rumination24hTitle => LocalSettings.GetTranslation("Rumination-24h");
        public string MilkYieldTitle => LocalSettings.GetTranslation("MilkYield");

        /// <summary>
        /// Starts on the activity and rumination chart, which is always first in _graphList.
        /// </summary>
        public CowChartsViewModel()
        {
            InitGraphList();
            CurrentGraphType = GraphTypes.AtivityAndRuminationChanges;
            GraphSeries = new List<GraphSeries>();
        }

        /// <summary>
        /// Activity and rumination changes is always offered. 24h rumination is added for the
        /// Legacy business model or when its feature is supported, and milk yield only when milk
        /// capabilities are. The list therefore holds one to three types, in that order.
        /// </summary>
        private void InitGraphList()
        {
            GraphIndex = 0;
            _graphList = new List<GraphTypes>
            {
                GraphTypes.AtivityAndRuminationChanges
            };

            if (LocalSettings.Configuration.BizModel == BizModelModes.Legacy || LocalSettings.IsFeatureSupported("cowCardGraphyRumination"))
            {
                _graphList.Add(GraphTypes.Rumination24h);
            }

            if (LocalSettings.IsFeatureSupported("milkCapabilities"))
            {
                _graphList.Add(GraphTypes.MilkYield);
            }
        }

        /// <summary>
        /// A type outside these three cases loads nothing.
        /// </summary>
        public async Task GetChartsTask()
        {
            switch (CurrentGraphType)
            {
                case GraphTypes.AtivityAndRuminationChanges:
                    await GetAtivityAndRuminationChangesAsync();
                    break;
                case GraphTypes.Rumination24h:
                    await GetRumination24hAsync();
                    break;
                case GraphTypes.MilkYield:
                    await GetMilkYieldChangesAsync();
                    break;
            }
        }

        /// <summary>
        /// Called by the card when no cow is loaded, so the view draws no series.
        /// </summary>
        public void SetNullGraphSeries()
        {
            GraphSeries = null;
        }

        public async Task ShowNetworkError()
        {
            await NavigationHelper.NavigateToView<NetworkErrorViewModel>();
        }

        /// <summary>
        /// Choosing the type already shown does nothing: there is no refetch and no change
        /// notification.
        /// </summary>
        private async Task ExecuteSetChartType(GraphTypes graphType)
        {
            if (graphType != CurrentGraphType)
            {
                CurrentGraphType = graphType;
                await GetChartsTask();
                IsChangedCharts = true;
            }
        }

        /// <summary>
        /// Null sets GraphIndex from the numeric value of CurrentGraphType. True or false moves one
        /// step within _graphList, and nothing moves at either end: with three types and GraphIndex
        /// 2, true leaves both unchanged. In every case the current type is reloaded and
        /// IsChangedCharts is set.
        /// </summary>
        private async Task ExecuteSetChartType(bool? NextPage)
        {
            if (!NextPage.HasValue)
            {
                GraphIndex = (int)CurrentGraphType;
            }
            else if (NextPage.Value)
            {
                var index = GraphIndex + 1;
                if (index < _graphList.Count)
                {
                    CurrentGraphType = _graphList[index];
                    GraphIndex++;
                }
            }
            else
            {
                var index = GraphIndex - 1;
                if (index >= 0)
                {
                    CurrentGraphType = _graphList[index];
                    GraphIndex--;
                }
            }

            await GetChartsTask();
            IsChangedCharts = true;
        }

        /// <summary>
        /// With data, the left axis runs 0 to 1000 in steps of 500 and the right axis 0 to 200 in
        /// steps of 100. The rumination line is series 0 and raw rumination is series 1. Without
        /// data GraphSeries becomes null, and the lookup tables keep their earlier contents.
        /// </summary>
        public async Task GetRumination24hAsync()
        {
            var result = await CowCardWebAccessManager.GetInstance().GetRumination24hAsync(CowID);
            var cowCardGraph = result != null ? result.Data : null;

            if (cowCardGraph != null)
            {
                CurrentGraphType = GraphTypes.Rumination24h;

                GraphTitle = Rumination24hTitle;
                Legend1Title = LocalSettings.GetTranslation("rum.24");
                Legend2Title = LocalSettings.GetTranslation("Rumination");
                YAxesMin = 0;
                YAxesMax = 1000;
                YAxesInc = 500;
                RightYAxesMin = 0;
                RightYAxesMax = 200;
                RightYAxesInc = 100;

                GraphSeries = new List<GraphSeries>{
                    cowCardGraph.Rumination,
                    cowCardGraph.RawRumination
                };
                SetChartSeries();
            }
            else
            {
                GraphSeries = null;
            }
        }

        /// <summary>
        /// The left axis spans -100 to 100 with a step of 100. Activity is series 0 and rumination
        /// is series 1.
        /// </summary>
        public async Task GetAtivityAndRuminationChangesAsync()
        {
            var result = await CowCardWebAccessManager.GetInstance().GetActivityAndRuminationChangeChartAsync(CowID);
            var cowCardGraph = result != null ? result.Data : null;

            if (cowCardGraph != null)
            {
                CurrentGraphType = GraphTypes.AtivityAndRuminationChanges;

                GraphTitle = ActivityAndRuminationChangeTitle;

                Legend1Title = LocalSettings.GetTranslation("Activity");
                Legend2Title = LocalSettings.GetTranslation("Rumination");

                YAxesMin = -100;
                YAxesMax = 100;
                YAxesInc = 100;
                GraphSeries = new List<GraphSeries>{
                    cowCardGraph.ActivityChanges,
                    cowCardGraph.RuminationChanges
                };

                SetChartSeries();
            }
            else
            {
                GraphSeries = null;
            }
        }

        /// <summary>
        /// Builds one legend and one series for each milk series, in the order received. The legend
        /// list is reused and cleared, so the same collection instance stays bound.
        /// </summary>
        public async Task GetMilkYieldChangesAsync()
        {
            var result = await CowCardWebAccessManager.GetInstance().GetMilkYieldGraphChangeChartAsync(CowID);
            var cowCardGraph = result != null ? result.Data : null;

            if (cowCardGraph != null)
            {
                CurrentGraphType = GraphTypes.MilkYield;

                if (LegendList == null)
                {
                    LegendList = new ObservableCollection<Legend>();
                }
                else
                {
                    LegendList.Clear();
                }

                GraphTitle = MilkYieldTitle;

                YAxesMin = 0;
                YAxesMax = 100;
                YAxesInc = 25;

                GraphSeries = new List<GraphSeries>();
                int index = 0;
                foreach (var series in cowCardGraph.Series)
                {
                    LegendList.Add(SetMilkYieldLegeds(++index, series.Name));
                    var list = new List<GraphPoint>();
                    foreach (var milkPoint in series.GraphPoints)
                    {
                        // MilkAmount is cast to int, which drops the fraction: 12.7 becomes 12.
                        // Calculated records are marked, and SetLegendCurrentValue shows an icon
                        // for them.
                        var graphPoint = new GraphPoint
                        {
                            U = milkPoint.Date,
                            V = (int)milkPoint.MilkAmount,
                            IsMark = milkPoint.RecordType == MilkRecordType.Calculated
                        };
                        list.Add(graphPoint);
                    }

                    GraphSeries.Add(new GraphSeries
                    {
                        GraphPoints = list
                    });
                }

                // True when at least one milk series arrived, even if its points are empty.
                MilkHasData = cowCardGraph.Series != null && cowCardGraph.Series.Count != 0;

                SetChartSeries();
            }
            else
            {
                GraphSeries = null;
            }
        }

        public bool MilkHasData;

        /// <summary>
        /// Colours go by 1-based series position. Series beyond the sixth keep Legend's default
        /// colour.
        /// </summary>
        Legend SetMilkYieldLegeds(int legendIndex, string title)
        {
            var legend = new Legend { Title = title };
            if (legendIndex == 1)
            {
                legend.Color = ColorsEnum.BlueDark;
            }
            else if (legendIndex == 2)
            {
                legend.Color = ColorsEnum.TurquoiseDark;
            }
            else if (legendIndex == 3)
            {
                legend.Color = ColorsEnum.TurquoiseLight;
            }
            else if (legendIndex == 4)
            {
                legend.Color = ColorsEnum.Yellow;
            }
            else if (legendIndex == 5)
            {
                legend.Color = ColorsEnum.Orange;
            }
            else if (legendIndex == 6)
            {
                legend.Color = ColorsEnum.Blue;
            }

            return legend;
        }


        private bool _workWithTick = false;
        /// <summary>
        /// _workWithTick chooses how U is read: as ticks through TicksToDateTime, or through
        /// UlongToDateTime.
        /// </summary>
        DateTime ConvertFromUlong(ulong time)
        {
            if (_workWithTick)
            {
                return Utilities.TicksToDateTime((long)time);
            }
            else
            {
                return Utilities.UlongToDateTime(time);
            }
        }

        /// <summary>
        /// Rebuilds the lookup tables from GraphSeries on each call, so no data from a previous
        /// graph type survives. With a null GraphSeries they stay empty.
        /// </summary>
        private void SetChartSeries()
        {
            GraphData = new List<Dictionary<DateTime, int?>>();
            GraphDataMilk = new List<Dictionary<DateTime, DateTimeGraphPoint>>();
            Points = new List<List<DateTimeGraphPoint>>();
            if (GraphSeries == null)
            {
                return;
            }

            try
            {
                for (var i = 0; i < GraphSeries.Count; i++)
                {
                    GraphData.Add(new Dictionary<DateTime, int?>());
                    GraphDataMilk.Add(new Dictionary<DateTime, DateTimeGraphPoint>());
                    Points.Add(new List<DateTimeGraphPoint>());
                    foreach (var graphPoint in GraphSeries[i].GraphPoints)
                    {
                        var point = new DateTimeGraphPoint
                        {
                            Value = graphPoint.V
                        };

                        point.CellStartTime = ConvertFromUlong(graphPoint.U);

                        Points[i].Add(point);

                        // Only the first point for a timestamp enters GraphData, while every
                        // point, duplicates included, goes into Points.
                        if (!GraphData[i].ContainsKey(point.CellStartTime))
                        {
                            GraphData[i].Add(point.CellStartTime, point.Value);

                            // Milk points are keyed by day only. Two points at different times of
                            // the same day give the same key, and Dictionary.Add throws. The catch
                            // below then stops filling the remaining points and series.
                            if (CurrentGraphType == GraphTypes.MilkYield)
                            {
                                // IsMark is copied only for milk; other graph types leave it at
                                // its default.
                                point.IsMark = graphPoint.IsMark;
                                GraphDataMilk[i].Add(new DateTime(point.CellStartTime.Year, point.CellStartTime.Month, point.CellStartTime.Day), point);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Tables filled before the exception are kept as they are.
                LogHelper.BreakOnException(exception);
            }
        }

        /// <summary>
        /// Updates each milk legend with the value for the chosen day. LegendList[i] matches
        /// GraphDataMilk[i] because both are built one per series in the same order. Time of day is
        /// ignored, so 08:00 and 14:30 on one day find the same point.
        /// </summary>
        public void SetLegendCurrentValue(DateTime date)
        {
            if (CurrentGraphType != GraphTypes.MilkYield)
                return;

            var key = new DateTime(date.Year, date.Month, date.Day);
            for (int i = 0; i < GraphDataMilk.Count; i++)
            {
                var dic = GraphDataMilk[i];
                if (dic.ContainsKey(key))
                {
                    var value = dic[key];
                    // A missing or zero value shows as blank with no icon. A series with no point
                    // on that day leaves its legend unchanged.
                    if (value == null || value.Value == null || value.Value == 0)
                    {
                        LegendList[i].Value = "";
                        LegendList[i].IsIconShow = false;
                    }
                    else
                    {
                        LegendList[i].Value = value.Value.ToString();
                        LegendList[i].IsIconShow = value.IsMark;
                    }
                }
            }
        }
    }
}
