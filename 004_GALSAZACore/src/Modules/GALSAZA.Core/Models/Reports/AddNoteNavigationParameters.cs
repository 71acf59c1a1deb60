/*
 * Cow record plus the type of the view it was opened from.
 */
using System;

namespace GALSAZA.Core.Models.Reports
{
    public class AddNoteNavigationParameters : CowRecord
    {
        public Type CallingViewType { get; set; }
    }
}
