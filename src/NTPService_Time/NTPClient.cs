using System;
using System.Net;
using System.Net.Sockets;

namespace NTPService_Time
{
    public static class NtpClient
    {
        /// <summary>
        ///     method for get time from time.windows.com server
        /// </summary>
        public static DateTime GetNetworkTime()
        {
            return GetNetworkTime("time.windows.com");
        }

        /// <summary>
        ///     method for get time from custom ntp server <ntpServer>
        /// </summary>
        public static DateTime GetNetworkTime(string ntpServer)
        {
            IPAddress[] addresses = null;
            try
            {
                addresses = Dns.GetHostEntry(ntpServer).AddressList;
            }
            catch (SocketException)
            {
                // A DNS failure returns DateTime.MinValue instead of throwing, so callers must
                // treat MinValue as "no time".
                return DateTime.MinValue;
            }

            if (addresses == null || addresses.Length == 0)
            {
                throw new ArgumentException("Could not resolve ip address from '" + ntpServer + "'.", "ntpServer");
            }

            // NTP listens on UDP port 123; only the first resolved address is tried, with no
            // fallback to the others.
            var ep = new IPEndPoint(addresses[0], 123);
            return GetNetworkTime(ep);
        }

        /// <summary>
        /// method for get time from custom ntp <see cref="IPEndPoint"/>
        /// </summary>
        public static DateTime GetNetworkTime(IPEndPoint ep)
        {
            var ntpData = new byte[48]; //RFC 2030
            ntpData[0] = 0x1B;          //00 - Set the leap indicator, version number and mode values
            //011 - Version Number = 3
            //011 - Mode = 3 (client)
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                socket.Connect(ep);
                socket.ReceiveTimeout = 3000;
                for (int i = 1; i < 48; i++)
                {
                    ntpData[i] = 0;
                }
                // Receive blocks until a reply arrives or the receive timeout elapses.
                socket.Send(ntpData);
                socket.Receive(ntpData);
            }
            catch (SocketException)
            {
                socket.Close();
                // Send or receive failures also yield DateTime.MinValue, matching the DNS failure
                // path.
                return DateTime.MinValue;
            }
            //Offset to get to the "Transmit Timestamp" field (time at which the reply 
            //departed the server for the client, in 64-bit timestamp format."
            const byte serverReplyTime = 40;
            //Get the seconds part
            ulong intPart = 0;
            for (int i = 0; i <= 3; i++)
            {
                // Reads four bytes big-endian, e.g. bytes 00 00 01 00 give 256 seconds.
                intPart = 256*intPart + ntpData[serverReplyTime + i];
            }
            //Get the seconds fraction
            ulong fractPart = 0;
            for (int i = 4; i <= 7; i++)
            {
                fractPart = 256*fractPart + ntpData[serverReplyTime + i];
            }
            //Seconds and fraction to milliseconds
            ulong milliseconds = (intPart*1000 + (fractPart*1000)/0x100000000L);
            socket.Close();
            //**UTC** time
            var timeSpan = TimeSpan.FromTicks((long) milliseconds*TimeSpan.TicksPerMillisecond);
            // NTP seconds count from 1900-01-01, so the span is added to that epoch.
            var networkDateTime = (new DateTime(1900, 1, 1) + timeSpan);
            //Local time:
            var utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(networkDateTime);
            // The result is shifted to local time, so the DateTime returned is local, not UTC.
            networkDateTime = networkDateTime + utcOffset;
            return networkDateTime;
        }
    }
}
