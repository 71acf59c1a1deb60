using Android.App;
using Android.OS;
using QuavaRel.DiagnosticApp.Android;
using QuavaRel.DiagnosticApp.Core.Services.Menu;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>
    /// The Menu tab's screen behind the licence check: MenuParentFragment put in place as MenuTabListener.OnTabSelected
    /// does it, in an activity that does not ask for the check (TabBarActivity's MenuTabListener does).
    /// </summary>
    [Activity(Label = "Menu")]
    public class MenuScreen : Activity, ITabActivity, IConnectionListener
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.menu);
            var parent = new MenuParentFragment();
            ParentFragment = parent;
            var transaction = FragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.containerVert, parent, "menuParent");
            parent.SetChildFragmentsAndViews(transaction, this, Resource.Id.containerVert);
            transaction.CommitAllowingStateLoss();
        }

        public IParentTabFragment ParentFragment { get; set; }

        public void Connected() => RunOnUiThread(() => ParentFragment?.Connected());

        public void NotConnected() => RunOnUiThread(() => ParentFragment?.ClearData());

        public void Logout()
        {
            MenuService.Instance.LogOutAll();
            Finish();
        }

        public void UpdateButtons(ButtonItem[] list, bool show)
        {
        }

        public void UpdateTimeoutAndPoints(int timeout, int points)
        {
        }
    }
}
