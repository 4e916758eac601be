using System.Runtime.Serialization;

namespace Drametra.App
{
    /// <summary>
    /// How long one item was looked at, as sent to the statistics server.
    /// </summary>
    [DataContract]
    public class TimeStatisticItem
    {
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The name of the SqlLiteDB.Statistics.TimeTypes value.
        /// </summary>
        [DataMember]
        public string TimeType { get; set; }

        /// <summary>
        /// The TimeSpan's text, e.g. "00:02:30".
        /// </summary>
        [DataMember]
        public string Time { get; set; }
    }
}
