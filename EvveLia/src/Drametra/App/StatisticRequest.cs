using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Drametra.App
{
    /// <summary>
    /// The usage report of one machine: its description, the time the window spent in each
    /// state, and the click and time statistics.
    /// </summary>
    [DataContract]
    public class StatisticRequest
    {
        [DataMember]
        public DateTime LocalDate { get; set; }

        [DataMember]
        public int Hash { get; set; }

        [DataMember]
        public string IP { get; set; }

        [DataMember]
        public string Memory { get; set; }

        [DataMember]
        public string Processor { get; set; }

        [DataMember]
        public string OS { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public int ScreenWidth { get; set; }

        [DataMember]
        public int ScreenHeight { get; set; }

        [DataMember]
        public string InMinimized { get; set; }

        [DataMember]
        public string InNormal { get; set; }

        [DataMember]
        public string InTray { get; set; }

        [DataMember]
        public List<ClickStatisticItem> Clicks { get; set; }

        [DataMember]
        public List<TimeStatisticItem> Times { get; set; }

        /// <summary>
        /// Posts the request to url as JSON. Throws a WebException when the post fails or the
        /// server answers with an error, so the caller keeps its statistics for the next try.
        /// </summary>
        public void Send(string url)
        {
            byte[] body;
            using (var ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(StatisticRequest)).WriteObject(ms, this);
                body = ms.ToArray();
            }

            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                client.UploadData(url, "POST", body);
            }
        }
    }
}
