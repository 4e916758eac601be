/*
 * Popup that shows a database Product's web page in an embedded browser. InitializePopup hides the
 * browser, shows a loading title and navigates to the product URL with the configured template
 * code appended; the LoadCompleted handler then reveals the browser and clears the title.
 * ClosePopup asks the underlying IWebBrowser2 to stop loading, then hides the popup, raises the
 * close event and drops the data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using EvveLia.ViewModel;
using SqlLiteDB;
using EvveLia.Properties;

namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for BrowserView.xaml
    /// </summary>
    public partial class BrowserView : PopupContent
    {
        /// <summary>
        /// Service id passed to QueryService to reach the browser's IWebBrowser2 automation object
        /// from its document.
        /// </summary>
        static readonly Guid SID_SWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
        public BrowserView()
        {
            InitializeComponent();
            browser.LoadCompleted += (s, e) =>
                {
                    browser.Visibility = Visibility.Visible;
                    titleBlock.Text = string.Empty;

                };
        }

        /// <summary>
        /// Returns null when there is no document yet or any COM step throws, so callers must check
        /// the result.
        /// </summary>
        private SHDocVw.IWebBrowser2 GetIWebBrowser()
        {
            SHDocVw.IWebBrowser2 axIWebBrowser2 = null;
            try
            {
                if (browser != null && browser.Document != null)
                {
                    IServiceProvider serviceProvider = (IServiceProvider)browser.Document;
                    Guid serviceGuid = SID_SWebBrowserApp;
                    Guid iid = typeof(SHDocVw.IWebBrowser2).GUID;
                    axIWebBrowser2 = (SHDocVw.IWebBrowser2)serviceProvider.QueryService(ref serviceGuid, ref iid);
                }
            }
            catch { }

            return axIWebBrowser2;
        }

        /// <summary>
        /// argument - Product from SqlLite database
        /// </summary>
        public override void InitializePopup(object argument)
        {
            _initTime = DateTime.Now;
            browser.Visibility = Visibility.Hidden;
            this.Visibility = Visibility.Visible;
            try
            {
                Product product = argument as Product;
                if (product != null)
                {
                    // The template code is appended with an ampersand, so with Url "page?id=5" and
                    // TemplateCode 3 the request becomes "page?id=5&templateId=3".
                    browser.Navigate(product.Url + "&templateId=" + Properties.Settings.Default.TemplateCode.ToString());
                    titleBlock.Text = "Loading...";
                    this.DataContext = product;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public override void ClosePopup()
        {
            try
            {
                // Failures to stop are swallowed; the finally block hides the popup and raises the
                // close event in every case.
                try
                {
                    var webBrowser = GetIWebBrowser();
                    if (webBrowser != null) webBrowser.Stop();
                }
                catch
                {
                }
            }
            finally
            {
                this.Visibility = Visibility.Collapsed;
                ThrowCloseEvent();
                this.DataContext = null;
            }
        }
    }
}
