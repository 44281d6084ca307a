namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// The aim is to define a common interface that most .net classes could implement to report progress and support cancelation
    /// </summary>
    public interface IProgressInfo
    {
        string Message { get; }

        /// <summary>
        /// A byte holds 0 to 255 and cannot go negative.
        /// </summary>
        byte Percent { get; }

        bool SupportsCancelation { get; }

        void Cancel();

        bool IsCanceled { get; }
    }
}
