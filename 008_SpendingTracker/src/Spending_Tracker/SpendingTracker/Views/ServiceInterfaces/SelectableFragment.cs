/*
 * Contract for fragments exposing their selected items, clearing selection and ending action mode.
 */
using System.Collections.Generic;
using Android.Runtime;

namespace SpendingTracker.Views
{
    internal interface SelectableFragment
    {
        IList<object> getSelectedItems();
        void clearSelection();
        void finishActionMode();
    }
}
