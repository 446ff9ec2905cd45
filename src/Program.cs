/*
 * Parses the command line and runs the player window. A wrong argument count or a non-integer time
 * prints usage and exits with 1. For example, "a.wav 180 30" (three arguments) is refused, while
 * "a.wav 180" plays the whole file.
 */
using System;
using System.Windows.Forms;

namespace Zalnodor
{
	static class Program
	{
		/// <summary>
		/// Zalnodor.exe FILE DURATION [ZAPSTART ZAPLENGTH], all times in seconds.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			int duration = 0, zapTime = 0, zapPlaybackTime = 0;
			if ((args.Length != 2 && args.Length != 4)
				|| !int.TryParse(args[1], out duration)
				|| (args.Length == 4 && !(int.TryParse(args[2], out zapTime) && int.TryParse(args[3], out zapPlaybackTime))))
			{
				Console.Error.WriteLine("usage: Zalnodor.exe FILE DURATION [ZAPSTART ZAPLENGTH]   (seconds)");
				return 1;
			}

			Application.Run(new PlayerForm(args[0], duration, zapTime, zapPlaybackTime));
			return 0;
		}
	}
}
