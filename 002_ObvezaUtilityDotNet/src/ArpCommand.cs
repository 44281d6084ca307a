using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Net;


namespace Obveza.Utility.DotNet
{
    public static class ArpCommand
    {
        //-------------------------------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct MIB_IPNETROW
        {
            [MarshalAs(UnmanagedType.U4)]
            public int dwIndex;
            [MarshalAs(UnmanagedType.U4)]
            public int dwPhysAddrLen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAXLEN_PHYSADDR)]
            public Byte[] bPhysAddr;
            [MarshalAs(UnmanagedType.U4)]
            public int dwAddr;
            [MarshalAs(UnmanagedType.U4)]
            public int dwType;
        }
        /// <summary>
        /// Eight bytes, the fixed size of the physical address array in the IP Helper row.
        /// </summary>
        private const int MAXLEN_PHYSADDR = 8;
        //-------------------------------------

        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        private static extern int CreateIpNetEntry(ref MIB_IPNETROW pArpEntry);
        [DllImport("Ws2_32.dll")]
        private static extern int inet_addr(String ip);
        [DllImport("Iphlpapi.dll")]
        static extern int SendARP(int dest, int host, ref Int64 mac, ref int len);

        public static void Send(IPAddress newIPAddress, MacAddress macAddress)
        {
            MIB_IPNETROW row;
            row = new MIB_IPNETROW();
            row.dwIndex = 0;
            row.dwPhysAddrLen = MAXLEN_PHYSADDR;
            row.bPhysAddr = new byte[MAXLEN_PHYSADDR];
            macAddress.ToArray().CopyTo(row.bPhysAddr, 0);
            // The address bytes are read in machine byte order, which on little-endian hosts
            // leaves them in network order as dwAddr expects. IPv4 is assumed.
            row.dwAddr = (int)BitConverter.ToUInt32(newIPAddress.GetAddressBytes(), 0);
            // Type 1 for the new ARP table entry. The return code of CreateIpNetEntry is
            // discarded.
            row.dwType = 1;

            CreateIpNetEntry(ref row);
        }


        public static MacAddress GetRemoteMacAddress(IPAddress localIP, IPAddress remoteIP)
        {
            return GetRemoteMacAddress(localIP.ToString(), remoteIP.ToString());
        }
        public static MacAddress GetRemoteMacAddress(IPAddress remoteIP)
        {
            return GetRemoteMacAddress(NetworkInformation.GetMyIPAddress(), remoteIP);
        }
        public static MacAddress GetRemoteMacAddress(String localIP, String remoteIP)
        {
            int ldest = inet_addr(remoteIP);

            try
            {
                long macAddr = 0x0;
                // In/out length of the hardware address; 6 bytes for Ethernet.
                int macAddrLen = 6;
                // The error code is ignored; on failure macAddr stays 0, so an unresolved address
                // comes back as MacAddress(0) as in the catch below. localIP is not used.
                SendARP(ldest, 0, ref macAddr, ref macAddrLen);
                return new MacAddress(macAddr);

            }
            catch
            {
                return new MacAddress(0);
            }

        }








    }
}
