using System;
using System.Collections.Generic;
using System.IO;

using Zalnodor.Music.Database;
using Zalnodor.Music.Database.DAP.DapBuilder;

namespace Zalnodor.Example
{
	/// <summary>
	/// Example.exe OUT NAME INDEX...: writes one playlist of track indices as a DAP playlist block.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			List<int> indices = new List<int>();
			for (int i = 2; i < args.Length; i++)
			{
				int index;
				if (!int.TryParse(args[i], out index))
					break;
				indices.Add(index);
			}
			if (args.Length < 3 || indices.Count != args.Length - 2)
			{
				Console.Error.WriteLine("usage: Example.exe OUT NAME INDEX...");
				return 1;
			}

			DapExtensiblePlaylist_DALVITRO4To13 playlist = new DapExtensiblePlaylist_DALVITRO4To13();
			playlist.AddPlaylist(args[1], indices);
			playlist.Build();

			using (FileStream stream = File.Create(args[0]))
			{
				// The data follows the header, so it starts at the header's size.
				playlist.WriteHeaderToStream(stream, playlist.GetHeaderSize());
				playlist.WriteDataToStream(stream, new Dictionary<ITrackID, ushort>());
			}
			Console.WriteLine("header: {0} bytes, data: {1} bytes", playlist.GetHeaderSize(), playlist.GetDataSize());
			return 0;
		}
	}
}
