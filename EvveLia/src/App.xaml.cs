/*
 * Runs the app as a single instance that lives in the notification area. Main lets only the first
 * launch run; a later launch reaches SignalExternalCommandLineArgs, which either shuts the running
 * app down on a quit argument or brings its window forward. Closing the main window only hides it,
 * through Toogle_Window, which also keeps the tray menu's Hide/Show label in step. The app ends
 * only through Shutdown, and OnExit then saves settings and disposes the tray icon.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Shell;

namespace EvveLia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application, ISingleInstanceApp
    {
        public const string FriendlyProgrammName = "Drametra Data Recovery Adviser";
        const string Unique = "DRAMETRA-Data-Recovery-ADVISER";
        DateTime _startupTime;
        private bool _ignoreToogle;
        MainWindow _mainWindow;
        NotifyIcon _notifyIcon;
        private MenuItem _hideOrShowItem;

        /// <summary>
        /// Runs the application only in the first instance of this user; a later launch hands its
        /// command line to that instance and ends.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Unique is the key a second launch uses to find the first; in that second launch this
            // returns false and Main simply returns.
            if (SingleInstance<App>.InitializeAsFirstInstance(Unique))
            {
                var application = new App();
                application.InitializeComponent();
                application.Run();

                SingleInstance<App>.Cleanup();
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // if 'quit' argument was passed
            if (e.Args.Length > 0 && e.Args[0] == ApplicationArguments.Quit)
            {
                // Returning here leaves _mainWindow and _notifyIcon null, which Toogle_Window and
                // OnExit both allow for.
                Shutdown();
                return;
            }

            // Because closing the main window only hides it, the app must not end when its last
            // window closes; only an explicit Shutdown ends it.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // Open Main Window here, if all is ok
            _mainWindow = new MainWindow();
            MainWindow = _mainWindow;
            _mainWindow.Closing += _mainWindow_Closing;
            _mainWindow.Show();

            _startupTime = DateTime.Now;

            _notifyIcon = new NotifyIcon
            {
                Icon = EvveLia.Properties.Resources.drametra_taskbar,
                Visible = true,
                Text = FriendlyProgrammName,
                ContextMenu = GenerateContextMenu()
            };
            _notifyIcon.DoubleClick += (s, args) => Toogle_Window();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            EvveLia.Properties.Settings.Default.Save();
            var locator = ViewModel.ViewModelLocator.Instance;
            if (locator != null)
            {
                locator.Main.BeginSendStatistics();
            }
            // Disposing removes the icon from the notification area; otherwise it can linger after
            // the process ends. A quit argument at start ends the app before the icon is made.
            if (_notifyIcon != null) _notifyIcon.Dispose();
            base.OnExit(e);
        }

        private void _mainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling turns the close button into hide, so the same window object is reused and
            // _mainWindow stays valid.
            e.Cancel = true;
            Toogle_Window();
        }

        private void Toogle_Window()
        {
            // _ignoreToogle is set by the Quit item just before Shutdown, so window closing during
            // shutdown does not toggle; a null _mainWindow means startup ended on a quit argument.
            if (_ignoreToogle || _mainWindow == null) return;

            if (_mainWindow.IsVisible)
            {
                _mainWindow.Hide();
                // The tray item names the action its next click performs, so it reads Show while
                // the window is hidden.
                _hideOrShowItem.Text = "Show";
                GC.Collect();
            }
            else
            {
                _mainWindow.Show();
                // Show alone leaves a minimized window minimized; restoring it first lets Activate
                // bring it to the front.
                if (MainWindow.WindowState == WindowState.Minimized)
                {
                    MainWindow.WindowState = WindowState.Normal;
                }
                MainWindow.Activate();
                _hideOrShowItem.Text = "Hide";
            }
        }

        /// <summary>
        /// Must run before any toggle because Toogle_Window writes _hideOrShowItem's text; the
        /// label starts as Hide since OnStartup has already shown the window.
        /// </summary>
        System.Windows.Forms.ContextMenu GenerateContextMenu()
        {
            var context = new System.Windows.Forms.ContextMenu();

            _hideOrShowItem = new MenuItem
            {
                Text = "Hide"
            };
            _hideOrShowItem.Click += (s, args) => Toogle_Window();
            context.MenuItems.Add(_hideOrShowItem);

            var aboutItem = new MenuItem
            {
                Text = "About"
            };
            aboutItem.Click += (s, e) => System.Diagnostics.Process.Start("http://www.drametra.example/");
            context.MenuItems.Add(aboutItem);

            // A WinForms menu item whose text is a single dash is drawn as a separator line.
            context.MenuItems.Add(new MenuItem
            {
                Text = "-"
            });

            var quit = new MenuItem
            {
                Text = "Quit"
            };
            quit.Click += (s, e) =>
            {
                _ignoreToogle = true;
                Shutdown();
            };
            context.MenuItems.Add(quit);

            return context;
        }


        #region ISingleInstanceApp

        /// <summary>
        /// Runs in the first instance with a later launch's command line. The first entry is not
        /// examined; the quit word is looked for at index 1, while OnStartup looks at index 0 of
        /// its own arguments.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            if (args.Count > 1)
            {
                // if 'quit' argument was passed
                if (args[1] == ApplicationArguments.Quit)
                {
                    Shutdown();
                }
            }
            else
            {
                if (_mainWindow != null)
                {
                    if (_mainWindow.IsVisible)
                    {
                        // A visible window may still be minimized, so it is restored before
                        // Activate; a hidden one goes through Toogle_Window so the tray label
                        // changes too.
                        if (_mainWindow.WindowState == WindowState.Minimized) _mainWindow.WindowState = WindowState.Normal;
                        _mainWindow.Activate();
                    }
                    else
                        Toogle_Window();
                }
            }
            return true;
        }

        #endregion

    }
}
