namespace Rebex.Samples
{
	using System;
	using Rebex;
	using Rebex.Net;

	/// <summary>
	/// Synchronizes the system clock with the Daytime time server.
	/// </summary>
	class SimpleSync
	{
		static void Main(string[] args)
		{
			// Exactly one argument, the server host name, is accepted; zero or several print usage
			// and exit without touching the clock.
			if (args.Length != 1)
			{
				Console.WriteLine("TimeSimpleSyncOverDaytime: TimeSimpleSyncOverDaytime server.name");
				Console.WriteLine("Example: TimeSimpleSyncOverDaytime time.rebex.net");
				return;
			}

			// Synchronize the system clock with the server.
			Daytime.SynchronizeSystemClock(args[0]);

			// DateTime.Now is read after synchronizing, so it reflects the adjusted clock.
			Console.WriteLine("Time set. Corrected local time is {0}.", DateTime.Now);

		}
	}
}
