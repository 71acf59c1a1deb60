/*
 * Wraps another RecyclerView adapter and inserts title header rows into its list for use in a
 * grid. setSections turns each section's first item index into an adapter position by adding one
 * for every earlier header, and keys the sections by that position in a SparseArray. Every other
 * method uses that map to decide whether a position is a header and to convert header-inclusive
 * positions back to positions in the base adapter. Headers get view type 0 and span a whole grid
 * row. Base items are passed through with their view type shifted up by one.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;


namespace SpendingTracker.Views {
    public class SectionedGridRecyclerViewAdapter : RecyclerView.Adapter {
        private Context mContext;
        /// <summary>
        /// Header rows use type 0, so base adapter types are reported one higher to keep the two
        /// ranges apart; OnCreateViewHolder undoes the shift.
        /// </summary>
        private static readonly int SECTION_TYPE = 0;
        private RecyclerView.Adapter mBaseAdapter;
        private RecyclerView mRecyclerView;

        /// <summary>
        /// Keyed by each header's own adapter position; ValueAt walks the entries in ascending key
        /// order, which both position conversions rely on.
        /// </summary>
        private SparseArray<Section> mSections = new SparseArray<Section>();

        public SectionedGridRecyclerViewAdapter(Context context, RecyclerView recyclerView, RecyclerView.Adapter baseAdapter)
        {
            this.mBaseAdapter = baseAdapter;
            this.mContext = context;
            this.mRecyclerView = recyclerView;

			// The cast needs the RecyclerView to already have a GridLayoutManager when the adapter
			// is built, and the span count is read once here.
			var mLayoutManager = ((GridLayoutManager)this.mRecyclerView.GetLayoutManager());
			
			// Set SpanSize
			var span = new SpanSize(this, mLayoutManager.SpanCount);
			mLayoutManager.SetSpanSizeLookup(span);
        }
		
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int typeView) {
            if (typeView == SECTION_TYPE) {				
                var view = LayoutInflater.From(mContext).Inflate(Resource.Layout.category_icons_header, parent, false);
                return new SectionViewHolder(view, mContext);
            }
            else {
                // offset requestedType to match the underlying adapter actual next
                return mBaseAdapter.OnCreateViewHolder(parent, typeView - 1);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder sectionViewHolder, int position) {
            if (isSectionHeaderPosition(position)) {
                var holder = (SectionViewHolder)sectionViewHolder;
                // The header title is looked up with the same position key that
                // isSectionHeaderPosition just found.
                holder.title.Text= mSections.Get(position).getTitle();
            }
            else {
                // The base adapter knows nothing of headers, so the position is converted before
                // binding.
                mBaseAdapter.OnBindViewHolder(sectionViewHolder, sectionedPositionToPosition(position));
            }
        }

        public override int GetItemViewType(int position) {
            if (isSectionHeaderPosition(position)) {
                return SECTION_TYPE;
            }
            else {
                // offset the underlying adapter type (to allow for the section type existance)
                return mBaseAdapter.GetItemViewType(sectionedPositionToPosition(position)) + 1;
            }
        }

        /// <summary>
        /// Sections must be listed in ascending firstPosition order, because each one's offset is
        /// simply the count of sections before it in the list. Example: firstPosition 0 and 14 give
        /// sectioned positions 0 and 15, since the header at 0 pushes item 14 down one row.
        /// </summary>
        public void setSections(List<Section> sections) {
            mSections.Clear();
			
			int offset = 0; // offset positions for the headers we're adding
            foreach (var section in sections) {
                section.sectionedPosition = section.firstPosition + offset;
                mSections.Append(section.sectionedPosition, section);
                ++offset;
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Counts the headers whose firstPosition is at or below the given base position and adds
        /// that count. With sections starting at 0 and 14, base position 14 counts both and maps to
        /// 16.
        /// </summary>
        public int positionToSectionedPosition(int position) {	
			int sections = 0;
			for (int i = 0; i < mSections.Size(); i++) {
                Section section = mSections.ValueAt(i);
				
				if (section.firstPosition > position) {
                    break;
                }
				
				++sections;
			}
				
			return position + sections;
        }

        /// <summary>
        /// Returns -1 for a header row. Otherwise it subtracts one for each header at or before the
        /// position: with headers at 0 and 15, position 16 loses two and becomes base position 14,
        /// and position 1 becomes 0.
        /// </summary>
        public int sectionedPositionToPosition(int sectionedPosition) {
            if (isSectionHeaderPosition(sectionedPosition)) {
                return -1;
            }
			
			int offset = 0;
            for (int i = 0; i < mSections.Size(); i++) {
                Section section = mSections.ValueAt(i);
				
				if (section.sectionedPosition > sectionedPosition) {
                    break;
                }
				
				--offset;
			}
			
			return sectionedPosition + offset;
        }

        public bool isSectionHeaderPosition(int position) {
            return mSections.Get(position) != null;
        }

        public override long GetItemId(int position) {
            // Header ids count down from int.MaxValue by the header's index in mSections, so the
            // first header's id is int.MaxValue.
            return isSectionHeaderPosition(position)
                    ? int.MaxValue - mSections.IndexOfKey(position)
                    : mBaseAdapter.GetItemId(sectionedPositionToPosition(position));
        }
		
        public override int ItemCount {
            get {
		        // One extra row per section header, on top of the base items.
		        return mBaseAdapter.ItemCount + mSections.Size();
			}
		}

		/// <summary>
		/// Makes a header fill a whole row of spanCount cells, so every section's items start on a
		/// fresh row, while each item takes one cell.
		/// </summary>
		public class SpanSize : GridLayoutManager.SpanSizeLookup
		{
			private SectionedGridRecyclerViewAdapter adapter;
			private int spanCount;

			public SpanSize(SectionedGridRecyclerViewAdapter adapter, int spanCount)
			{
				this.adapter = adapter;
				this.spanCount = spanCount;
			}
			
			public override int GetSpanSize(int position)
			{
				return adapter.isSectionHeaderPosition(position) ? spanCount : 1;
			}
		}

		public class SectionViewHolder : RecyclerView.ViewHolder {
            public TextView title;

            public SectionViewHolder(View view, Context context) : base(view)
            {
                this.title= (TextView)view.FindViewById(Resource.Id.list_header_title);
            }
        }
        
        /// <summary>
        /// firstPosition is the base-adapter index of the first item under the header;
        /// sectionedPosition is filled in by setSections.
        /// </summary>
        public class Section {
            public int firstPosition;
            public int sectionedPosition;
            private string title;

            public Section(int firstPosition, string title) {
                this.firstPosition = firstPosition;
                this.title = title;
            }

            public string getTitle() {
                return title;
            }
        }
    }
}
