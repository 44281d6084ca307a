/*
 * Keeps a window of recent true/false outcomes, with the newest at index 0, and counts how many
 * are true.
 */
using System.Collections;
using System.Linq;

namespace Obveza.Utility.DotNet
{
    public class StatisticBits
    {
        public int Size { get; private set; }
        BitArray bits = new BitArray(30, false);

        public StatisticBits() { this.Size = bits.Length; }
        public StatisticBits(int size)
        {
            this.Size = size;
        }

        public void Reset()
        {
            bits = new BitArray(Size, false);
        }

        public bool[] Bits()
        {
            return bits.Cast<bool>().ToArray();
        }
        
        /// <summary>
        /// Shifts every bit up by one, drops anything past Size and writes the new value at index
        /// 0. For example, with Size 3, [T,F,T] followed by Set(false) becomes [F,T,F].
        /// </summary>
        public void Set(bool set)
        {
            bits = new BitArray(new bool[1].Concat(bits.Cast<bool>().Take(Size - 1)).ToArray());
            bits.Set(0, set);
        }        

        /// <summary>
        /// Counts every true bit currently stored.
        /// </summary>
        public int SetCount {
            get {
                int count = 0;
                foreach (var b in bits.Cast<bool>()) { if (b) count++; }
                return count;
            }
        }

    }
}
