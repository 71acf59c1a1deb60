/*
 * Binds an ObservableCollection of CategoryViewModel to RecyclerView rows, while the
 * SelectableAdapter base keeps the selection state. CategoryHolder draws each row: emoji-marked
 * icons hide the image, and other icons are resolved to a drawable by name. In selection mode a
 * tap toggles the row. Otherwise, in picker mode a tap returns the category as the activity's
 * result and finishes, and in editing mode it opens CategoryActivity with the category as JSON.
 * Long presses, which start selection, are only wired up in editing mode.
 */
using System.Collections.ObjectModel;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.App;
using Android.Widget;
using SpendingTracker.ViewModels;
using SpendingTracker.Utilities;
using Newtonsoft.Json;
using System;
using Android.Content;
using Android.Util;

namespace SpendingTracker.Views
{
    class CategoryAdapter : SelectableAdapter
    {
        private ObservableCollection<CategoryViewModel> categories;

        private bool transaction;

        public CategoryAdapter (MySherlockFragment fragment, ObservableCollection<CategoryViewModel> categories, bool transaction) 
            : base(fragment)
        {
            // The collection is kept by reference and read on each bind, but change events are not
            // followed; the fragment builds a new adapter to show changes.
            this.categories = categories;
            this.transaction = transaction;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(this.Activity).Inflate(Resource.Layout.category_row, parent, false);
            return new CategoryHolder(itemView, this, this.transaction, viewType);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int pos)
        {
            CategoryViewModel category = this.categories[pos];
            ((CategoryHolder)holder).bindCategory(category);
        }

        public override int ItemCount
        {
            get { return this.categories.Count; }
        }

        /// <summary>
        /// Every row uses the single view type 0, which is also passed to each holder.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return 0;
        }

        /// <summary>
        /// SelectableAdapter.toggleSelection calls this to store the object behind a selected
        /// position.
        /// </summary>
        public override Object getItem(int position)
        {
            return this.categories[position];
        }
    }

    class CategoryHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener 
    {
        private SelectableAdapter selectableAdapter;
        private bool transaction;
        private int viewType;

        private CategoryViewModel category;

        private TextView name;
        private ImageView image;

        public CategoryHolder (View itemView, SelectableAdapter selectableAdapter, bool transaction, int viewType) : base (itemView)
        {
            this.selectableAdapter = selectableAdapter;
            this.transaction = transaction;
            this.viewType = viewType;

            this.name = (TextView)itemView.FindViewById(Resource.Id.name);
            this.image = (ImageView)itemView.FindViewById(Resource.Id.categoryImage);

            itemView.SetOnClickListener(this);
            
            // Without a long-click listener, picker rows can never start selection, so taps there
            // always return a category.
            if(!transaction)
                itemView.SetOnLongClickListener(this);
        }

        public void bindCategory (CategoryViewModel category)
        {
            this.category = category;
            this.name.Text = category.Name;
            // Icons marked "use_emoji" hide the image container, fix the row at 44 dp and indent
            // the name 10 dp. The other branch resets all three values because holders are
            // recycled between rows.
            if(category.Icon != null && category.Icon.Contains("use_emoji"))
            {
                ((LinearLayout)this.image.Parent).Visibility = ViewStates.Gone;
                ViewGroup.LayoutParams lp = ((ViewGroup)this.image.Parent.Parent).LayoutParameters;
                lp.Height = Utils.getDP(44);
                LinearLayout.LayoutParams llp = (LinearLayout.LayoutParams)this.name.LayoutParameters;
                llp.LeftMargin = Utils.getDP(10);
            }
            else
            {
                ((LinearLayout)this.image.Parent).Visibility = ViewStates.Visible;
                ViewGroup.LayoutParams lp = ((ViewGroup)this.image.Parent.Parent).LayoutParameters;
                lp.Height = ViewGroup.LayoutParams.WrapContent;
                LinearLayout.LayoutParams llp = (LinearLayout.LayoutParams)this.name.LayoutParameters;
                llp.LeftMargin = Utils.getDP(0);
                // Builds a resource name such as "drawable/" plus the mapped icon name and looks
                // it up in the app package; GetIdentifier gives 0 when no such drawable exists.
                string imageDrawable = "drawable/" + Utils.iconImageName(category.Icon);
                int resourceId = this.selectableAdapter.Activity.Resources.GetIdentifier (imageDrawable, null, this.selectableAdapter.Activity.PackageName);
                this.image.SetImageResource(resourceId);
                this.image.SetColorFilter(Utils.getColour(Resource.Color.primary_color));
            }

            // Selection is checked by item, against the values SelectableAdapter stored when rows
            // were selected.
            if(this.selectableAdapter.getSelectedItems().Contains(category))
            {
                this.ItemView.SetBackgroundResource(Resource.Color.selected_row_background);
                this.name.SetTextColor(Utils.getColour(Resource.Color.secondary));
            }
            else
            {
                this.ItemView.SetBackgroundResource(Resource.Drawable.abc_item_background_holo_light);
                this.name.SetTextColor(Utils.getColour(Resource.Color.primary_text));
            }
        }

        public void OnClick (View v)
        {
            if (this.category != null)
            {
                // Recolours the name as immediate tap feedback; the next bind sets the colour
                // again.
                this.name.SetTextColor(Utils.getColour(Resource.Color.secondary));
                if (this.selectableAdapter.IsSelecting)
                {
                    // The current adapter position is the key that toggles selection.
                    this.selectableAdapter.OnSelected(this.BindingAdapterPosition);
                }
                else 
                {
                    string jsonData = JsonConvert.SerializeObject(this.category);
                    System.Console.WriteLine(jsonData);
                    Android.Content.Intent intent;
                    if(this.transaction)
                    {
                        // The category JSON and requestCode 1 are set as an OK result on the
                        // hosting activity, which then finishes and hands the result back to its
                        // caller.
                        intent = new Android.Content.Intent(this.selectableAdapter.Activity, typeof(CategoryPickerActivity));
                        intent.PutExtra("category", jsonData);
                        intent.PutExtra("requestCode", 1);
                        this.selectableAdapter.Activity.SetResult(Android.App.Result.Ok, intent);
                        this.selectableAdapter.Activity.Finish();
                    }
                    else
                    {
                        intent = new Android.Content.Intent(this.selectableAdapter.Activity, typeof(CategoryActivity));
                        intent.PutExtra("category", jsonData);
                        this.selectableAdapter.Activity.StartActivity(intent);
                    }
                }
            }
        }

        public bool OnLongClick (View v)
        {        
            // Returns the base class's answer, which is false for a header row.
            return this.selectableAdapter.OnLongClick(v, this.BindingAdapterPosition);
        }
    }
}
