/*
 * Shows a single-choice dialog of APIURLType items with the current one checked, and reports the
 * tapped item through ContextMenuItemSelectedEvent. Initialize builds and shows a dialog from a
 * Builder and keeps it in _alertDialog. The click handler raises the event and then dismisses that
 * dialog. Initialize must run before any click can happen, because the handler reads _items and
 * _alertDialog.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using System;
using AdapterView = Android.Widget.AdapterView;

namespace HC24Android
{
    public class URLsContextMenu : Android.App.AlertDialog
    {
        private Context _context;
        private AlertDialog _alertDialog;
        private APIURLType[] _items;
        private View _view;

        public URLsContextMenu(Context context) : base(context)
        {
            _context = context;
        }

        /// <summary>
        /// selectedItem.Index is used directly as a list position, so it must be a valid index into
        /// items.
        /// </summary>
        public void Initialize(LayoutInflater layoutInflater, DisplayMetrics displayMetrics, Activity parentActivity, APIURLType selectedItem, params APIURLType[] items)
        {
            var alertDialog = new AlertDialog.Builder(_context);
            _view = layoutInflater.Inflate(Resource.Layout.ContextMenu_URLs, null);
            alertDialog.SetView(_view);
            var textView = _view.FindViewById<TextView>(Resource.Id.textview);
            textView.SetTypeface(TypefaceFactory.GetInstance().GuardianSansSemiBold, TypefaceStyle.Normal);
            textView.Text = "Environment";
            var listView = _view.FindViewById<ListView>(Resource.Id.listview);
            _items = items;
            listView.ChoiceMode = ChoiceMode.Single;
            listView.Adapter = new URLsContextMenuAdapter(layoutInflater, items, parentActivity);
            listView.ItemClick += listView_ItemClick;
            _alertDialog = alertDialog.Show();
            var layoutParams = new WindowManagerLayoutParams();
            layoutParams.CopyFrom(_alertDialog.Window.Attributes);
            // 250 dp is converted to pixels, so a density of 2 gives a 500 px wide dialog.
            layoutParams.Width = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 250, displayMetrics);
            _alertDialog.Window.Attributes = layoutParams;
            // The current item is checked after the adapter is attached so its row shows as
            // selected.
            listView.SetItemChecked(selectedItem.Index, true);
        }

        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (ContextMenuItemSelectedEvent != null)
            {
                // e.Position indexes _items, which matches the rows because the adapter was built
                // from the same array.
                var param = new URLsContextMenuItemSelectedEventArgs(_items[e.Position]);
                ContextMenuItemSelectedEvent(this, param);
            }
            // The dialog is dismissed even when nothing subscribed to the event.
            _alertDialog.Dismiss();
        }

        public event EventHandler<URLsContextMenuItemSelectedEventArgs> ContextMenuItemSelectedEvent;
    }
}
