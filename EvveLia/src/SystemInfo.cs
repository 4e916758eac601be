/*
 * Builds short text descriptions of the machine's operating system, processor and memory from WMI,
 * and holds a string downloaded over HTTP in IP. The first three are computed on first read and
 * cached in their fields, where null means not yet computed. The static constructor runs before
 * the first use of any member, so the first property read or call waits for the download. A failed
 * download is swallowed and leaves IP null. GetHash condenses the processor and memory texts into
 * one integer.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;

namespace EvveLia
{
    public static class SystemInfo
    {
        private static string _os;
        private static string _prosessor;
        private static string _memory;
        private static string _ip;

        public static string OS
        {
            get
            {
                // GetOSInformation returns an empty string rather than null on failure, so a
                // failed query is cached and not repeated.
                if (_os == null)
                    _os = GetOSInformation();

                return _os;
            }
        }

        public static string Prosessor
        {
            get
            {
                if (_prosessor == null)
                    _prosessor = GetProsessorInformation();

                return _prosessor;
            }
        }

        public static string Memory
        {
            get
            {
                // GetMemoryInformation can return null, so when no value is readable the WMI query
                // runs again on every read.
                if (_memory == null)
                    _memory = GetMemoryInformation();

                return _memory;
            }
        }

        public static string IP
        {
            get
            {
                return _ip;
            }
        }

        static SystemInfo()
        {
            System.Net.WebClient client = new System.Net.WebClient();

            try
            {
                _ip = client.DownloadString(@"http://myip.ozymo.com/");
            }
            catch { }
            finally
            {
                client.Dispose();
            }
        }

        public static string GetOSInformation()
        {

            ManagementObjectSearcher searcher;
            bool captionFound = false, architectureFound = false;
            StringBuilder builder = new StringBuilder();

            try
            {
                searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                foreach (ManagementObject wmiObject in searcher.Get())
                {
                    // The check runs before an object's properties are read, so the loop stops
                    // only at the next object after both were found.
                    if (captionFound && architectureFound)
                        break;

                    PropertyDataCollection properties = wmiObject.Properties;
                    foreach (var property in properties)
                    {
                        if (property.Name == "Caption")
                        {
                            // Caption and architecture are joined with no separator, in the order
                            // WMI lists the properties. An exception, such as a null Value, ends
                            // the search but keeps whatever was already appended.
                            builder.Append(property.Value.ToString());
                            captionFound = true;
                        }
                        else if (property.Name == "OSArchitecture")
                        {
                            builder.Append(property.Value.ToString());
                            architectureFound = true;
                        }
                        else
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            return builder.ToString();
        }

        public static string GetProsessorInformation()
        {

            ManagementObjectSearcher searcher;
            string speed = null;
            string type = null;
            StringBuilder builder = new StringBuilder();

            try
            {
                searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
                double dval;
                foreach (ManagementObject wmiObject in searcher.Get())
                {
                    if (speed != null && type != null)
                        break;

                    PropertyDataCollection properties = wmiObject.Properties;
                    foreach (var property in properties)
                    {
                        if (property.Name == "Name")
                        {
                            type = property.Value.ToString();
                        }
                        else if (property.Name == "MaxClockSpeed")
                        {
                            if (double.TryParse(property.Value.ToString(), out dval))
                            {
                                // MaxClockSpeed is divided by 1000, so 2400 becomes "2.4GHz". The
                                // decimal separator follows the current culture.
                                speed = (dval / 1000).ToString() + "GHz";
                            }
                        }
                        else
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // A missing value leaves its place empty, so finding neither gives a single space.
            builder.Append(type);
            builder.Append(' ');
            builder.Append(speed);
            return builder.ToString();
        }

        public static string GetMemoryInformation()
        {
            ManagementObjectSearcher searcher;
            string size = null;

            try
            {
                searcher = new ManagementObjectSearcher("SELECT * FROM Win32_MemoryDevice");
                double dval;
                foreach (ManagementObject wmiObject in searcher.Get())
                {
                    // Only the first memory device with a parsable EndingAddress is reported.
                    if (size != null)
                        break;

                    PropertyDataCollection properties = wmiObject.Properties;
                    foreach (var property in properties)
                    {
                        if (property.Name == "EndingAddress")
                        {
                            if (double.TryParse(property.Value.ToString(), out dval))
                            {
                                // One is added before dividing by 1048576, so an EndingAddress of
                                // 8388607 becomes 8388608, which gives "8Gb RAM".
                                dval++;
                                size = (dval / 1048576).ToString() + "Gb RAM";
                            }
                        }
                    }
                }
            }
            catch { }

            return size;
        }

        public static int GetHash()
        {
            var builder=new StringBuilder();
            builder.Append(Prosessor);
            builder.Append(Memory);

            // The hash covers the two texts joined end to end, so it changes whenever either does;
            // a null Memory adds nothing.
            return builder.ToString().GetHashCode();
        }
    }
}
