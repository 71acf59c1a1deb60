/*
 * Fills each row of a searchable list with one cow record's text in the regular Guardian Sans
 * face. When the adapter is built with withTag, the text is split at its first "|". The part
 * before the "|" is coloured orange, and the "|" with everything after it is coloured teal.
 * Otherwise the text is shown plain. Both colours are read once, at construction, from the
 * application context and reused for every row.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.ExtensionMethods;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace HC24Android
{
	public class CowsAdapter : SearchAdapter
	{
		private Color _firstPartColor;
		private Color _secondPartColor;
		/// <summary>
		/// Set once per adapter; decides for every row whether GetView builds a two-coloured span
		/// or sets plain text.
		/// </summary>
		private bool _withTag;
		public CowsAdapter(LayoutInflater layoutInflater, IMobileSearchable[] items, int layoutResource, Context context, bool withTag = false)
			: base(layoutInflater, items, layoutResource, context)
		{
			_firstPartColor = new Color(ContextCompat.GetColor(Application.Context, Resource.Color.HC_Orange_ADA));
			_secondPartColor = new Color(ContextCompat.GetColor(Application.Context, Resource.Color.Label_Teal_CC));
			_withTag = withTag;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = base.GetView(position, convertView, parent);
			var cow = view.FindViewById<TextView>(Resource.Id.GroupListItemText);
			var record = (CowRecord) Items[position];

			if (_withTag)
			{
				// Example: "1234|A7" gives firstIndex 4, firstPart "1234" and secondPart "|A7", so
				// the separator takes the second colour. With no "|", secondPart stays empty and
				// only one span is set.
				int firstIndex = record.CowValue.IndexOf("|", 0);
				string firstPart;
				string secondPart = "";
				if (firstIndex != -1)
				{
					firstPart = record.CowValue.Substring(0, firstIndex);
					secondPart = record.CowValue.Substring(firstIndex);
				}
				else firstPart = record.CowValue;

				cow.TextFormatted = SetColorTextStyle(record.CowValue, firstPart, _firstPartColor, secondPart, _secondPartColor);
			}
			else cow.Text = record.CowValue;

			cow.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);
			return view;
		}

		private SpannableString SetColorTextStyle(string text, string firstPart, Color firstPartColor, string secondPart, Color secondPartColor)
		{
			SpannableString ss = new SpannableString(text);
			int firstPartIndex = text.IndexOf(firstPart, 0);
			ss.SetSpan(new ForegroundColorSpan(firstPartColor), firstPartIndex, firstPartIndex + firstPart.Length,
				SpanTypes.ExclusiveExclusive);
			if (!string.IsNullOrEmpty(secondPart))
			{
				// secondPart begins at the first "|" in text, so it cannot match any earlier
				// position and this index equals the split index used in GetView.
				int secondPartIndex = text.IndexOf(secondPart, 0);
				ss.SetSpan(new ForegroundColorSpan(secondPartColor), secondPartIndex, secondPartIndex + secondPart.Length, SpanTypes.ExclusiveExclusive);
			}

			return ss;
		}
	}
}
