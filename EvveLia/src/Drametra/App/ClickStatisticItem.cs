using System.Runtime.Serialization;

namespace Drametra.App
{
    /// <summary>
    /// How often one item was clicked, as sent to the statistics server.
    /// </summary>
    [DataContract]
    public class ClickStatisticItem
    {
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The name of the SqlLiteDB.Statistics.ClickTypes value.
        /// </summary>
        [DataMember]
        public string ClickType { get; set; }

        [DataMember]
        public long Count { get; set; }
    }
}
