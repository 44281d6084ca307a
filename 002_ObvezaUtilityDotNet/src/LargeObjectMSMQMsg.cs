using Obveza.Utility.DotNet.XML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Messaging;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

namespace Obveza.Utility.DotNet
{
    [Serializable]
    [DataContract]
    /// <summary>
    /// Base class for messages that need to send data parts >4MB through MS Msmq. Serializes messages larger than 4MB into multiple parts (max 2MB per part), which gets serialized to xml and
    /// then to binary and send in parts. It'll get reset into its larger  form at the receiving end.
    /// </summary>
    public abstract class LargeObjectMSMQMsg
    {
        #region RecieveCache
        /// <summary>
        /// Maps a content ID to the parts collected so far for it; only the static methods of this
        /// class touch it, and the code here takes no lock around it.
        /// </summary>
        private static Dictionary<Guid, StaticCache> static_cache = new Dictionary<Guid, StaticCache>();

        class StaticCache
        {
            /// <summary>
            /// Creation time of the cache entry, used by CleanStaticCache to drop entries older
            /// than the given maximum age.
            /// </summary>
            public DateTime Date = DateTime.Now;
        }
        /// <summary>
        /// Collects the received parts that share one ID until their count reaches NumDataParts.
        /// </summary>
        class ReceiveCache<T> : StaticCache where T : LargeObjectMSMQMsg
        {
            public Guid ID;
            public List<T> Messages = new List<T>();

            public ReceiveCache(Guid cacheID)
            {
                this.ID = cacheID;
            }


            /// <summary>
            /// Read from the first stored part; every part is stamped with the same count when it
            /// is created.
            /// </summary>
            public int NumDataParts
            {
                get
                {
                    if (Messages.Count > 0)
                        return Messages[0].NumDataParts;
                    return 0;
                }
            }

            /// <summary>
            /// Joins the stored parts by ascending DataPartIndex into the first part and returns
            /// it; returns null when no part is stored.
            /// </summary>
            public T CreateResult()
            {
                if (Messages.Count == 0)
                    return null;

                List<byte> data = new List<byte>();
                int index = 1;
                StringBuilder logerr = new StringBuilder();
                logerr.AppendFormat("NumDataParts={0}, Listcount={1} //", NumDataParts, this.Messages.Count);

                bool missing = false;
                // Sorting makes arrival order irrelevant, so parts that came in as 3,1,2 are still
                // joined as 1,2,3.
                foreach (T item in Messages.OrderBy(item => item.DataPartIndex))
                {
                    logerr.AppendFormat("Index={0} / Length={1} //", item.DataPartIndex, item.Data.Length);
                    // index counts from 1, as the senders in this class number parts, so a part
                    // missing or repeated shows as a gap and the set is thrown with the text built here.
                    if (index != item.DataPartIndex)
                    {
                        logerr.AppendFormat("Part message #{0} missing //", index);
                        missing = true;
                    }
                    index++;
                    data.AddRange(item.Data);
                }
                if (missing)
                    throw new Exception(logerr.ToString());
                // The first stored part by arrival is reused as the result, so its ID and other
                // fields carry over and only Data is replaced.
                var first = Messages.FirstOrDefault();
                first.Data = data.ToArray();
                return first as T;
            }
        }

        public class ReceivedCacheData
        {
            public Guid ID;
            public int BytesReceived;
            public int PercentDone;
        }
        #endregion
        public LargeObjectMSMQMsg()
        {
            ID = Guid.NewGuid();
        }



        /// <summary>
        /// ID for a specific content, that was cut in parts
        /// </summary>
        [DataMember]
        [XmlAttribute("id")]
        public Guid ID { get; set; }

        /// <summary>
        /// Data content, that is cut in parts
        /// </summary>
        [DataMember]
        [XmlElement("data", DataType = "base64Binary")]
        public byte[] Data { get; set; }
        /// <summary>
        /// If Data is combined part of multiple messages, this is the data part index value
        /// </summary>
        [DataMember]
        [XmlAttribute("dpi")]
        public int DataPartIndex { get; set; }


        /// <summary>
        /// If Data is combined part of multiple messages, this is the max number of data parts
        /// </summary>
        [DataMember]
        [XmlAttribute("mdpi")]
        public int NumDataParts { get; set; }

