namespace Microsoft.Shell {
    using Microsoft.Shell;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Skips the runtime's unmanaged-code permission stack walk on every call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class NativeMethods {
        [DllImport("shell32.dll", EntryPoint="CommandLineToArgvW", CharSet=CharSet.Unicode)]
        private static extern IntPtr _CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, out int numArgs);
        public static string[] CommandLineToArgvW(string cmdLine) {
            IntPtr ptr = IntPtr.Zero;
            try {
                int num;
                ptr = _CommandLineToArgvW(cmdLine, out num);
                if (ptr == IntPtr.Zero) {
                    throw new Win32Exception();
                }
                // The block holds num pointers, one per argument. Each string is copied out before
                // the block is freed.
                string[] strArray = new string[num];
                for (int i = 0; i < num; i++) {
                    IntPtr ptr2 = Marshal.ReadIntPtr(ptr, i * Marshal.SizeOf(typeof(IntPtr)));
                    strArray[i] = Marshal.PtrToStringUni(ptr2);
                }
                return strArray;
            }
            finally {
                // The pointer array and strings are a single allocation. It is released here even
                // when marshalling throws, so the strings must not be used after this.
                IntPtr ptr3 = _LocalFree(ptr);
            }
        }

        [DllImport("kernel32.dll", EntryPoint="LocalFree", SetLastError=true)]
        private static extern IntPtr _LocalFree(IntPtr hMem);

        public delegate IntPtr MessageHandler(WM uMsg, IntPtr wParam, IntPtr lParam, out bool handled);
    }
}
