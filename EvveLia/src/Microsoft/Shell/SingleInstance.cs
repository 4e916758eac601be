namespace Microsoft.Shell {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Pipes;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Keeps one instance of the application for each user. The first instance holds a named
    /// mutex and listens on a named pipe; a later launch writes its command line to that pipe, one
    /// argument a line, and ends.
    /// </summary>
    public static class SingleInstance<TApplication>
        where TApplication : Application, ISingleInstanceApp {
        private static Mutex _singleInstanceMutex;
        private static string _channelName;

        /// <summary>
        /// True for the first instance of this user, which then starts listening for the command
        /// lines of later launches. False after handing this launch's command line to it.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName) {
            string applicationIdentifier = uniqueName + "_" + Environment.UserDomainName + "_" + Environment.UserName;
            _channelName = applicationIdentifier + "_channel";

            bool firstInstance;
            _singleInstanceMutex = new Mutex(true, applicationIdentifier, out firstInstance);
            if (firstInstance) {
                new Thread(Listen) { IsBackground = true, Name = "SingleInstance" }.Start();
            }
            else {
                SignalFirstInstance(NativeMethods.CommandLineToArgvW(Environment.CommandLine));
            }
            return firstInstance;
        }

        public static void Cleanup() {
            if (_singleInstanceMutex != null) {
                _singleInstanceMutex.ReleaseMutex();
                _singleInstanceMutex.Close();
                _singleInstanceMutex = null;
            }
        }

        private static void SignalFirstInstance(IList<string> args) {
            try {
                using (var client = new NamedPipeClientStream(".", _channelName, PipeDirection.Out)) {
                    client.Connect(5000);
                    using (var writer = new StreamWriter(client, Encoding.UTF8)) {
                        foreach (string arg in args) {
                            writer.WriteLine(arg);
                        }
                    }
                }
            }
            catch (TimeoutException) {
                // The first instance is closing and no longer listens.
            }
            catch (IOException) {
            }
        }

        private static void Listen() {
            while (true) {
                var args = new List<string>();
                try {
                    using (var server = new NamedPipeServerStream(_channelName, PipeDirection.In, 1)) {
                        server.WaitForConnection();
                        using (var reader = new StreamReader(server, Encoding.UTF8)) {
                            string line;
                            while ((line = reader.ReadLine()) != null) {
                                args.Add(line);
                            }
                        }
                    }
                }
                catch (IOException) {
                    // A launch that broke off while writing; wait for the next one.
                    continue;
                }

                Application application = Application.Current;
                if (application != null) {
                    // The application handles the arguments on its own thread.
                    application.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                        ((TApplication)application).SignalExternalCommandLineArgs(args)));
                }
            }
        }
    }
}
