using System;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// A hardware address as the IP helper functions fill it: the bytes in the low six bytes of
    /// an Int64, first byte lowest. 0 stands for an unknown address.
    /// </summary>
    public class MacAddress
    {
        private readonly long address;

        public MacAddress(long address)
        {
            this.address = address;
        }

        /// <summary>
        /// The six address bytes in transmission order.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] bytes = new byte[6];
            Array.Copy(BitConverter.GetBytes(address), bytes, 6);
            return bytes;
        }
    }
}