        /// <summary>
        /// store a string in the byte[] field
        /// </summary>
        public void SetStringData(string data)
        {
            this.Data = Encoding.Unicode.GetBytes(data.ToCharArray());
        }

        /// <summary>
        /// Recreates the string data from the byte[].
        /// </summary>
        public string GetStringData()
        {
            return Encoding.Unicode.GetString(this.Data);
        }


        /// <summary>
        /// Cleans cached data
        /// </summary>
        private static void CleanStaticCache(TimeSpan maxage)
        {
            DateTime maxdate = DateTime.Now - maxage;
            foreach (var item in static_cache.Where(item => item.Value.Date < maxdate).ToArray())
                static_cache.Remove(item.Key);
        }


        /// <summary>
        /// Cuts the given source object into parts
        /// </summary>
        /// <param name="source">message, which should get split into multiple parts</param>
        /// <param name="maxsize_per_msg">maximum size per message (Default is 2MB)</param>
        public static T[] CreateParts<T>(T source, int maxsize_per_msg = 0, BackgroundWorker bgw = null) where T : LargeObjectMSMQMsg
        {
            // Zero selects the default of 2 MB per part; other values are used as given.
            if (maxsize_per_msg == 0) maxsize_per_msg = 2 * 1024 * 1024;
            var items = new List<T>();
            int gi = 0;
            byte[] alldata = source.Data;
            // Data is emptied while the copies are made so the full payload is not put through the
            // XML copy each time; it is restored afterwards.
            source.Data = new byte[0];
            while (gi < alldata.Length)
            {
                var msg = CreatePartCopy(source);
                // The last part takes only the remaining bytes: 5 MB with 2 MB parts gives 2 MB, 2
                // MB and 1 MB.
                int rest = Math.Min(maxsize_per_msg, alldata.Length - gi);
                msg.Data = alldata.Skip(gi).Take(rest).ToArray();
                gi += msg.Data.Length;
                // Part indices start at 1, matching SendParts.
                msg.DataPartIndex = items.Count + 1;
                items.Add(msg);
                bgw?.ReportProgress((int)Extentions.CalcPercent(gi, alldata.Length), source.ID);
            }
            source.Data = alldata;
            // The total is only known once the loop ends, so every part gets NumDataParts in a
            // second pass. Empty Data yields an empty array.
            foreach (var item in items)
            {
                item.NumDataParts = items.Count;
            }
            bgw?.ReportProgress(100, source.ID);
            return items.ToArray();
        }

        /// <summary>
        /// Sends a message in parts. Needed for files > 4 MB.
        /// </summary>
        public static int SendParts<T>(T source, string destmsmq, MessageQueue adminmsmq, int maxsize_per_msg = -1, BackgroundWorker bgw = null) where T : LargeObjectMSMQMsg
        {
            // Zero or a negative value selects the 2 MB default.
            if (maxsize_per_msg <= 0) maxsize_per_msg = 2 * 1024 * 1024;



            // Part count rounded up: 5 MB with 2 MB parts gives 3.
            int value = (int)Math.Ceiling((double)source.Data.Length / (double)maxsize_per_msg);
            using (System.IO.MemoryStream splitfile = new System.IO.MemoryStream(source.Data))
            {
                splitfile.Seek(0, System.IO.SeekOrigin.Begin);
                int filepos = 0;
                int MsgSize = source.Data.Length;
                for (int i = 1; i <= value; i++)
                {
                    var msg = CreatePartCopy(source);
                    // MsgSize holds the bytes still to send, so the last part is sized to the
                    // remainder.
                    int rest = MsgSize > maxsize_per_msg ? maxsize_per_msg : MsgSize;
                    msg.Data = new byte[rest];
                    splitfile.Read(msg.Data, filepos, rest);
                    msg.DataPartIndex = i;
                    msg.NumDataParts = value;

                    using (Message m = new Message(msg))
                    {
                        m.AdministrationQueue = adminmsmq;
                        m.ResponseQueue = adminmsmq;
                        // Acknowledgements for arrival, receipt, failed receipt and failure to
                        // reach the queue go to adminmsmq.
                        m.AcknowledgeType = AcknowledgeTypes.PositiveArrival | AcknowledgeTypes.PositiveReceive | AcknowledgeTypes.NegativeReceive | AcknowledgeTypes.NotAcknowledgeReachQueue;
                        // A part not received within 10 seconds expires, which leaves the receiver
                        // with an incomplete set.
                        m.TimeToBeReceived = TimeSpan.FromSeconds(10);
                        m.TimeToReachQueue = TimeSpan.FromSeconds(10);
                        m.Label = string.Format("file.msg,{0}=>{1} (Sent: {2})", Dns.GetHostEntry("").HostName, destmsmq, DateTime.Now);

                        Console.WriteLine("Sending msmq to " + destmsmq);
                        using (MessageQueue mq = new MessageQueue(destmsmq))
                        {
                            mq.Send(m);
                        }
                    }
                    bgw?.ReportProgress((int)Extentions.CalcPercent(i, value), source.ID);
                    MsgSize = MsgSize - maxsize_per_msg;
                }
            }
            bgw?.ReportProgress(100, source.ID);
            return value;
        }

