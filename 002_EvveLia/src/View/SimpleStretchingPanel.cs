using System.Windows;
using System.Windows.Controls;

namespace EvveLia.View
{
    public class SimpleStretchingPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            // constraint each child to be as large as possible:
            foreach (UIElement child in Children)
            {
                // MSDN: http://msdn.microsoft.com/library/cc903925.aspx
                // After you call Measure, the framework stores properties of the 
                // resulting work in the read-only properties DesiredSize.
                child.Measure(availableSize);
            }
            // Reports the whole available space as its desired size, whatever the children asked
            // for.
            return availableSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Each child gets the full size but is shifted up and left by half. A 200x100 panel
            // places children at (-100,-50), centred on the panel's top-left corner.
            Point origin = new Point(-finalSize.Width / 2, -finalSize.Height / 2);
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(origin, finalSize));
            }
            return new Size();
        }
    }
}
