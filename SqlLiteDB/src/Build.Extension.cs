using System;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace SqlLiteDB
{
    public static class IDataErrorExtensions
    {
        /// <summary>
        /// This builds the Error text by calling the indexer for every property TypeDescriptor
        /// lists. An indexer must never read Error itself, or the two call each other endlessly.
        /// </summary>
        public static string GetError(this IDataErrorInfo dataErrorInfo)
        {
            StringBuilder errorMessage = new StringBuilder();

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(dataErrorInfo);

            // Loop over the properties
            for (int i = 0; i < properties.Count; i++)
            {
                string propertyError = dataErrorInfo[properties[i].Name];

                // Empty messages are skipped, so propertyError[0] always exists. The first message
                // is capitalised and the rest follow after ", ", in TypeDescriptor's property
                // order.
                if (!String.IsNullOrEmpty(propertyError))
                {
                    // If the current property has an error, append it to the error message
                    if (errorMessage.Length == 0)
                    {
                        // If it is the first error, no need to insert a comma
                        errorMessage.Append(Char.ToUpper(propertyError[0]));
                        errorMessage.Append(propertyError.Substring(1));
                    }
                    else
                    {
                        // If it is not the first error, insert a comma
                        errorMessage.Append(", ");
                        errorMessage.Append(propertyError);
                    }
                }
            }

            return errorMessage.ToString();
        
        }
    }
}