        /// <summary>
        /// Makes a copy through an XML round trip with Data cleared, so the copy gets the same ID
        /// and fields without the payload. Data is put back on the source even if serialization
        /// throws.
        /// </summary>
        private static T CreatePartCopy<T>(T ob) where T : LargeObjectMSMQMsg
        {
            var d = ob.Data;
            try
            {
                ob.Data = null;
                var s = SerializableObject.GetXSXml(ob);
                return SerializableObject.XSReadFromXml<T>(s);
            }
            finally
            {
                ob.Data = d;
            }
        }

        /// <summary>
        /// Adds a part message to the cache, inside of which multi-part messages get assembled into bigger messages again.
        /// </summary>
        public static T AddReceivedPartMsg<T>(T msg, TimeSpan MaxCacheAge) where T : LargeObjectMSMQMsg
        {
            // Expired partial sets are dropped first, on every call, before the new part is filed.
            CleanStaticCache(MaxCacheAge);
            // A message that was not split passes straight through without being cached.
            if (msg.NumDataParts <= 1) return msg;
            ReceiveCache<T> cache = null;
            if (static_cache.ContainsKey(msg.ID))
                cache = (ReceiveCache<T>)static_cache[msg.ID];
            else
            {
                cache = new ReceiveCache<T>(msg.ID);
                static_cache.Add(msg.ID, cache);
            }

            cache.Messages.Add(msg);
            // Completion is decided by count, so a duplicated part counts toward the total like any
            // other; CreateResult then throws for the set.
            if (cache.Messages.Count() == msg.NumDataParts)
            {
                try
                {
                    return cache.CreateResult();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // The entry is removed whether assembly succeeds or throws, so a failed set is
                    // not retried from the cache.
                    static_cache.Remove(msg.ID);
                }
            }
            // Null means more parts are still outstanding.
            return null;
        }

        /// <summary>
        /// Returns info to an arrived message
        /// </summary>
        public static ReceivedCacheData GetReceivedCacheInfo<T>(T msg) where T : LargeObjectMSMQMsg
        {
            ReceivedCacheData ret = new ReceivedCacheData() { ID = msg.ID };

            if (static_cache.ContainsKey(msg.ID))
            {
                ReceiveCache<T> cache = null;
                cache = (ReceiveCache<T>)static_cache[msg.ID];
                // Example: 2 of 3 parts received gives 66.67, rounded to 67.
                ret.PercentDone = Convert.ToInt16(((float)cache.Messages.Count()) / ((float)(msg.NumDataParts)) * 100);
                foreach (var item in cache.Messages)
                {
                    ret.BytesReceived += item.Data.Length;
                }
            }
            return ret;
        }

        /// <summary>
        /// Saves the data part as binary file, converting it from base64.
        /// </summary>
        public void SaveBinaryFile(string filename)
        {
            // Data is read as UTF-16 text that has to hold base64; raw bytes in Data make
            // FromBase64String throw.
            byte[] b = Convert.FromBase64String(this.GetStringData());
            System.IO.File.WriteAllBytes(filename, b);
        }
    }
}
