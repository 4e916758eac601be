/*
 * Downloads a list of update files into a new temporary folder on a pool thread and shows the
 * total size and progress in the window. It then hands the folder to an external updater and shuts
 * the application down. The caller must fill DownloadList and AllParts before the download button
 * is pressed. A HEAD pass first sums the file sizes, then a second pass streams each file in 64 KB
 * chunks, with every UI change sent to the dispatcher. Closing the window sets a flag the worker
 * checks between chunks and files, and any failure or abort deletes the temporary folder and
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace EvveLia
{
    /// <summary>
    /// Логика взаимодействия для UpdateAvailiable.xaml
    /// </summary>
    public partial class UpdateAvailiable : Window
    {
        public event EventHandler<PathEventArgs> Downloaded;

        /// <summary>
        /// The full file list, which is serialized into the cache file in the temporary folder
        /// after the download. It is saved as it is and is not downloaded.
        /// </summary>
        public List<FileInformation> AllParts
        {
            get { return allParts; }
            set { allParts=value; }
        }

        /// <summary>
        /// The files actually fetched. Each Url is requested twice, once by HEAD for its size and
        /// once by GET for its body, and saved under its Name.
        /// </summary>
        public List<FileInformation> DownloadList
        {
            get { return downloadList; }
            set { downloadList=value; }
        }

        /// <summary>
        /// Set on the UI thread when the window closes and read by the worker thread, which checks
        /// it before each file and after each chunk.
        /// </summary>
        private bool _isAborted=false;
        private List<FileInformation> allParts;
        private List<FileInformation> downloadList;

        public UpdateAvailiable()
        {
            InitializeComponent();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Closing by any route does not stop the worker at once. The worker stops at its next
            // check and throws, and the catch block then deletes the partial download.
            _isAborted=true;
        }

        /// <summary>
        /// Returns true only if some Allow rule granting Write names one of the current user's
        /// groups. Both explicit and inherited rules are read, Deny rules are not weighed, and any
        /// exception gives false.
        /// </summary>
        private bool CanWriteToDirectory(string path)
        {
            try
            {
                var acc=Directory.GetAccessControl(path);
                var acl=acc.GetAccessRules(true, true, typeof(NTAccount));
                var currentUser=WindowsIdentity.GetCurrent();
                // Group SIDs are translated to account names so that they compare with rule
                // identities read as NTAccount.
                var groups=currentUser.Groups.Select(s => s.Translate(typeof(NTAccount)));
                foreach(FileSystemAccessRule rule in acl)
                {
                    if((rule.FileSystemRights&FileSystemRights.Write)>0 &&
                        rule.AccessControlType==AccessControlType.Allow &&
                        groups.Contains(rule.IdentityReference))
                        return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Resolves name inside folder and rejects any result that leaves it. For example, folder
        /// C:\T\D1 and name ..\x.exe give C:\T\x.exe, which lacks the prefix C:\T\D1\ and so
        /// throws.
        /// </summary>
        private static string GetFilePathInFolder(string folder, string name)
        {
            // The trailing separator stops a sibling folder such as C:\T\D12 from passing the
            // prefix test for C:\T\D1.
            string baseFull=Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)+Path.DirectorySeparatorChar;
            string full=Path.GetFullPath(Path.Combine(folder, name));
            if(!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                throw new WebException("Invalid file name in update list");
            return full;
        }

        private void CleanupDirectory(string path)
        {
            if(Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        private void DownloadClick(object sender, RoutedEventArgs e)
        {
            // All network and disk work runs on a pool thread, and Dispatcher.Invoke blocks that
            // thread until each UI update has run.
            ThreadPool.QueueUserWorkItem(o =>
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(
                    () =>
                    {
                        progressBar.Visibility=System.Windows.Visibility.Visible;
                        progressBar.IsIndeterminate=true;
                        downloadButton.IsEnabled=false;
                    }));
                var client=new WebClient();
                // The random suffix gives each attempt its own folder under the temp path.
                string folder=Path.Combine(Path.GetTempPath(), "Drametra"+new Random().Next().ToString());
                if(!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                try
                {
                    long length=0, currProgress=0;
                    foreach(FileInformation f in DownloadList)
                    {
                        HttpWebRequest webRequest=(HttpWebRequest)WebRequest.Create(f.Url);
                        webRequest.Method="HEAD";
                        HttpWebResponse webResponse=(HttpWebResponse)webRequest.GetResponse();
                        int contentLength;
                        // A file whose Content-Length header is missing or not an int is left out
                        // of the total.
                        if(int.TryParse(webResponse.Headers.Get("Content-Length"), out contentLength))
                        {
                            length+=webResponse.ContentLength;
                        }
                        webResponse.Close();
                    }
                    // The total is kept in whole kilobytes, and the percentage below uses the same
                    // unit.
                    length/=1024;
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(
                        () =>
                        {
                            fullSize.Text=length.ToString()+"Kb";
                            progressText.Visibility=System.Windows.Visibility.Visible;
                            progressBar.IsIndeterminate=false;
                            downloadButton.IsEnabled=false;
                        }));
                    // Runs on the UI thread with the chunk size as its argument. For example,
                    // length 2048 KB and currProgress 1048576 bytes give 1024 KB, so the bar shows
                    // 100*1024/2048 = 50.
                    ParameterizedThreadStart progressStart=new ParameterizedThreadStart(bytesRead =>
                    {
                        currProgress+=(int)bytesRead;
                        currentText.Text=(currProgress/1024).ToString()+"Kb";
                        // Skipped when no sizes were known, which avoids dividing by zero.
                        if(length>0)
                            progressBar.Value=(int)(100 * (currProgress/1024)/length);
                    });
                    foreach(FileInformation f in DownloadList)
                    {
                        if(_isAborted)
                            throw new WebException("Aborted download");
                        Stream stream=client.OpenRead(f.Url);
                        try
                        {
                            FileStream file=File.Open(GetFilePathInFolder(folder, f.Name),
                                                      FileMode.Create,
                                                      FileAccess.Write);
                            try
                            {
                                byte[] buffer=new byte[65536];
                                do
                                {
                                    // A read of zero bytes means the response stream has ended.
                                    int size=stream.Read(buffer, 0, buffer.Length);
                                    if(size==0)
                                    {
                                        break;
                                    }
                                    file.Write(buffer, 0, size);
                                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, progressStart, size);
                                } while(!_isAborted);
                                // Leaving the loop because of the abort flag, and not because the
                                // stream ended, must not count as a finished file.
                                if(_isAborted)
                                    throw new WebException("Aborted download");
                            }
                            finally
                            {
                                if(file!=null) file.Dispose();
                            }
                        }
                        finally
                        {
                            if(stream!=null) stream.Dispose();
                        }
                    }

                    if(!_isAborted)
                    {
                        // AllParts is written beside the downloaded files under the cache file
                        // name taken from application settings.
                        XmlSerializer ser=new XmlSerializer(typeof(List<FileInformation>));
                        FileStream fs=new FileStream(Path.Combine(folder, Properties.Settings.Default.UpdateListCache),
                                                     FileMode.Create,
                                                     FileAccess.Write);
                        try
                        {
                            ser.Serialize(fs, AllParts);
                        }
                        finally
                        {
                            if(fs!=null) fs.Dispose();
                        }

                        string path=Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                        var info=new ProcessStartInfo();
                        StringBuilder args=new StringBuilder();
                        // The arguments are the quoted temp folder, the quoted application folder
                        // and the process id, for example "C:\Temp\Drametra42" "C:\App" 1234.
                        args.Append('"');
                        args.Append(folder);
                        args.Append("\" \"");
                        args.Append(path);
                        args.Append("\" ");
                        args.Append(Process.GetCurrentProcess().Id);
                        info.Arguments=args.ToString();
                        info.FileName=Path.Combine(path, "DrametraUpdater.exe");
                        // On Windows major version 6 or later, the updater is started with the
                        // runas verb, which asks for elevation, when no write rule is found for
                        // the application folder.
                        if(Environment.OSVersion.Version.Major>=6)
                        {
                            if(!CanWriteToDirectory(path))
                                info.Verb="runas";
                        }
                        try
                        {
                            // On success the temp folder is left in place for the updater and this
                            // application shuts down.
                            Process.Start(info);
                            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(
                                () => Application.Current.Shutdown()));
                        }
                        catch(Exception ex)
                        {
                            // If the updater cannot start, for example when the elevation prompt
                            // is declined, the download is deleted and the error message is shown.
                            CleanupDirectory(folder);
                            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(
                                () => { MessageBox.Show(ex.Message); Close(); }));
                        }
                    }
                }
                catch(Exception)
                {
                    // Any failure, including an abort, deletes the partial folder and closes the
                    // window without showing a message.
                    CleanupDirectory(folder);
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(
                        () => Close()));
                }
                finally
                {
                    client.Dispose();
                }
            });
        }
    }
}
