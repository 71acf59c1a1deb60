using System;

namespace SpendingTracker.Services
{
    /// <summary>
    /// Alert service abstract interface
    /// </summary>
    public interface IAlertService
    {
        /// <summary>
        /// Show a flat alert
        /// </summary>
        /// <param name="desc">Description.</param>
        /// <param name="type">Alert Type.</param>
        void showAsync(string desc, AlertType type);
        
        /// <summary>
        /// Show an alert with commands
        /// </summary>
        /// <param name="desc">Description.</param>
        /// <param name="type">Alert Type.</param>
        /// <param name="defaultCommandIndex">Default command index.</param>
        /// <param name="commands">Commands.</param>
        void showAsync(string desc, AlertType type, uint defaultCommandIndex, params AlertAction[] commands);

        /// <summary>
        /// With one bool after the index, this goBack overload is chosen. Pass two bools to reach
        /// the cancelable overload.
        /// </summary>
        void showAsync(string desc, AlertType type, uint defaultCommandIndex, bool goBack, params AlertAction[] commands);

        /// <summary>
        /// cancelAction takes the place of the bool flags. To pass both a callback and flags, no
        /// overload fits.
        /// </summary>
        void showAsync(string desc, AlertType type, uint defaultCommandIndex, Action cancelAction, params AlertAction[] commands);

        void showAsync(string desc, AlertType type, uint defaultCommandIndex, bool cancelable, bool goBack, params AlertAction[] commands);
    }

    public enum AlertType
    {
        Info,
        Warning,
        Query,
        Error
	}
}
