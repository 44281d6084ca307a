namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Calculates a moving average over a set of samples.
    /// </summary>
    public interface IMovingAverage
    {
        float Average { get; }

        float MovingTotal { get; }

        int MovingCount { get; }

        float Total { get; }

        /// <summary>
        /// TotalCount is long, unlike MovingCount, so the all-time count can exceed the int range.
        /// </summary>
        long TotalCount { get; }

        void AddSample(float val);

        void ClearSamples();

        void InitializeSamples(float val);
    }
}
