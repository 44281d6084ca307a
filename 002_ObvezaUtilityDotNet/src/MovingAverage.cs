using System;
using System.Collections.Generic;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Time based moving average
    /// </summary>
    public class TimeMovingAverage : IMovingAverage, IDisposable
    {

        /// <summary>
        /// Editable value. Determines how fine the average calculation is. The more parts the greater the RAM usage.
        /// </summary>
        public TimeSpan PartsInterval { get; set; }
        /// <summary>
        /// Editable value. How long does a value stay within the average calculation.
        /// </summary>
        public TimeSpan WindowInterval { get; set; }



        LinkedList<TimeIntervalWrapper> intervalPieces = new LinkedList<TimeIntervalWrapper>();
        TimeIntervalWrapper totalValues;
        TimeIntervalWrapper current;

        object pastAccess = new object();
        object currentAccess = new object();

        /// <summary>
        /// Never assigned, so any age above zero rolls the current bucket on the next tick, about
        /// once per PartsInterval.
        /// </summary>
        TimeSpan onePartInterval = TimeSpan.Zero;

        #region Timer included for interval calculation
        System.Timers.Timer measurer;

        /// <summary>
        /// Timer check intervals
        /// </summary>
        private void checkIntervals()
        {
            // The window bounds are read on every tick, so changes to WindowInterval apply at
            // once. PartsInterval only sets the timer's period at construction.
            DateTime limit = DateTime.Now - this.WindowInterval;

            lock (pastAccess)
            {
                // Buckets are added in time order, so dropping from the front removes exactly the
                // expired ones.
                while (intervalPieces.Count > 0 && intervalPieces.First.Value.EventTime < limit)
                {
                    totalValues.Remove(intervalPieces.First.Value);
                    intervalPieces.RemoveFirst();

                }
            }


            lock (currentAccess)
            {
                if ((DateTime.Now - this.current.EventTime) > this.onePartInterval)
                {
                    // The bucket is only added to the window totals here, so Average and
                    // MovingCount leave out samples from the last part interval.
                    lock (pastAccess)
                    {
                        totalValues.Add(current);
                        intervalPieces.AddLast(current);
                    }
                    current = new TimeIntervalWrapper();
                }

            }
        }

        void measurer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            checkIntervals();
        }
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public TimeMovingAverage(TimeSpan WindowInterval, TimeSpan PartsInterval)
        {
            this.PartsInterval = PartsInterval;
            this.WindowInterval = WindowInterval;
            this.current = new TimeIntervalWrapper();
            this.totalValues = new TimeIntervalWrapper();

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so ticks run at the same
            // time as AddSample and the readers; that is why the two locks are used.
            measurer = new System.Timers.Timer(PartsInterval.TotalMilliseconds);
            measurer.Elapsed += new System.Timers.ElapsedEventHandler(measurer_Elapsed);
            measurer.Start();

        }
        /// <summary>
        /// Returns the average in the configured timespan
        /// </summary>
        public float Average
        {
            get
            {
                lock (pastAccess)
                {
                    return totalValues.Average;
                }
            }
        }
        /// <summary>
        /// Returns the Total value in the configured timespan
        /// </summary>
        public float MovingTotal
        {
            get
            {
                lock (pastAccess)
                {
                    return totalValues.Total;
                }
            }
        }
        /// <summary>
        /// Returns the count of samples within the configured timespan
        /// </summary>
        public int MovingCount
        {
            get
            {
                lock (pastAccess)
                {
                    return totalValues.Quantity;
                }
            }
        }
        /// <summary>
        /// Totals over the whole lifetime; ClearSamples does not reset them.
        /// </summary>
        float total = 0;
        /// <summary>
        /// Returns the current total of all samples
        /// </summary>
        public float Total
        {
            get
            {
                return total;
            }
        }

        long totalCount = 0;
        /// <summary>
        /// Returns the total count of samples
        /// </summary>
        public long TotalCount
        {
            get { return totalCount; }
        }


        /// <summary>
        /// Adds a sample
        /// </summary>
        public void AddSample(float val)
        {
            lock (currentAccess)
            {
                total += val;
                totalCount++;
                current.AddSample(val);
            }

        }

        /// <summary>
        /// clears out all samples
        /// </summary>
        public void ClearSamples()
        {
            // The window list is emptied with the totals, so no bucket is subtracted from them later.
            // The timer moves buckets into both under currentAccess, so that lock is held too.
            lock (currentAccess)
                lock (pastAccess)
                {
                    totalValues.Clear();
                    intervalPieces.Clear();
                    current.Clear();
                }
        }
        /// <summary>
        /// does nothing for this type, sams are initialized within the specified window / part interval time.
        /// </summary>
        public void InitializeSamples(float val)
        {
        }
        #region IDisposable methods
        /// <summary>
        /// cleans up the measurer timer on dispose
        /// </summary>
        public void Dispose()
        {
            measurer.Dispose();
        }
        #endregion
    }

    /// <summary>
    /// Running sum and count of one bucket; Remove simply undoes Add, so totals stay correct only
    /// if every bucket is removed at most once.
    /// </summary>
    class TimeIntervalWrapper
    {
        public DateTime EventTime { get; private set; }
        public float Total { get; private set; }
        public int Quantity { get; private set; }
        public float Average
        {
            get
            {
                // An empty window averages to 0 rather than dividing by zero.
                if (this.Quantity == 0) return 0;
                else return Total / Quantity;
            }
        }



        public TimeIntervalWrapper()
        {
            this.EventTime = DateTime.Now;
            this.Total = 0;
            this.Quantity = 0;
        }
        public void AddSample(float val)
        {

            this.Total += val;
            this.Quantity++;
        }
        public void Add(TimeIntervalWrapper toAdd)
        {
            this.Total += toAdd.Total;
            this.Quantity += toAdd.Quantity;
        }
        public void Remove(TimeIntervalWrapper toRemove)
        {
            this.Total -= toRemove.Total;
            this.Quantity -= toRemove.Quantity;

        }
        public void Clear()
        {
            this.Total = 0;
            this.Quantity = 0;
        }
    }
}
