using System;
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace HC24Android
{
    /// <summary>
    /// A search box over a list: the typed text filters the items (each item's <see cref="IMobileSearchable.Find"/>) into
    /// the adapter; a tap on a row, or on the new-value row when nothing is found, raises <see cref="SearchItemSelectedEvent"/>.
    /// </summary>
    public class SearchLayout : LinearLayout
    {
        private readonly EditText _txtSearch;
        private readonly TextView _lblError;
        private readonly TextView _lblItemNotFound;
        private readonly ListView _lstItems;
        private SearchAdapter _adapter;
        private IMobileSearchable[] _items = new IMobileSearchable[0];

        public SearchLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            _txtSearch = new EditText(context) { Id = Resource.Id.txtSearch };
            _lblError = new TextView(context) { Id = Resource.Id.lblSearchError, Visibility = ViewStates.Gone };
            _lblItemNotFound = new TextView(context) { Id = Resource.Id.lblItemNotFound, Visibility = ViewStates.Gone };
            _lstItems = new ListView(context) { Id = Resource.Id.lstSearchItems };
            AddView(_txtSearch);
            AddView(_lblError);
            AddView(_lblItemNotFound);
            AddView(_lstItems);

            _txtSearch.TextChanged += (s, e) => Filter();
            _lstItems.ItemClick += (s, e) => OnItemSelected(_adapter.Items[e.Position]);
            _lblItemNotFound.Click += (s, e) =>
            {
                if (NewValueIfNoItemFound)
                    OnItemSelected(new UnassignedTagReportRecord { ScrTagNumber = long.Parse(Text) });
            };
        }

        public event EventHandler<SearchItemSelectedEventArgs> SearchItemSelectedEvent;

        public string SearchText
        {
            get => _txtSearch.Hint;
            set => _txtSearch.Hint = value;
        }

        public int SearchImageResource { get; set; }
        public string ItemNotFoundText { get; set; }
        public int ItemNotFoundImageResource { get; set; }
        /// <summary>When nothing is found, the typed number itself can be picked (as a new tag).</summary>
        public bool NewValueIfNoItemFound { get; set; }
        public int? MaxLength { get; set; }
        public bool ShowItemsWhenTextIsEmpty { get; set; }

        public InputTypes InputType
        {
            get => _txtSearch.InputType;
            set => _txtSearch.InputType = value;
        }

        public IMobileSearchable[] Items
        {
            get => _items;
            set
            {
                _items = value ?? new IMobileSearchable[0];
                Filter();
            }
        }

        private string Text => MaxLength.HasValue && _txtSearch.Text.Length > MaxLength.Value ? _txtSearch.Text.Substring(0, MaxLength.Value) : _txtSearch.Text;

        public void Initialize(SearchAdapter adapter, string hint)
        {
            _txtSearch.Text = "";
            _adapter = adapter;
            _txtSearch.Hint = hint;
            _lblError.Visibility = ViewStates.Gone;
            Items = adapter.Items;
            _lstItems.Adapter = adapter;
        }

        public void SetErrorMessage(string message)
        {
            _lblError.Text = message;
            _lblError.Visibility = ViewStates.Visible;
        }

        private void Filter()
        {
            if (_adapter == null)
                return;

            string text = Text;
            _lblError.Visibility = ViewStates.Gone;
            _adapter.Items = text.Length == 0
                ? (ShowItemsWhenTextIsEmpty ? _items : new IMobileSearchable[0])
                : _items.Where(item => item.Find(text)).ToArray();
            _adapter.NotifyDataSetChanged();

            bool notFound = text.Length > 0 && _adapter.Items.Length == 0;
            _lblItemNotFound.Text = NewValueIfNoItemFound ? text : ItemNotFoundText ?? LocalizationFactory.GetInstance().CowsNotFoundText;
            _lblItemNotFound.Visibility = notFound ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnItemSelected(IMobileSearchable item)
        {
            SearchItemSelectedEvent?.Invoke(this, new SearchItemSelectedEventArgs(item));
        }
    }

    public class SearchItemSelectedEventArgs : EventArgs
    {
        public SearchItemSelectedEventArgs(IMobileSearchable selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public IMobileSearchable SelectedItem { get; }
    }
}
