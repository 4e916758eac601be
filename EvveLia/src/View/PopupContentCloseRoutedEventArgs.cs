using System;
using System.Windows;

namespace EvveLia.View
{
    /// <summary>
    /// The event args used by the PopupContentCloseRoutedEvent.
    /// </summary>
    public class PopupContentCloseRoutedEventArgs : RoutedEventArgs
    {
        /// <summary> Creates a new args object. </summary>
        /// <param name="liveTime"> How long did the popup:content live. </param>
        /// <param name="routedEvent"> The routed event. </param>
        /// <param name="source"> The source of the event. </param>
        public PopupContentCloseRoutedEventArgs(TimeSpan liveTime, RoutedEvent routedEvent, Object source)
            : base(routedEvent, source)
        {
            // Set only here, so LiveTime stays fixed for the life of the event args.
            LiveTime = liveTime;
        }

        private TimeSpan _liveTime;

        /// <summary> How long did the popup:content live. </summary>
        public TimeSpan LiveTime
        {
            get { return _liveTime; }
            private set { _liveTime = value; }
        }
    }
}
