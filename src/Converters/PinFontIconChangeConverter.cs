/*
 * Returns one of two glyph strings based on whether the bound string's length has reached the
 * count passed as the converter parameter; converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
namespace Dominoes_Scoring.Converters
{
    public class PinFontIconChangeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return "\U000f0130";
            }
            var selectedEntries = (string)value;
            // The parameter must be a numeric string or int.Parse throws. With parameter "3", the
            // value "ab" (length 2) gets the second glyph and "abc" gets the first.
            int filledPositions = int.Parse((string)parameter);

            if (selectedEntries.Length >= filledPositions)
            {
                return "\U000f012f";
            }
            else
            {
                return "\U000f0130";
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
