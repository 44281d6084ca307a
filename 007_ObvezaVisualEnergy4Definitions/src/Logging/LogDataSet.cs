using System;
using System.Data;

namespace Obveza.VisualEnergy4.Definitions.Logging
{
    /// <summary>
    /// The entries of a log file, one row of <see cref="Messages"/> per entry.
    /// </summary>
    public class LogDataSet : DataSet
    {
        public LogDataSet()
        {
            DataSetName = "LogDataSet";
            Messages = new MessagesDataTable();
            Tables.Add(Messages);
        }

        public MessagesDataTable Messages { get; }

        public class MessagesDataTable : DataTable
        {
            public MessagesDataTable() : base("Messages")
            {
                Columns.Add("ID", typeof(int));
                Columns.Add("AppDomain", typeof(string));
                Columns.Add("Category", typeof(string));
                Columns.Add("EventId", typeof(int));
                Columns.Add("ExtendedProperties", typeof(string));
                Columns.Add("FormattedMessage", typeof(string));
                Columns.Add("MachineName", typeof(string));
                Columns.Add("Message", typeof(string));
                Columns.Add("Priority", typeof(string));
                Columns.Add("ProcessId", typeof(int));
                Columns.Add("ProcessName", typeof(string));
                Columns.Add("Severity", typeof(string));
                Columns.Add("SeverityImageUrl", typeof(string));
                Columns.Add("TimeStamp", typeof(DateTime));
                Columns.Add("Title", typeof(string));
                Columns.Add("Win32ThreadId", typeof(int));
                PrimaryKey = new[] { Columns["ID"] };
            }

            public MessagesRow NewMessagesRow()
            {
                return (MessagesRow)NewRow();
            }

            public void AddMessagesRow(MessagesRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(MessagesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MessagesRow(builder);
            }
        }

        public class MessagesRow : DataRow
        {
            internal MessagesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ID
            {
                get { return (int)this["ID"]; }
                set { this["ID"] = value; }
            }

            public string AppDomain
            {
                get { return (string)this["AppDomain"]; }
                set { this["AppDomain"] = value; }
            }

            public string Category
            {
                get { return (string)this["Category"]; }
                set { this["Category"] = value; }
            }

            public int EventId
            {
                get { return (int)this["EventId"]; }
                set { this["EventId"] = value; }
            }

            public string ExtendedProperties
            {
                get { return (string)this["ExtendedProperties"]; }
                set { this["ExtendedProperties"] = value; }
            }

            public string FormattedMessage
            {
                get { return (string)this["FormattedMessage"]; }
                set { this["FormattedMessage"] = value; }
            }

            public string MachineName
            {
                get { return (string)this["MachineName"]; }
                set { this["MachineName"] = value; }
            }

            public string Message
            {
                get { return (string)this["Message"]; }
                set { this["Message"] = value; }
            }

            public string Priority
            {
                get { return (string)this["Priority"]; }
                set { this["Priority"] = value; }
            }

            public int ProcessId
            {
                get { return (int)this["ProcessId"]; }
                set { this["ProcessId"] = value; }
            }

            public string ProcessName
            {
                get { return (string)this["ProcessName"]; }
                set { this["ProcessName"] = value; }
            }

            public string Severity
            {
                get { return (string)this["Severity"]; }
                set { this["Severity"] = value; }
            }

            public string SeverityImageUrl
            {
                get { return (string)this["SeverityImageUrl"]; }
                set { this["SeverityImageUrl"] = value; }
            }

            public DateTime TimeStamp
            {
                get { return (DateTime)this["TimeStamp"]; }
                set { this["TimeStamp"] = value; }
            }

            public string Title
            {
                get { return (string)this["Title"]; }
                set { this["Title"] = value; }
            }

            public int Win32ThreadId
            {
                get { return (int)this["Win32ThreadId"]; }
                set { this["Win32ThreadId"] = value; }
            }
        }
    }
}
