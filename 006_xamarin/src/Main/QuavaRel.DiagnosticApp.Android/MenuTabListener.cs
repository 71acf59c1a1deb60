/*
 * Action-bar tab listener for the menu tab. On selection it finds or adds the MenuParentFragment
 * under a fixed tag in the given transaction, hands it to the activity and lets it build its child
 * fragments and layouts; on unselection the parent removes those and is then removed itself.
 * Reselection only refreshes the connection holder.
 */
using Android.App;
using Android.Runtime;
using QuavaRel.DiagnosticApp.Core.Interface;

namespace QuavaRel.DiagnosticApp.Android
{
    public class MenuTabListener : Java.Lang.Object, ActionBar.ITabListener, IObjectiveDisposable
    {
        private const string _tagParent = "menuParent";

        private Activity _context;

        public MenuTabListener(Activity context)
        {
            _context = context;
            LKCChecker.Instance.Check();
        }

        public void OnTabReselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            CurrentConnectionObjectHolder.Instance.Refresh();
        }

        //Executed when switching TO the tab 
        public void OnTabSelected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            // Looking up by tag first keeps a single parent fragment; the parent's addition and
            // its children's additions travel in the same transaction.
            var parentFragment = _context.FragmentManager.FindFragmentByTag<MenuParentFragment>(_tagParent);

            if (parentFragment == null)
            {
                parentFragment = new MenuParentFragment();
                ft.Add(Resource.Id.containerVert, parentFragment, _tagParent);
            }

            (_context as ITabActivity).ParentFragment = parentFragment;

            parentFragment.SetChildFragmentsAndViews(ft, _context, Resource.Id.containerVert);
        }

        //Executed when switching FROM the tab
        public void OnTabUnselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            var parentFragment = _context.FragmentManager.FindFragmentByTag<MenuParentFragment>(_tagParent);

            if (parentFragment == null)
            {
                return;
            }

            parentFragment.RemoveFragmentsAndViews(ft, _context, Resource.Id.containerVert);

            ft.Remove(parentFragment);
        }

        /// <summary>
        /// Releases the activity reference held since construction.
        /// </summary>
        public void DisposeObjectiveC()
        {
            _context = null;
        }
    }
}
