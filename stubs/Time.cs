// Stand-in for the time library that the samples use, with only the members that they call.
namespace Rebex.Net
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Net.Sockets;
	using System.Runtime.InteropServices;

	public struct TimeOffset
	{
		internal TimeSpan Span;

		public TimeSpan ToTimeSpan()
		{
			return Span;
		}
	}

	public class NtpTimeInfo
	{
		public TimeOffset TimeOffset;
	}

	public class Ntp
	{
		private string _serverName;

		public Ntp(string serverName)
		{
			_serverName = serverName;
		}

		public NtpTimeInfo GetTime()
		{
			using (UdpClient client = new UdpClient(_serverName, 123))
			{
				client.Client.ReceiveTimeout = 5000;
				byte[] data = new byte[48];
				data[0] = 0x1B;
				DateTime t1 = DateTime.UtcNow;
				client.Send(data, 48);
				client.Client.Receive(data);
				DateTime t4 = DateTime.UtcNow;
				NtpTimeInfo info = new NtpTimeInfo();
				info.TimeOffset.Span = TimeSpan.FromTicks((Read(data, 32) - t1 + (Read(data, 40) - t4)).Ticks / 2);
				return info;
			}
		}

		private static DateTime Read(byte[] data, int index)
		{
			ulong value = 0;
			for (int i = index; i < index + 8; i++)
			{
				value = value << 8 | data[i];
			}
			return new DateTime(1900, 1, 1).AddSeconds(value / 4294967296.0);
		}
	}

	public static class Daytime
	{
		[DllImport("libc", SetLastError = true)]
		private static extern int clock_settime(int clock, long[] time);

		public static void SynchronizeSystemClock(string serverName)
		{
			using (TcpClient client = new TcpClient(serverName, 13))
			{
				string line = new StreamReader(client.GetStream()).ReadLine();
				DateTime time = DateTime.Parse(line.Replace("UTC", "GMT"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
				if (clock_settime(0, new long[] { (long)(time - DateTime.UnixEpoch).TotalSeconds, 0 }) != 0)
				{
					throw new Win32Exception();
				}
			}
		}
	}
}
