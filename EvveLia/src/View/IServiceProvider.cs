using System;
using System.Runtime.InteropServices;

namespace EvveLia.View
{
    /// <summary>
    /// The COM service provider of a browser document. In this namespace it stands before
    /// System.IServiceProvider.
    /// </summary>
    [ComImport]
    [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IServiceProvider
    {
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object QueryService(ref Guid guidService, ref Guid riid);
    }
}
