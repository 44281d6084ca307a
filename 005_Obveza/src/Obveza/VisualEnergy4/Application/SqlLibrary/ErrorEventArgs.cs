/*
 * Event data carrying an exception and an operation Guid. The single-argument constructor sets
 * OperationID to Guid.Empty, and both properties stay settable afterwards.
 */
namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    using System;
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception ex)
        {
            Exception = ex;
            OperationID = Guid.Empty;
        }

        public ErrorEventArgs(Exception ex, Guid operationID)
        {
            Exception = ex;
            OperationID = operationID;
        }

        public Exception Exception { get; set; }

        public Guid OperationID { get; set; }
    }
}
