using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Messaging;

namespace Obveza.Utility.DotNet
{
    public class MSMQTestMessage
    {
        public class Log
        {
            /// <summary>
            /// Stored in UTC, so entries from hosts in different time zones can be compared.
            /// </summary>
            public DateTime Timestamp = DateTime.UtcNow;
            public string Message = "";
            public string Host = "";
            public Log()
            {
                try
                {
                    // A failed host name lookup leaves Host empty and does not stop the message
                    // from being built.
                    Host = System.Net.Dns.GetHostEntry("").HostName;
                }
                catch { }
            }
            public override string ToString()
            {
                return string.Format("{0}:{1}/{2}", Timestamp, this.Host, this.Message);
            }
        }

        public  Log[] Logs = new Log[] { };
       
        public MSMQTestMessage()
        {
            this.Created();
        }

        /// <summary>
        /// Logs is an array and is rebuilt on every add, so the field stays a plain array for
        /// serialization.
        /// </summary>
        private void AddLog(string Message)
        {
            var li = new List<Log>(this.Logs);
            li.Add(new Log() { Message = Message });
            this.Logs = li.ToArray();
        }
        public void Created()
        {
            this.AddLog("Created");
        }
        public void Received()
        {
            this.AddLog("Received");
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in this.Logs)
            {
                sb.AppendLine(item.ToString());
            }
            return sb.ToString();
        }

        public Message CreateResponseMessage(Message requestMessage)
        {
            // CorrelationId lets the sender match this reply to its request.
            return new Message(this) { CorrelationId = requestMessage.Id, TimeToReachQueue = TimeSpan.FromSeconds(30) };
        }
    }
}
