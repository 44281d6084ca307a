/*
 * Formats a byte array, or a slice of one, as uppercase two-digit hex values separated by spaces
 * inside square brackets; an instance stores its array and slice for its ToString to render.
 */
using System;
using System.Text;

namespace Obveza.Utility.DotNet
{
    [Serializable]
    public class BytearrayToString
    {
        private byte[] array;
        private int offset;
        private int length;

        public BytearrayToString()
            : this(new byte[] { }, 0, 0)
        {
        }

        public BytearrayToString(byte[] data)
            : this(data, 0, data.Length)
        {
        }

        public BytearrayToString(byte[] data, int offset, int length)
        {
            // Keeps a reference to data rather than a copy, so later changes to the array show in
            // ToString.
            this.array = data;
            this.offset = offset;
            this.length = length;
        }

        public override string ToString()
        {
            return ToString(this.array, this.offset, this.length);
        }

        public static string ToString(byte[] data)
        {
            if (data == null)
            {
                return "[]";
            }

            return ToString(data, 0, data.Length);
        }

        public static string ToString(byte[] data, int offset, int length)
        {
            if (data == null)
            {
                return "[]";
            }
            else if (data.Length == 0)
            {
                return "[]";
            }

            StringBuilder sb = new StringBuilder($"[");
            // Offset plus length must stay within data or indexing throws; e.g. {0x0A, 0xFF} gives
            // "[0A FF]".
            for (int i = 0; i < length; i++)
            {
                string item = $"{data[i + offset]:X2} ";
                sb.Append(item);
            }
            // Drops the trailing space; with length zero only "[" is present, so the result is
            // "[]".
            if (sb.Length > 1)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append($"]");
            return sb.ToString();
        }
    }
}
