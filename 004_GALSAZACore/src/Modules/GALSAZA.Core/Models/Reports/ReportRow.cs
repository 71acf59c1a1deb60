/*
 * Pairs two report tiles in one grid row and turns a tap on either into a selected report type.
 * Setting a column also paints its background, based on IsDarkColor at that moment, so IsDarkColor
 * must be set before the columns. Selecting raises a property change and then calls
 * SelectedReportTypeChanged with the row, so the owner can react.
 */
using System;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using MvvmCross.ViewModels;
using System.Linq.Expressions;

namespace GALSAZA.Core.Models.Reports
{
    public class ReportRow : MvxNotifyPropertyChanged
    {
        Type _selectedReportType;

        /// <summary>
        /// A public field, not a notifying property. Changing it later does not recolor columns
        /// that are already assigned.
        /// </summary>
        public bool IsDarkColor;

        public Action<ReportRow> SelectedReportTypeChanged { get; set; }

        ReportColumn _leftCoulumn;
        public ReportColumn LeftCoulumn
        {
            get => _leftCoulumn;
            set
            {
                // The column must not be null, because its background is set right away. Left
                // tiles get dark blue or turquoise.
                _leftCoulumn = value;

                if (IsDarkColor)
                {
                    _leftCoulumn.BackgroundColor = Colors.DarkBlue;
                }
                else
                {
                    _leftCoulumn.BackgroundColor = Colors.Turquoise;
                }

                
            }
        }

        ReportColumn _rightCoulumn;
        public ReportColumn RightCoulumn
        {
            get => _rightCoulumn;
            set
            {
                // The right column must not be null either. Right tiles get dark gray or light
                // gray.
                _rightCoulumn = value;
                
                if (IsDarkColor)
                {
                    _rightCoulumn.BackgroundColor = Colors.DarkGray;
                }
                else
                {
                    _rightCoulumn.BackgroundColor = Colors.LightGray;
                }
            }
        }

        public Type SelectedReportType
        {
            get => _selectedReportType;
            set
            {
                _selectedReportType = value;
                RaisePropertyChanged(() => SelectedReportType);

                // Called after the notification, even when the same type is selected again.
                SelectedReportTypeChanged?.Invoke(this);
            }
        }

        BaseCommand _selectReportLeftTypeCommand;
        /// <summary>
        /// A left tile whose count is 0 is ignored, but a null count is not equal to 0 and still
        /// selects. LeftCoulumn must be set before the command runs.
        /// </summary>
        public BaseCommand SelectReportLeftTypeCommand => _selectReportLeftTypeCommand ?? (_selectReportLeftTypeCommand = new BaseCommand(() =>
        {
            if (LeftCoulumn.Count != 0)
            {
                SelectedReportType = LeftCoulumn.ReportType;
            }
        }));

        BaseCommand _selectReportRightTypeCommand;

        public BaseCommand SelectReportRightTypeCommand => _selectReportRightTypeCommand ?? ( _selectReportRightTypeCommand = new BaseCommand(() =>
        {
            // Here the right column may be missing, so null is checked before its count.
            if (RightCoulumn != null && RightCoulumn.Count != 0)
            {
                SelectedReportType = RightCoulumn.ReportType;
            }
        }));

    }
}
