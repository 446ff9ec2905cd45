using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Zalnodor.Music.Database.DAP.DapBuilder
{
	/// <summary>
	/// Each distinct string once, as UTF-16LE ending in a 2-byte NUL.
	/// </summary>
	public class DapExtensiblePlaylistStringTable
	{
		private readonly Dictionary<string, uint> offsets = new Dictionary<string, uint>();
		private readonly List<string> strings = new List<string>();
		private uint totalSize;

		/// <summary>
		/// Registers the string unless it is already there, and returns its byte offset in the table.
		/// </summary>
		public uint Add(string value)
		{
			uint offset;
			if (!offsets.TryGetValue(value, out offset))
			{
				offset = totalSize;
				offsets.Add(value, offset);
				strings.Add(value);
				totalSize += (uint)Encoding.Unicode.GetByteCount(value + "\0");
			}
			return offset;
		}

		public uint GetTotalSize()
		{
			return totalSize;
		}

		public void WriteToStream(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			foreach (string value in strings)
			{
				w.Write(Encoding.Unicode.GetBytes(value + "\0"));
			}
		}
	}
}
