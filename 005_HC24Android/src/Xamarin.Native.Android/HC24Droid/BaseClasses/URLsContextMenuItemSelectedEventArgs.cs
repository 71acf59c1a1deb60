using System;
using GALSAZA.Core.Models;

namespace HC24Android
{
    public class URLsContextMenuItemSelectedEventArgs : EventArgs
    {
        public URLsContextMenuItemSelectedEventArgs(APIURLType apiURLType)
        {
            APIURLType = apiURLType;
        }

        public APIURLType APIURLType { get; set; }
    }
}
