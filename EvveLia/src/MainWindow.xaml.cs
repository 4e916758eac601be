/*
 * The main window keeps three running totals of how long the window has spent normal, minimized
 * and hidden to the tray. OnStateChanged, Hide, Show and MeasureTimes share _lastChange,
 * _lastState and _inTray: each one credits the time since the last change to one total, then
 * resets the marks. The constructor starts a background task that either shows NoConnection or
 * runs CheckUpdate and then has the Main view model create its product popup. Hide and Show also
 * run the view model's OnHided and OnShowed commands, and the sort handlers pass combo box and
 * radio button choices to productsView.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Net;
using EvveLia.ViewModel;
using EvveLia.View;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using SqlLiteDB;

namespace EvveLia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Dependency property
        /// <summary>
        /// These are registered as dependency properties so the constructor can bind them one way
        /// to the Main view model's commands.
        /// </summary>
        public static readonly DependencyProperty OnHidedProperty = DependencyProperty.Register("OnHided", typeof(ICommand), typeof(MainWindow));
        public static readonly DependencyProperty OnShowedProperty = DependencyProperty.Register("OnShowed", typeof(ICommand), typeof(MainWindow));
        #endregion

        /// <summary>
        /// Time of the last state or visibility change; each accumulation adds DateTime.Now minus
        /// this value.
        /// </summary>
        private DateTime _lastChange;
        /// <summary>
        /// Window state as of the last change; it picks whether elapsed time goes to InMinimized or
        /// InNormal.
        /// </summary>
        private WindowState _lastState;
        /// <summary>
        /// Set between Hide and Show; while it is true, MeasureTimes adds elapsed time to InTray.
        /// </summary>
        private bool _inTray = false;
        private static MainWindow _instance;
        /// <summary>
        /// Assigned by the constructor, so it refers to the most recently constructed window.
        /// </summary>
        public static MainWindow Instance{get{return _instance;} private set{_instance = value;}}
        public System.TimeSpan InNormal { get; set; }
        public System.TimeSpan InMinimized { get; set; }
        public System.TimeSpan InTray { get; set; }
        # region Additional command delegation
        public ICommand OnHided
        {
            get { return (ICommand)GetValue(OnHidedProperty); }
            set { SetValue(OnHidedProperty, value); }
        }
        public ICommand OnShowed
        {
            get { return (ICommand)GetValue(OnShowedProperty); }
            set { SetValue(OnShowedProperty, value); }
        }
        #endregion
        public MainWindow()
        {
            InitializeComponent();
            Title = "Drametra Data Recovery Adviser";
            Instance = this;

          

            // Runs on a pool thread after a one second wait, so the network check doesn't block
            // the UI; dialogs are marshalled back with Dispatcher.Invoke.
            ThreadPool.QueueUserWorkItem((o) =>
            {
                Thread.Sleep(1000);
                if (SystemInfo.IP == null)
                {
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => new NoConnection() { Owner = this }.ShowDialog()));
                }
                else
                {
                    // CheckUpdate runs on this pool thread, and the product popup is created only
                    // after it returns.
                    CheckUpdate();
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => ViewModelLocator.Instance.Main.LazyCreateProductPopUp()));
                  
                }
            });

            SetBinding(OnHidedProperty, new Binding("OnHided") { Source = ViewModelLocator.Instance.Main, Mode = BindingMode.OneWay });
            SetBinding(OnShowedProperty, new Binding("OnShowed") { Source = ViewModelLocator.Instance.Main, Mode = BindingMode.OneWay });
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);

            // _lastState still holds the state from before this change, so the elapsed interval
            // goes to the state the window is leaving.
            if (_lastState == WindowState.Minimized) InMinimized += (DateTime.Now - _lastChange); else InNormal += (DateTime.Now - _lastChange);

            _lastChange = DateTime.Now;
            _lastState = this.WindowState;

            PrintTime();
        }


        public void CheckUpdate()
        {
            List<FileInformation> localFileList;
            List<FileInformation> fromServerList;
            XmlSerializer deserializer = new XmlSerializer(typeof(List<FileInformation>));
            // DTD processing is prohibited and there is no resolver, so neither the downloaded XML
            // nor the cached XML can load external entities.
            XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            try{
               
                using (var wc = new WebClient())
                {
                    using (var stream = wc.OpenRead("http://www.drametra.example/latest-update/data-recovery-adviser/update-list.xml"))
                    {
                        using (var reader = XmlReader.Create(stream, readerSettings))
                        {
                            fromServerList = (List<FileInformation>)deserializer.Deserialize(reader);
                        }
                    }
                }
                // The cache file name comes from settings and is resolved against the application
                // base directory; if the file is missing, the call throws and no dialog appears.
                using (var fileStream = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EvveLia.Properties.Settings.Default.UpdateListCache), FileMode.Open, FileAccess.Read))
                {
                    using (var reader = XmlReader.Create(fileStream, readerSettings))
                    {
                        localFileList = (List<FileInformation>)deserializer.Deserialize(reader);
                    }
                }


                 List<FileInformation> forDownloadItems = new List<FileInformation>();
                 foreach(var item in fromServerList){
                     // A server item is queued unless a local entry matches both Name and Version;
                     // for example, server A v2 against local A v1 queues A. Local entries not on
                     // the server are ignored.
                     var exists = localFileList.FirstOrDefault(f => f.Name == item.Name && f.Version == item.Version);
                     if (exists == null) forDownloadItems.Add(item);
                 }
                 if (forDownloadItems.Count > 0)
                 {
                     this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=>
                     {
                         UpdateAvailiable dialog = new UpdateAvailiable() { Owner = this, DownloadList = forDownloadItems, AllParts = fromServerList };
                         dialog.Show();
                     }));
                 }
            }catch{ 

            }

        }

        #region Window commands 

        /// <summary>
        /// This is declared without override, so it hides Window.Hide and only runs when called
        /// through a MainWindow reference.
        /// </summary>
        public void Hide()
        {
            if (_lastState == WindowState.Minimized) InMinimized += (DateTime.Now - _lastChange); else InNormal += (DateTime.Now - _lastChange);

            _lastChange = DateTime.Now;
            _lastState = this.WindowState;

            _inTray = true;

            if (OnHided != null)
            {
                OnHided.Execute(null);

              
            }
          
            base.Hide();

            PrintTime();
        }

        /// <summary>
        /// Brings the totals up to date without recording a new state, which is useful before
        /// reading them.
        /// </summary>
        public void MeasureTimes()
        {
            if (_inTray) InTray += (DateTime.Now - _lastChange);
            else
            {
                if (_lastState == WindowState.Minimized) InMinimized += (DateTime.Now - _lastChange); else InNormal += (DateTime.Now - _lastChange);
            }

            _lastChange = DateTime.Now;
        }

        public void Show()
        {
            if (_inTray)
            {
                // Tray time is credited and the flag is cleared before OnShowed runs.
                InTray += (DateTime.Now - _lastChange);
                _lastChange = DateTime.Now;

                _inTray = false;

                if (OnShowed != null)
                {
                    OnShowed.Execute(null);
                }
            }

            base.Show();
            // The marks are reset after base.Show, so the next interval starts from the visible
            // window and its current state.
            _lastChange = DateTime.Now;
            _lastState = this.WindowState;

            PrintTime();
        }

        /// <summary>
        /// Calls to this method are compiled away in builds without DEBUG defined.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        private void PrintTime()
        {
            Debug.WriteLine("InNormal: " + InNormal.ToString());
            Debug.WriteLine("InMinimized: " + InMinimized.ToString());
            Debug.WriteLine("InTray: " + InTray.ToString());
            Debug.WriteLine("--");
        }

        #endregion

        #region UI handlers

        void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void SortProperty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (productsView != null)
            {
                // The selected value's string form names the property passed to productsView.Sort.
                productsView.Sort((sender as ComboBox).SelectedValue.ToString());
            }
        }

        private void SortDirection_Checked(object sender, RoutedEventArgs e)
        {
            if (productsView != null)
            {
                // Each RadioButton's Tag must hold a ListSortDirection name such as "Ascending";
                // any other value makes Enum.Parse throw.
                ListSortDirection direction = (ListSortDirection)Enum.Parse(typeof(ListSortDirection), (sender as RadioButton).Tag.ToString());
                productsView.Sort(direction);
            }
        }

        #endregion
    }
}
