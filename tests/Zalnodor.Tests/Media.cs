using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share QTWrapper.VideoControl and pump one message loop, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalnodor.Tests
{
	static class Media
	{
		/// <summary>
		/// Writes a silent 8 kHz, 8-bit mono WAV file of the given length.
		/// </summary>
		public static string WriteWav(double seconds, string extension = ".wav")
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
			int size = (int)(seconds * 8000);
			using (BinaryWriter w = new BinaryWriter(System.IO.File.Create(path)))
			{
				w.Write(Encoding.ASCII.GetBytes("RIFF"));
				w.Write(36 + size);
				w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				w.Write(16);
				w.Write((short)1);
				w.Write((short)1);
				w.Write(8000);
				w.Write(8000);
				w.Write((short)1);
				w.Write((short)8);
				w.Write(Encoding.ASCII.GetBytes("data"));
				w.Write(size);
				w.Write(new byte[size]);
			}
			return path;
		}

		/// <summary>
		/// Pumps the message loop until the condition holds or the timeout passes.
		/// </summary>
		public static bool PumpUntil(Func<bool> condition, int timeoutMilliseconds, Action eachStep = null)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!condition())
			{
				if (clock.ElapsedMilliseconds > timeoutMilliseconds)
					return false;
				Application.DoEvents();
				if (eachStep != null)
					eachStep();
				Thread.Sleep(10);
			}
			return true;
		}
	}
}
