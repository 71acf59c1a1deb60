using System;

namespace HC24Android
{
    #region DialogExtraDataEventArgs
    public class DialogExtraDataEventArgs : EventArgs
    {
        /// <summary>
        /// The index of the event date picked in the dialog (0 = today).
        /// </summary>
        public int DateIndex { get; set; }
    }
    #endregion
}
