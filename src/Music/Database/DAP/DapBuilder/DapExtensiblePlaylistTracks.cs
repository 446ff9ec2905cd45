using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Zalnodor.Music.Database.DAP.DapBuilder
{
	/// <summary>
	/// 2 bytes: the index that the dictionary maps the track's ID to.
	/// </summary>
	public class DapExtensibleStandardTrack : IDapExtensiblePlaylistTrack
	{
		public readonly ITrackID TrackID;

		public DapExtensibleStandardTrack(ITrackID trackID)
		{
			this.TrackID = trackID;
		}

		public void FixStringIndex(DapExtensiblePlaylistStringTable table)
		{
		}

		public void WriteToStream(Stream stream, IDictionary<ITrackID, ushort> dictTrack, DapExtensiblePlaylistStringTable table)
		{
			// An ID missing from the dictionary throws KeyNotFoundException.
			new BinaryWriter(stream).Write(dictTrack[TrackID]);
		}
	}

	/// <summary>
	/// 2 bytes: the track index itself.
	/// </summary>
	public class DapExtensibleWordTrack : IDapExtensiblePlaylistTrack
	{
		public readonly ushort Index;

		public DapExtensibleWordTrack(ushort index)
		{
			this.Index = index;
		}

		public void FixStringIndex(DapExtensiblePlaylistStringTable table)
		{
		}

		public void WriteToStream(Stream stream, IDictionary<ITrackID, ushort> dictTrack, DapExtensiblePlaylistStringTable table)
		{
			new BinaryWriter(stream).Write(Index);
		}
	}

	/// <summary>
	/// 20 bytes: the string-table offsets of the file path and the title, then zero padding.
	/// </summary>
	public class DapExtensibleVideoTrack : IDapExtensiblePlaylistTrack
	{
		public readonly string FilePath;
		public readonly string Title;

		private uint filePathIndex;
		private uint titleIndex;

		public DapExtensibleVideoTrack(string filePath, string title)
		{
			this.FilePath = filePath;
			this.Title = title;
		}

		public void FixStringIndex(DapExtensiblePlaylistStringTable table)
		{
			filePathIndex = table.Add(FilePath);
			titleIndex = table.Add(Title);
		}

		public void WriteToStream(Stream stream, IDictionary<ITrackID, ushort> dictTrack, DapExtensiblePlaylistStringTable table)
		{
			BinaryWriter w = new BinaryWriter(stream);
			w.Write(filePathIndex);
			w.Write(titleIndex);
			w.Write(new byte[12]); // padding
		}
	}

	/// <summary>
	/// The marshalled bytes of T, Marshal.SizeOf(T) long.
	/// </summary>
	public class DapExtensibleStructTrack<T> : IDapExtensiblePlaylistTrack where T : struct
	{
		public readonly T Value;

		public DapExtensibleStructTrack(T value)
		{
			this.Value = value;
		}

		public void FixStringIndex(DapExtensiblePlaylistStringTable table)
		{
		}

		public void WriteToStream(Stream stream, IDictionary<ITrackID, ushort> dictTrack, DapExtensiblePlaylistStringTable table)
		{
			int size = Marshal.SizeOf(typeof(T));
			byte[] bytes = new byte[size];
			GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			try
			{
				Marshal.StructureToPtr(Value, handle.AddrOfPinnedObject(), false);
			}
			finally
			{
				handle.Free();
			}
			stream.Write(bytes, 0, size);
		}
	}
}
