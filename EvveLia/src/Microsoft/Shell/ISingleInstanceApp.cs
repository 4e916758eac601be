namespace Microsoft.Shell {
    using System.Collections.Generic;

    /// <summary>
    /// The application of the first instance. A later launch hands it its command line, the
    /// program path first.
    /// </summary>
    public interface ISingleInstanceApp {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
