namespace Microsoft.Shell {
    /// <summary>
    /// Window message ids, as NativeMethods.MessageHandler receives them. No message is handled
    /// by name yet.
    /// </summary>
    internal enum WM {
    }
}
