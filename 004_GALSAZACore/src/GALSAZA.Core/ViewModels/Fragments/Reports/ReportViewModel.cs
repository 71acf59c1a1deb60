/*
 * Hosts one report. Its navigation parameter is a type name, which Initialize resolves and
 * instantiates as the IRecordViewModel that every other member reads. LastUpdated and HoursAgo
 * return translated labels only once that report has a last-updated value, and empty text
 * otherwise. GetReportAsMessage turns the report's full record list into plain text, grouped by
 * each record's first cell.
 */
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public class ReportViewModel : BaseViewModel<string>
    {
        public IRecordViewModel CurrentContext { get; private set; }
        public string CowNotFoundMessage { get { return CurrentContext.ItemsNotFoundText; } }

        public string LastUpdated
        {
            get
            {
                // Empty text until a report exists and has a non-empty LastUpdated. The
                // translation key has an empty default.
                return CurrentContext != null && !string.IsNullOrEmpty(CurrentContext.LastUpdated) ? LocalSettings.GetTranslation("LastUpdated", "") : "";
            }
        }

        public string HoursAgo
        {
            get
            {
                return CurrentContext != null && !string.IsNullOrEmpty(CurrentContext.LastUpdated) ? LocalSettings.GetTranslation("HoursAgo", "") : "";
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Type.GetType returns null for a name it cannot resolve, which makes CreateInstance
            // throw ArgumentNullException. A resolved type that is not an IRecordViewModel leaves
            // CurrentContext null.
            var viewModelType = Type.GetType(NavigationParameter);
            CurrentContext = Activator.CreateInstance(viewModelType) as IRecordViewModel;
        }

        /// <summary>
        /// Needs CurrentContext and its FullRecordList. Records are grouped by Cell1ValueText, and
        /// each group lists its KeyValue entries, each followed by "; ". For example, ("3","101"),
        /// ("5","102") and ("3","103") give "Group 3" with "101; 103; " and "Group 5" with "102; ".
        /// The Dictionary contract does not fix the order of the groups.
        /// </summary>
        public string GetReportAsMessage()
        {
            var builder = new StringBuilder();
            // {1:d} renders today's date in the current culture's short date pattern.
            var headerText = string.Format("{0} ({1:d})", CurrentContext.Title, DateTime.Today);
            builder.Append(headerText);
            builder.Append("\n");
            builder.Append("\n");

            var groupsCollection = new Dictionary<string, List<string>>();

            foreach (var record in CurrentContext.FullRecordList)
            {
                var cell1Value = record.Cell1ValueText;

                if (!groupsCollection.ContainsKey(cell1Value))
                    groupsCollection.Add(cell1Value, new List<string>());

                groupsCollection[cell1Value].Add(record.KeyValue);
            }

            foreach (var key in groupsCollection.Keys)
            {
                builder.Append("Group ");
                builder.Append(key);
                builder.Append("\n");
                builder.Append("\n");

                foreach (var val in groupsCollection[key])
                {
                    builder.Append(val);
                    builder.Append("; ");
                }
                builder.Append("\n");
                builder.Append("\n");
            }

            // A fixed attribution line ends every message.
            builder.Append("(Provided by RENREVEL HealthyCow24)");

            return builder.ToString();
        }
    }
}
