using System.Windows.Controls;

namespace Drametra.Controls
{
    /// <summary>
    /// The button that closes a popup. It shows a plain cross until art for it exists.
    /// </summary>
    public class ImageButton : Button
    {
        public ImageButton()
        {
            Content = "X";
        }
    }
}
