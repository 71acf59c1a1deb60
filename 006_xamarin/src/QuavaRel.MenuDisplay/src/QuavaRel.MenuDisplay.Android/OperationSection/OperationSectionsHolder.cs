/*
 * Fragment that hosts a vertical scroll list of OperationSection views, one per SectionItem, which
 * can be moved up and down. SetSectionItems may come before or after OnCreateView. When the scroll
 * views do not exist yet, it sets _addInOncreate so that OnCreateView adds the section views and
 * sizes the scroll view later. UpSection and DownSection move a section's view and its array slot
 * together and pass the swap to the session's OperationInfo, so all three orders stay aligned.
 */
using System;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using Android.App;
using Android.OS;
using Android.Views;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using Android.Widget;

namespace QuavaRel.DiagnosticApp.Android
{
	public class OperationSectionsHolder : Fragment, IOperationSectionHolder
	{
		private int _offsetVert = 10.ToPx();
		LinearLayout _scrollRoot;
		ScrollView _scrollView;
		OperationSection[] _sections;
		bool _fullscreen = true;
		bool _addInOncreate;

		public OperationSectionsHolder ()
		{
		}
	
		public bool Inited {get; private set;}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container,
			Bundle savedInstanceState)
		{
            View view = inflater.Inflate(Resource.Layout.operationFragmentLayout, container, false);
			_scrollRoot = new LinearLayout (base.Activity);
            _scrollRoot = view.FindViewById<LinearLayout>(Resource.Id.OperationFragmentContainer);
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.OperationFragmentScrollView);

            if (_addInOncreate) {
                AddViews();
                UpdateWidth ();
            }

			return view;
		}

		public override void OnStart ()
		{
			base.OnStart ();
			// Expects the fragment's view to sit directly inside a LinearLayout.
			var parent = (LinearLayout)View.Parent;

			// Keeps the view at child index 1 of its parent, moving it there if it started at
			// another position.
			if (parent.IndexOfChild(View) == 1) {
				return;
			}

			//For update ON TOP
			parent.RemoveView (View);
			parent.AddView (View, 1);
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			_scrollRoot = null;
			_scrollView = null;
			if (_sections != null) {
				foreach (var section in _sections) {
					section.DisposeObjectiveC ();
				}
			}
			_sections = null;
		}

		/// <summary>
		/// Вызывается при переходе в панель вне транзакции фрагментов
		/// </summary>
		/// <param name="fullscreen">If set to <c>true</c> fullscreen.</param>
		public void SetSectionItems(bool fullscreen, SectionItem[] items, Activity act)
		{
			Inited = true;
			var isLand = AppContext.IsLandscape;
			_sections = new OperationSection[items.Length];
			_fullscreen = fullscreen;

			for (int i = 0; i < items.Length; i++) {
				// Section width is the display width minus _offsetVert on both sides, minus
				// 160.ToPx() more when not fullscreen.
				var section = new OperationSection (items [i], act, AppContext.GetWidthPx() - 2 * _offsetVert - (fullscreen ? 0 : 160.ToPx()), isLand, this);
				_sections [i] = section;
			}
			// _scrollView is set only in OnCreateView, so its presence decides whether the views
			// can be added now.
			if (_scrollView != null) {
				_addInOncreate = false;
				AddViews ();
				UpdateWidth ();
			} else {
				_addInOncreate = true;
			}
		}

		void UpdateWidth()
		{
			if (_scrollView == null) {
				return;
			}
			// Uses the raw display width, so unlike the section width this does not subtract the
			// margins.
			_scrollView.LayoutParameters = new LinearLayout.LayoutParams (base.Activity.WindowManager.DefaultDisplay.Width - (_fullscreen? 0 : 160.ToPx()), LinearLayout.LayoutParams.MatchParent);
		}
		void AddViews()
		{
			// Removes the views of any earlier sections before the current ones are added.
			_scrollRoot.RemoveAllViews ();
			foreach (var section in _sections) {
				_scrollRoot.AddView (section.SectionView);
			}
		}
		public void UpSection(OperationSection section)
		{
			for (int i = 0; i < _sections.Length; i++) {
				if (_sections [i] == section) {
					if (i == 0) {
						return;
					}
					_scrollRoot.RemoveView (section.SectionView);
					// After the removal the indices shift, so inserting at i - 1 puts the section
					// before its former predecessor; for example, index 2 moves to 1.
					_scrollRoot.AddView(section.SectionView, i - 1);
					Swap (i, i - 1);
					return;
				}
			}
		}
		public void DownSection(OperationSection section)
		{
			for (int i = 0; i < _sections.Length; i++) {
				if (_sections [i] == section) {
					if (i == _sections.Length - 1) {
						return;
					}
					_scrollRoot.RemoveView (section.SectionView);
					// After the removal the former successor sits at index i, so inserting at i +
					// 1 places the section just after it.
					_scrollRoot.AddView(section.SectionView, i + 1);
					Swap (i, i + 1);
					return;
				}
			}
		}
		void Swap(int i, int j)
		{
			// Swaps the session order with the same indices so that it tracks the on-screen order.
			SessionHodler.SessionInstance.OperationInfo.SwapSections (i, j);
			var t = _sections [i];
			_sections [i] = _sections [j];
			_sections [j] = t;
		}
	}
}
