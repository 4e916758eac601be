/*
 * Splits a command-line string into arguments through the shell's CommandLineToArgvW and frees the
 * native array it returns; also declares a window-message handler delegate.
 */
namespace Microsoft.Shell {
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security;

    [SuppressUnmanagedCodeSecurity]
    internal static class NativeMethods {
        [DllImport("shell32.dll", EntryPoint="CommandLineToArgvW", CharSet=CharSet.Unicode)]
        private static extern IntPtr _CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, out int numArgs);
        /// <summary>
        /// A zero pointer from the native call becomes a Win32Exception, and the finally block
        /// frees the array whether copying succeeds or throws.
        /// </summary>
        public static string[] CommandLineToArgvW(string cmdLine) {
            IntPtr argv = IntPtr.Zero;
            try {
                int numArgs;
                argv = _CommandLineToArgvW(cmdLine, out numArgs);
                if (argv == IntPtr.Zero) {
                    throw new Win32Exception();
                }
                // The block holds numArgs pointers, one per argument. Each string is copied out
                // before the block is freed.
                string[] args = new string[numArgs];
                for (int i = 0; i < numArgs; i++) {
                    // Slots are pointer-sized, so offsets step 8 bytes in a 64-bit process and 4
                    // in a 32-bit one.
                    IntPtr arg = Marshal.ReadIntPtr(argv, i * Marshal.SizeOf(typeof(IntPtr)));
                    args[i] = Marshal.PtrToStringUni(arg);
                }
                return args;
            }
            finally {
                _LocalFree(argv);
            }
        }

        [DllImport("kernel32.dll", EntryPoint="LocalFree", SetLastError=true)]
        private static extern IntPtr _LocalFree(IntPtr hMem);

        public delegate IntPtr MessageHandler(WM uMsg, IntPtr wParam, IntPtr lParam, out bool handled);
    }
}
