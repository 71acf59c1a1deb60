/*
 * List adapter that turns an array of MenuLineData into rows with label, value and unit, and lets
 * editable link lines open the parent's edit dialog. SetNewListAndUpdate swaps the array and
 * notifies the list, and Count decides how many leading entries are shown. GetView styles each row
 * from the line's IsLink, IsCategory, ReadOnly and IsNull flags. Tapping the value of an editable
 * link line calls ShowEditingDialog on the parent with the row position. DisposeObjectiveC drops
 * the activity and parent references.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.MenuProtocol.BL.Model;

namespace QuavaRel.DiagnosticApp.Android
{
    class MenuListAdapter : BaseAdapter<MenuLineData>, IMenuListAdapter, IObjectiveDisposable
    {
        /// <summary>
        /// Two view types: plain lines, and editable link lines (IsLink, not a category, not
        /// read-only). GetItemViewType and GetView use the same test.
        /// </summary>
        private const int _viewTypeNumber = 2;
        private const int _typeLine = 0;
        private const int _typeLineWithBothHandlers = 1;

        private MenuLineData[] _lineData;
        private Activity _context;
        private IMenuDataPanelFragment _parent;
        public MenuListAdapter(Activity context, IMenuDataPanelFragment parent)
        {
            this._context = context;
            this._parent = parent;
        }

        /// <summary>
        /// Row ids are positions, so the same id can name a different line after
        /// SetNewListAndUpdate.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override MenuLineData this[int index]
        {
            get
            {
                return _lineData[index];
            }
        }

        /// <summary>
        /// Get length of the data
        /// </summary>
        public override int Count
        {
            // Returns 0 with no data or when LKCChecker reports an error. Otherwise it counts up
            // to the last line that is non-null and not IsNull, so trailing empty lines are cut
            // while empty lines in between stay. Example: with 6 entries where 4 and 5 are null,
            // Count is 4.
            get
            {
                if (_lineData == null)
                {
                    return 0;
                }
                else
                {
                    if (LKCChecker.Instance.Error != null)
                    {
                        return 0;
                    }

                    for (int i = _lineData.Length - 1; i >= 0; i--)
                    {
                        if (_lineData[i] != null && !_lineData[i].IsNull)
                        {
                            return i + 1;
                        }
                    }

                    return 0;
                }
            }
        }

        public override int ViewTypeCount
        {
            get
            {
                return _viewTypeNumber;
            }
        }

        /// <summary>
        /// Lets the ListView hand GetView only recycled views of the same kind.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            MenuLineData ld = _lineData[position];
            if (ld.IsLink == true && ld.IsCategory == false && ld.ReadOnly == false)
            {
                return _typeLineWithBothHandlers;
            }
            return _typeLine;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            MenuLineData line = _lineData[position];
            View view;
            // Editable link rows always get a freshly inflated view, so the ValueClick handler
            // added with += below is attached once to that view and not again on reuse. Other rows
            // reuse convertView.
            if (line.IsLink == true && line.IsCategory == false && line.ReadOnly == false)
            {
                view = _context.LayoutInflater.Inflate(Resource.Layout.MenuItemWithoutBorder, null);
            }
            else
            {
                if (convertView != null)
                {
                    view = convertView;
                }
                else
                {
                    view = _context.LayoutInflater.Inflate(Resource.Layout.MenuItemWithoutBorder, null);
                }
            }

            TextView textViewItem = view.FindViewById<TextView>(Resource.Id.text);
            TextView textViewValue = view.FindViewById<TextView>(Resource.Id.value);
            TextView textViewUnit = view.FindViewById<TextView>(Resource.Id.unit);
            textViewItem.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
            textViewValue.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
            textViewUnit.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);

            if (line.Text != null)
            {
                textViewItem.Text = line.Text;
            }

            if (line.Value != null)
            {
                textViewValue.Text = line.Value;
                textViewValue.Visibility = ViewStates.Visible;
            }
            else
            {
                textViewValue.Visibility = ViewStates.Gone;
            }

            if (!string.IsNullOrEmpty(line.Unit))
            {
                // The leading space separates the unit from the value.
                textViewUnit.Text = " " + line.Unit;
                textViewUnit.Visibility = ViewStates.Visible;
                textViewUnit.SetTextColor(Constant.ScadaGray8);
            }
            else
            {
                textViewUnit.Text = string.Empty;
                textViewUnit.Visibility = ViewStates.Gone;
            }

            // Categories never show a value, even when Value is set; this overrides the visibility
            // chosen above.
            if (line.IsCategory == true || line.Value == null)
            {
                textViewValue.Visibility = ViewStates.Gone;
            }
            else
            {
                textViewValue.Visibility = ViewStates.Visible;
            }

            // Colour coding: read-only values are gray and editable ones white; link labels are
            // white and others gray.
            if (line.ReadOnly == true)
            {
                textViewValue.SetTextColor(Constant.ScadaGray8);
            }
            else
            {
                textViewValue.SetTextColor(global::Android.Graphics.Color.White);
            }

            if (line.IsLink == true)
            {
                textViewItem.SetTextColor(global::Android.Graphics.Color.White);
            }
            else
            {
                textViewItem.SetTextColor(Constant.ScadaGray8);
            }


            if (line.IsLink == true && line.IsCategory == false && line.ReadOnly == false)
            {
                textViewValue.Click += ValueClick;
                // The position is stored in Tag so ValueClick can tell which line was tapped.
                textViewValue.Tag = position;
            }

            // Lines flagged IsNull are blanked after styling. They still take a row when they lie
            // before the last real line.
            if (line.IsNull)
            {
                textViewItem.Text = string.Empty;
                textViewValue.Text = string.Empty;
                textViewUnit.Text = string.Empty;
            }
            return view;
        }

        private void ValueClick(object ob, System.EventArgs args)
        {
            // Unboxes the Tag set in GetView back to the row position.
            _parent.ShowEditingDialog((int)((View)ob).Tag);
        }

        public void SetNewListAndUpdate(MenuLineData[] list)
        {
            _lineData = list;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Releases the activity and parent; GetView uses _context, so the adapter should not
        /// render rows after this.
        /// </summary>
        public void DisposeObjectiveC()
        {
            _context = null;
            _parent = null;
        }
    }
}
