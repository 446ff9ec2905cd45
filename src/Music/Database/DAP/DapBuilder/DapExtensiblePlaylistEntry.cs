/*
 * Holds one playlist's name and its tracks. FixStringIndex adds the name to the shared string
 * table and keeps the byte offset it gets back, which WriteToStream then writes, so FixStringIndex
 * must be called first.
 */
using System.Collections.Generic;
using System.IO;

namespace Zalnodor.Music.Database.DAP.DapBuilder
{
	public class DapExtensiblePlaylistEntry
	{
		public readonly string Name;
		public readonly List<IDapExtensiblePlaylistTrack> Tracks = new List<IDapExtensiblePlaylistTrack>();

		/// <summary>
		/// Byte offset of Name in the string table; it stays zero until FixStringIndex runs.
		/// </summary>
		private uint nameIndex;

		public DapExtensiblePlaylistEntry(string name)
		{
			this.Name = name;
		}

		public void FixStringIndex(DapExtensiblePlaylistStringTable table)
		{
			nameIndex = table.Add(Name);
		}

		/// <summary>
		/// Writes the 16-byte playlist record: name offset, first track's offset, track count, padding.
		/// </summary>
		public void WriteToStream(Stream stream, DapExtensiblePlaylistStringTable table, uint trackOffset)
		{
			BinaryWriter w = new BinaryWriter(stream);
			w.Write(nameIndex);
			w.Write(trackOffset);
			w.Write((ushort)Tracks.Count);
			w.Write(new byte[6]); // padding
		}
	}
}
