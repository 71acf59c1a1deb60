using Android.Content;
using Android.Views;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Reports.CowReports;

namespace HC24Android
{
    public class TagsToCheckAdapter : ReportAdapter
    {
        public TagsToCheckAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, Context context)
            : base(layoutInflater, items, layoutResource, false, context)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = base.GetView(position, convertView, parent);
            TagsToCheckReportRecord record = (TagsToCheckReportRecord)Items[position];

            Key.Text = record.KeyValue;
            KeyAlert.Text = record.KeyAlertValue;
            Cell1Value.Text = record.Cell1ValueText;
            Cell2Value.Text = record.Cell2ValueText;
            Cell3Value.Text = record.Cell3ValueText;
            Cell4Value.Text = "";

            return view;
        }
    }
}
