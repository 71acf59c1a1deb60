using Android.App;
using Android.OS;
using QuavaRel.DiagnosticApp.Android;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>
    /// TabBarActivity behind the licence check: its Trend and Operation tabs, set up as its OnCreate does, without the
    /// Menu tab, whose listener asks for the check. The intent extra "extraTab" (1 or 2) selects the tab.
    /// </summary>
    [Activity(Label = "MiConnect")]
    public class TabScreen : TabBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            SetContentView(Resource.Layout.menu);
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            int tab = Intent.GetIntExtra("extraTab", 1);
            ActionBar.AddTab(ActionBar.NewTab().SetText("Trend").SetTag(1).SetTabListener(new ChartTabListener(this)), tab == 1);
            ActionBar.AddTab(ActionBar.NewTab().SetText("Operation").SetTag(2).SetTabListener(new OperationPanelTabListener(this)), tab == 2);
        }
    }
}
