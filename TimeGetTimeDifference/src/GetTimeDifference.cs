namespace Rebex.Samples
{
	using System;
	using Rebex.Net;

	internal class GetTimeDifference
	{
		private static void Main(string[] args)
		{
			// Exactly one argument, the server name, is required; otherwise only usage is shown.
			if (args.Length != 1)
			{
				Console.WriteLine("Usage: TimeGetTimeDifference server.name");
				Console.WriteLine("Example: TimeGetTimeDifference ntp.example");
				return;
			}

			// Calculate the time difference using NTP
			Ntp ntp = new Ntp(args[0]);
			NtpTimeInfo timeInfo = ntp.GetTime();
			TimeSpan span = timeInfo.TimeOffset.ToTimeSpan();

			// Write out a result in the form "server's time is X seconds before/behind local time."
			if (span.Ticks >= 0)
			{
				Console.WriteLine("Server's time is {0} seconds before local time.", span.TotalSeconds);
			}
			else
			{
				// Negating the ticks makes the magnitude positive, so the "behind" message prints
				// a positive number of seconds.
				TimeSpan result = new TimeSpan(-span.Ticks);
				Console.WriteLine("Server's time is {0} seconds behind local time.", result.TotalSeconds);
			}
		}
	}
}
