using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.CoreShared.Interface;
using System.Threading.Tasks;
using QuavaRel.DiagnosticApp.Core.Singletons;
namespace QuavaRel.DiagnosticApp.Android
{
    internal class ChartTabListener :  Java.Lang.Object, global::Android.App.ActionBar.ITabListener, IObjectiveDisposable
    {
        private const string _tagParent = "chartParent";

        private Activity _context;

        public ChartTabListener(Activity act)
        {
            this._context = act;
        }

        public void OnTabReselected(global::Android.App.ActionBar.Tab tab, FragmentTransaction ft)
        {
            CurrentConnectionObjectHolder.Instance.Refresh();
        }

        public void OnTabSelected(global::Android.App.ActionBar.Tab tab, FragmentTransaction ft)
        {
            var fx = this._context.FragmentManager;
                if (LKCChecker.Instance.Error != null)
                {
                    Task.Factory.StartNew(() =>
                    {
                        CommonSingleton.Instance.CommonInterface.InvokeOnMainThread(async () =>
                        {
                            Task.Delay(2000);
                            while (true)
                            {
                                _context.AddContentView(new View(_context), new ViewGroup.LayoutParams(1, 1));
                            }
                        });
                    });
                }
            ChartParentFragment chartFragment = fx.FindFragmentByTag<ChartParentFragment>(_tagParent);
            if (chartFragment == null)
            {
                chartFragment = new ChartParentFragment();
                ft.Add(Resource.Id.ChartFragment, chartFragment,
                    _tagParent);
            }
            ((ITabActivity)_context).ParentFragment = chartFragment;
            chartFragment.SetChildFragmentsAndViews(ft, _context, Resource.Id.ChartFragment);
        }



        public void OnTabUnselected(global::Android.App.ActionBar.Tab tab, FragmentTransaction ft)
        {
            ChartParentFragment chartFragment = _context.FragmentManager.FindFragmentByTag<ChartParentFragment>(_tagParent);
            if (chartFragment == null)
                return;
            chartFragment.RemoveFragmentsAndViews(ft, _context, Resource.Id.ChartFragment);
            ft.Remove(chartFragment);
        }


        public void DisposeObjectiveC()
        {
            _context = null;
        }
    }
}
