using System;
using System.Collections.Generic;

namespace Drametra.ViewModel
{
    /// <summary>
    /// Keeps event handlers as weak references, so a subscriber that is no longer used elsewhere
    /// can be collected without unsubscribing. Dead references are dropped as they are met.
    /// </summary>
    internal static class WeakEventHandlerManager
    {
        public static void AddWeakReferenceHandler(ref List<WeakReference> handlers, EventHandler handler, int defaultListSize)
        {
            if (handlers == null)
            {
                handlers = defaultListSize > 0 ? new List<WeakReference>(defaultListSize) : new List<WeakReference>();
            }
            handlers.Add(new WeakReference(handler));
        }

        public static void RemoveWeakReferenceHandler(List<WeakReference> handlers, EventHandler handler)
        {
            if (handlers == null) return;

            for (int i = handlers.Count - 1; i >= 0; i--)
            {
                var existing = handlers[i].Target as EventHandler;
                if (existing == null || existing == handler)
                {
                    handlers.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Calls every live handler in the order they were added, with sender and empty args.
        /// </summary>
        public static void CallWeakReferenceHandlers(object sender, List<WeakReference> handlers)
        {
            if (handlers == null) return;

            var live = new List<EventHandler>(handlers.Count);
            for (int i = 0; i < handlers.Count; )
            {
                var handler = handlers[i].Target as EventHandler;
                if (handler == null)
                {
                    handlers.RemoveAt(i);
                }
                else
                {
                    live.Add(handler);
                    i++;
                }
            }

            foreach (var handler in live)
            {
                handler(sender, EventArgs.Empty);
            }
        }
    }
}
