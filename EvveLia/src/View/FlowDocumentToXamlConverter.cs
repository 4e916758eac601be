/*
 * Turns a XAML string into a FlowDocument for a binding target, and serializes the edited document
 * back to XAML.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace EvveLia.View
{
    [ValueConversion(typeof(string), typeof(FlowDocument))]
    public class FlowDocumentToXamlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Malformed XAML makes Parse throw, and a root element other than FlowDocument
                // fails the cast.
                return (FlowDocument)XamlReader.Parse((string)value);
            }

            // A null string gives a new empty document, while a null document converts back to an
            // empty string rather than null.
            return new FlowDocument();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            else
            {
                FlowDocument doc = (FlowDocument)value;
                return XamlWriter.Save(doc);
            }
        }
    }
}
