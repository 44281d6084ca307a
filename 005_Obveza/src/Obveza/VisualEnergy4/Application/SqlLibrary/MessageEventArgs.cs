/*
 * Event data for manager messages: a text, an optional source name and an operation id. The
 * shorter constructors default Source to an empty string and OperationID to Guid.Empty, and
 * ObisCodeManager raises this type through its OnMessage event.
 */
using System;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message)
        {
            Message = message;
            Source = string.Empty;
            OperationID = Guid.Empty;
        }

        public MessageEventArgs(string message, string source)
        {
            Message = message;
            Source = source;
            OperationID = Guid.Empty;
        }

        public MessageEventArgs(string message, string source, Guid operationID)
        {
            Message = message;
            Source = source;
            OperationID = operationID;
        }

        public string Message { get; set; }

        public string Source { get; set; }

        public Guid OperationID { get; set; }
    }
}
