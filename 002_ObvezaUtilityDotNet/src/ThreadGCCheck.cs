/*
 * Forces a full garbage collection at most once per interval, provided the owner calls Check
 * regularly.
 */
using System;
 

namespace Obveza.Utility.DotNet
{   
    // prevent memory low crash due to overloaded Gen2 for 32bit applications
    public class ThreadGCCheck
    {
        int checkInterval;
        string name;
        DateTime nextCheck;

        public static void Collect(string name)
        {
            GC.Collect();
        }

        public ThreadGCCheck(string name, int checkInterval = 10)
        {
            this.name = name;
            this.checkInterval = checkInterval;
            // The first collection can happen only after checkInterval seconds, 10 by default.
            this.nextCheck = DateTime.Now + TimeSpan.FromSeconds(checkInterval);
        }

        /// <summary>
        /// Collects only once nextCheck has passed and then schedules the next one. Any exception
        /// is swallowed, so Check never throws.
        /// </summary>
        public void Check()
        {
            try
            {
                if (DateTime.Now > nextCheck)
                {
                    ThreadGCCheck.Collect(name);
                    nextCheck = DateTime.Now + TimeSpan.FromSeconds(checkInterval);
                }
            }
            catch {}
        }
    }
}
