/*
 * Turns a nullable date into the device's locale short date text for binding, and null gives an
 * empty string.
 */
using Android.App;
using Android.Text.Format;
using Android.Widget;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Services;
using Java.Util;
using System;
using System.Globalization;


namespace HC24Android
{
    public class DateToShortDateValueConverter : BaseValueConverter<DateTime?, string>
    {
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value.HasValue)
            {
                return "";
            }
            else
            {
                // The value is multiplied by 1000 because java.util.Date takes milliseconds.
                long unixTimestamp = (long)Utilities.DateTimeToUlong(value.Value) * 1000;
                return DateFormat.GetDateFormat(Application.Context).Format(new Date(unixTimestamp));
            }
        }
    }
}
