using System.IO;
using System.Windows;
using System.Windows.Documents;

namespace Drametra.Controls
{
    /// <summary>
    /// Converts rich text to the bytes kept in the database and back. Both ways use the XAML
    /// package format, so images inside a document survive the round trip.
    /// </summary>
    public static class FlowDocumentExtensions
    {
        public static FlowDocument ToFlowDocument(this byte[] data)
        {
            var document = new FlowDocument();
            using (var ms = new MemoryStream(data))
            {
                new TextRange(document.ContentStart, document.ContentEnd).Load(ms, DataFormats.XamlPackage);
            }
            return document;
        }

        public static byte[] ToArray(this FlowDocument document)
        {
            using (var ms = new MemoryStream())
            {
                new TextRange(document.ContentStart, document.ContentEnd).Save(ms, DataFormats.XamlPackage);
                return ms.ToArray();
            }
        }
    }
}
