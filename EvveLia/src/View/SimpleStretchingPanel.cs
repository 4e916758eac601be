using System.Windows;
using System.Windows.Controls;

namespace EvveLia.View
{
    public class SimpleStretchingPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            Size childrenSize = new Size();
            // constraint each child to be as large as possible:
            foreach (UIElement child in Children)
            {
                // MSDN: http://msdn.microsoft.com/library/cc903925.aspx
                // After you call Measure, the framework stores properties of the 
                // resulting work in the read-only properties DesiredSize.
                child.Measure(availableSize);
                childrenSize.Width = System.Math.Max(childrenSize.Width, child.DesiredSize.Width);
                childrenSize.Height = System.Math.Max(childrenSize.Height, child.DesiredSize.Height);
            }
            // Reports the whole available space as its desired size, whatever the children asked
            // for; in an unbounded direction, such as in a scroll viewer, the largest child's size.
            return new Size(double.IsInfinity(availableSize.Width) ? childrenSize.Width : availableSize.Width,
                            double.IsInfinity(availableSize.Height) ? childrenSize.Height : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Each child fills the whole panel, from its top-left corner.
            Point origin = new Point(0, 0);
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(origin, finalSize));
            }
            return finalSize;
        }
    }
}
