/*
 * Converts between stored byte arrays and FlowDocument objects for bindings, using the
 * ToFlowDocument and ToArray extension methods.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Linq;
using Drametra.Controls;

namespace EvveLia.View
{
    [ValueConversion(typeof(byte[]), typeof(FlowDocument))]
    public class FlowDocumentToByteArrayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through as null in both directions; any other source value must be a
            // byte array, or the cast throws.
            if (value != null)
            {
                return ((byte[])value).ToFlowDocument();
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var doc = (FlowDocument)value;
                return doc.ToArray();
            }

            return null;
        }
    }
}
