using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// The web browser's automation interface, declared here since no type library can be
    /// imported. It is called through IDispatch, so only the members in use are listed.
    /// </summary>
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebBrowser2
    {
        /// <summary>
        /// Stops loading the current page.
        /// </summary>
        [DispId(106)]
        void Stop();
    }
}
