using System;
using System.Windows;
using System.Windows.Controls;

namespace EvveLia.View
{
    /// <summary>
    /// Base class for all popup windows/content
    /// </summary>
    public class PopupContent : UserControl
    {

        /// <summary>
        /// Bubbles, so an ancestor such as PopupContainer receives it from the closing content.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("CloseEvent",
            RoutingStrategy.Bubble, typeof(PopupCloseRoutedEventHandler), typeof(UserControl));

        public delegate void PopupCloseRoutedEventHandler(object sender, PopupContentCloseRoutedEventArgs e);
        public event PopupCloseRoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }

        /// <summary>
        /// Set by InitializePopup. If that was never called, the reported duration counts from
        /// DateTime.MinValue.
        /// </summary>
        protected DateTime _initTime;

        /// <summary>
        /// Initializes the popup
        /// </summary>
        public virtual void InitializePopup(object argument)
        {
            // save init time, we calc the time user spend in this form
            _initTime = DateTime.Now;
            Visibility = Visibility.Visible;
            DataContext = argument;
        }

        /// <summary>
        /// Closes the popup form
        /// </summary>
        public virtual void ClosePopup()
        {
            Visibility = Visibility.Hidden;
            // Raised before DataContext is cleared, so handlers can still read results from it;
            // routed handlers run synchronously.
            ThrowCloseEvent();
            DataContext = null;            
        }

        /// <summary>
        /// Invoke the popup close event, for sending results
        /// </summary>
        protected void ThrowCloseEvent()
        {
            RaiseEvent(new PopupContentCloseRoutedEventArgs(DateTime.Now - _initTime, CloseEvent, this));
        }
    }
}
