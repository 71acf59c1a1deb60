/*
 * Drives the operation-panel tab of an action bar: selecting it finds the parent fragment by a
 * fixed tag or adds a new one to the operation container, hands it to the activity and lets it
 * attach its children in the same transaction. Unselecting detaches those children, then removes
 * the parent itself. Reselecting only refreshes the current connection holder. A small dialog
 * fragment shows a loading message.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Util;

using QuavaRel.DiagnosticApp.Core.Interface;

using Object = Java.Lang.Object;

namespace QuavaRel.DiagnosticApp.Android
{
    internal class OperationLoadingDialog : DialogFragment
    {
        public override Dialog OnCreateDialog(global::Android.OS.Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetMessage(IntExtensions.GetResourceString(Resource.String.LoadingOperation));
            // Create the AlertDialog object and return it
            return builder.Create();
        }

    }
    internal class OperationPanelTabListener
        : Object, ActionBar.ITabListener, IObjectiveDisposable
    {
        private Activity _context = null;

        public OperationPanelTabListener(Activity act)
        {
            _context = act;
        }

        /// <summary>
        /// Shared lookup tag for select and unselect, so both reach the same parent fragment.
        /// </summary>
        private string _tagParent = "operaParent";

        public void OnTabReselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            CurrentConnectionObjectHolder.Instance.Refresh();
        }
        public void OnTabSelected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            var parentFragment = _context.FragmentManager.FindFragmentByTag<OperationParentFragment>(_tagParent);
            if (parentFragment == null)
            {
                parentFragment = new OperationParentFragment();
                ft.Add(Resource.Id.parentOfOperationFragments, parentFragment, _tagParent);
            }
            ((ITabActivity)_context).ParentFragment = parentFragment;
            parentFragment.SetChildFragmentsAndViews(ft, _context, Resource.Id.parentOfOperationFragments);
        }
        public void OnTabUnselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            var parentFragment = _context.FragmentManager.FindFragmentByTag<OperationParentFragment>(_tagParent);
            if (parentFragment == null)
            {
                // Nothing to detach if the tab was never selected or the fragment is already gone.
                return;
            }
            parentFragment.RemoveFragmentsAndViews(ft, _context, Resource.Id.parentOfOperationFragments);
            ft.Remove(parentFragment);
        }

        public void DisposeObjectiveC()
        {
            // Releases the activity so this listener no longer holds it.
            _context = null;
        }
    }
}
