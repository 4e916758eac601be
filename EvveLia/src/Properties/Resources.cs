using System.Drawing;

namespace EvveLia.Properties
{
    /// <summary>
    /// Resources embedded in the program.
    /// </summary>
    internal static class Resources
    {
        private static Icon _drametraTaskbar;

        /// <summary>
        /// The tray icon (a blank placeholder).
        /// </summary>
        public static Icon drametra_taskbar
        {
            get
            {
                if (_drametraTaskbar == null)
                {
                    using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("EvveLia.Resources.drametra_taskbar.ico"))
                    {
                        _drametraTaskbar = new Icon(stream);
                    }
                }
                return _drametraTaskbar;
            }
        }
    }
}
