/*
 * Joins the values of a multi-binding into one line of product details. Null, unset and blank
 * entries are skipped, and the rest are separated with commas. It converts in one direction only.
 */
using System;
using System.Windows.Data;
using System.Text;
using System.Globalization;
using System.Windows;

namespace EvveLia.View
{
    [ValueConversion(typeof(SqlLiteDB.Product), typeof(string))]
    class ProductDetailsConverter : IMultiValueConverter
    {
        /// <summary>
        /// One builder serves every call on this instance and is cleared at the start of each call.
        /// </summary>
        StringBuilder builder = new StringBuilder();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            builder.Clear();
            String value;
            if (values[0] != null && values[0] != DependencyProperty.UnsetValue)
            {
                value = values[0].ToString().Trim();
                if (value != string.Empty)
                {
                    builder.Append("Ver.:");
                    // The untrimmed value is appended; trimming only decides whether the entry
                    // counts as blank.
                    builder.Append(values[0]);
                }
            }
            for (int i = 1; i < values.Length; i++)
            {
                if (values[i] != null && values[i] != DependencyProperty.UnsetValue)
                {
                    value = values[i].ToString().Trim();
                    if (value != string.Empty)
                    {
                        if (builder.Length > 0)
                            builder.Append(", ");
                        // Example: the values "1.2", null, "Easy", "3" give "Ver.:1.2, Easy,
                        // Complexity: 3". The first value is prefixed "Ver.:" and the fourth
                        // "Complexity: ".
                        if (i == 3)
                            builder.Append("Complexity: ");
                        builder.Append(values[i]);
                    }
                }
            }

            return builder.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
