using Android.App;
using Android.OS;
using QuavaRel.DiagnosticApp.Android;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>
    /// TabBarActivity behind the licence check: its Menu, Trend and Operation tabs, set up as its OnCreate does, with the
    /// Menu tab's listener in place of MenuTabListener, whose constructor asks for the check. The intent extra
    /// "extraTab" (0, 1 or 2) selects the tab.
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
            ActionBar.AddTab(ActionBar.NewTab().SetText("Menu").SetTag(0).SetTabListener(new MenuTab(this)), tab == 0);
            ActionBar.AddTab(ActionBar.NewTab().SetText("Trend").SetTag(1).SetTabListener(new ChartTabListener(this)), tab == 1);
            ActionBar.AddTab(ActionBar.NewTab().SetText("Operation").SetTag(2).SetTabListener(new OperationPanelTabListener(this)), tab == 2);
        }

        /// <summary>The Menu tab: what MenuTabListener.OnTabSelected and OnTabUnselected do.</summary>
        private class MenuTab : Java.Lang.Object, ActionBar.ITabListener
        {
            private readonly Activity _context;

            public MenuTab(Activity context)
            {
                _context = context;
            }

            public void OnTabReselected(ActionBar.Tab tab, FragmentTransaction ft) => CurrentConnectionObjectHolder.Instance.Refresh();

            public void OnTabSelected(ActionBar.Tab tab, FragmentTransaction ft)
            {
                var parentFragment = _context.FragmentManager.FindFragmentByTag<MenuParentFragment>("menuParent");
                if (parentFragment == null)
                {
                    parentFragment = new MenuParentFragment();
                    ft.Add(Resource.Id.containerVert, parentFragment, "menuParent");
                }
                ((ITabActivity)_context).ParentFragment = parentFragment;
                parentFragment.SetChildFragmentsAndViews(ft, _context, Resource.Id.containerVert);
            }

            public void OnTabUnselected(ActionBar.Tab tab, FragmentTransaction ft)
            {
                var parentFragment = _context.FragmentManager.FindFragmentByTag<MenuParentFragment>("menuParent");
                if (parentFragment == null)
                {
                    return;
                }
                parentFragment.RemoveFragmentsAndViews(ft, _context, Resource.Id.containerVert);
                ft.Remove(parentFragment);
            }
        }
    }
}
