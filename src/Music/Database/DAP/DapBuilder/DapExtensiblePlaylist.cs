/*
 * Builds a binary playlist block made of a fixed header and a data area. The data area holds three
 * sections in order: a playlist table, a shared string table and a track table. Each subclass
 * fixes the playlist type and the record sizes, and its AddPlaylist fills Playlists. Build must
 * run after every playlist is added; it registers all strings and totals dataSize.
 * WriteHeaderToStream then derives each section's offset from a starting data position, and
 * WriteDataToStream emits the sections in that same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Zalnodor.Music.Database.DAP.DapBuilder
{
	// This is a container of DapExtensiblePlaylistEntry[] which contain vairous info about track index or metadata for other playlist format
	public class DapExtensiblePlaylist
	{
		public const int HeaderSize = 32;

		public readonly DapExtensiblePlaylistType PlaylistType;
		public readonly ushort PlaylistInfoSize;
		public readonly ushort TrackInfoSize;

		/// <summary>
		/// Order matters: the playlist table and the track table are both written in this list's
		/// order, so per-playlist track offsets depend on it.
		/// </summary>
		public readonly List<DapExtensiblePlaylistEntry> Playlists = new List<DapExtensiblePlaylistEntry>();

		public readonly DapExtensiblePlaylistStringTable StringTable = new DapExtensiblePlaylistStringTable();

		/// <summary>
		/// Stays zero until Build runs, so GetDataSize returns 0 before then.
		/// </summary>
		private uint dataSize;

		public DapExtensiblePlaylist(DapExtensiblePlaylistType playlistType, ushort playlistInfoSize, ushort trackInfoSize)
		{
			this.PlaylistType = playlistType;
			this.PlaylistInfoSize = playlistInfoSize;
			this.TrackInfoSize = trackInfoSize;
		}

		/// <summary>
		/// Call once, before writing and before GetDataSize. dataSize is never reset, so a second
		/// call adds everything again. Every string has to be registered in the table by
		/// FixStringIndex before the table's total size is read at the end.
		/// </summary>
		public void Build()
		{
			foreach (DapExtensiblePlaylistEntry entry in Playlists)
			{
				entry.FixStringIndex(StringTable);
				dataSize += PlaylistInfoSize;

				foreach (IDapExtensiblePlaylistTrack track in entry.Tracks)
				{
					track.FixStringIndex(StringTable);
					dataSize += TrackInfoSize;
				}
			}
			dataSize += StringTable.GetTotalSize();
		}

		/// <summary>
		/// Hands out the current position for a section and moves lastPos past it. An empty section
		/// gets pointer 0 and takes no space, so later sections shift back.
		/// </summary>
		private static long safeDapPointer(ref long lastPos, long size)
		{
			if (size <= 0)
				return 0;

			long rst = lastPos;
			lastPos += size;
			return rst;
		}

		public void WriteHeaderToStream(Stream stream, long dataPosition)
		{
			BinaryWriter w = new BinaryWriter(stream);

			// header
			w.Write((ushort)PlaylistType);
			w.Write((ushort)0); // padding

			// Example: with dataPosition 100 and 3 playlists of 16 bytes, this writes 100 and
			// moves on to 148. A 40-byte string table then gets 148, and the tracks get 188. If
			// the string table were empty, it would get 0 and the tracks would get 148.
			w.Write((uint)safeDapPointer(ref dataPosition, PlaylistInfoSize * Playlists.Count));
			w.Write(PlaylistInfoSize);
			w.Write((ushort)Playlists.Count);

			w.Write((uint)safeDapPointer(ref dataPosition, StringTable.GetTotalSize()));
			w.Write(StringTable.GetTotalSize());

			// The track section is one flat table for all playlists, so its count is the sum over
			// every entry.
			int trackCount = 0;
			foreach (DapExtensiblePlaylistEntry entry in Playlists)
				trackCount += entry.Tracks.Count;

			w.Write((uint)safeDapPointer(ref dataPosition, TrackInfoSize * trackCount));
			w.Write(TrackInfoSize);
			w.Write((ushort)trackCount);

			w.Write((uint)0); // padding
		}

		public uint GetHeaderSize()
		{
			return HeaderSize; // dapextensibleplaylist structure size
		}

		public uint GetDataSize()
		{
			return dataSize;
		}

		public void WriteDataToStream(Stream stream, IDictionary<ITrackID, ushort> dictTrack)
		{
			// Playlist table
			uint trackOffset = 0;
			foreach (DapExtensiblePlaylistEntry entry in Playlists)
			{
				entry.WriteToStream(stream, StringTable, trackOffset);
				trackOffset += (uint)(entry.Tracks.Count * TrackInfoSize);
			}

			// String table is on middle ( for back compatibility with older ML)
			StringTable.WriteToStream(stream);

			// Track table
			foreach (DapExtensiblePlaylistEntry entry in Playlists)
			{
				// Tracks must come out in the same playlist order used for trackOffset above, or
				// the offsets would point at the wrong records.
				foreach (IDapExtensiblePlaylistTrack track in entry.Tracks)
				{
					track.WriteToStream(stream, dictTrack, StringTable);
				}
			}

			stream.Flush();
		}
	}

	/// <summary>
	/// Uses 16-byte playlist records and 2-byte track records, with one standard track per
	/// ITrackID. WriteDataToStream resolves these tracks through dictTrack.
	/// </summary>
	public class DapExtensiblePlaylist_DALVITRO13 : DapExtensiblePlaylist
	{
		public DapExtensiblePlaylist_DALVITRO13()
			: base(DapExtensiblePlaylistType.DALVITRO13, 16, 2)
		{
		}

		public void AddPlaylist(string name, IList<ITrackID> tracks)
		{
			DapExtensiblePlaylistEntry entry = new DapExtensiblePlaylistEntry(name);
			foreach (ITrackID id in tracks)
			{
				entry.Tracks.Add(new DapExtensibleStandardTrack(id));
			}

			Playlists.Add(entry);
		}
	}

	public class DapExtensiblePlaylist_DALVITRO4 : DapExtensiblePlaylist
	{
		public DapExtensiblePlaylist_DALVITRO4()
			: base(DapExtensiblePlaylistType.DALVITRO4, 16, 2)
		{
		}

		public void AddPlaylist(string name, IList<ITrackID> tracks)
		{
			DapExtensiblePlaylistEntry entry = new DapExtensiblePlaylistEntry(name);
			foreach (ITrackID id in tracks)
			{
				entry.Tracks.Add(new DapExtensibleStandardTrack(id));
			}

			Playlists.Add(entry);
		}
	}

	public class DapExtensiblePlaylist_DALVITRO4To13 : DapExtensiblePlaylist
	{
		public DapExtensiblePlaylist_DALVITRO4To13()
			: base(DapExtensiblePlaylistType.DALVITRO4To13, 16, 2)
		{
		}

		/// <summary>
		/// Each index is cast to ushort without a check, so values above 65535 keep only their low
		/// 16 bits; for example, 65536 is stored as 0.
		/// </summary>
		public void AddPlaylist(string name, IList<int> idxs)
		{
			DapExtensiblePlaylistEntry entry = new DapExtensiblePlaylistEntry(name);
			foreach (int idx in idxs)
			{
				entry.Tracks.Add(new DapExtensibleWordTrack((ushort)idx));
			}

			Playlists.Add(entry);
		}
	}

	public class DapExtensiblePlaylist_Video : DapExtensiblePlaylist
	{
        public class Track : DapExtensibleVideoTrack
        {
            public Track(string filePath, string trackTitle)
                : base(filePath, trackTitle)
            {
            }
        }

		/// <summary>
		/// Video tracks use 20-byte records instead of the 2-byte records used by the other types.
		/// </summary>
		public DapExtensiblePlaylist_Video()
			: base(DapExtensiblePlaylistType.Video, 16, 20)
		{
		}

		public void AddPlaylist(string name, IList<DapExtensibleVideoTrack> tracks)
		{
			DapExtensiblePlaylistEntry entry = new DapExtensiblePlaylistEntry(name);
			foreach (DapExtensibleVideoTrack track in tracks)
			{
				entry.Tracks.Add(track);
			}

			Playlists.Add(entry);
		}
	}

	public class DapExtensiblePlaylist_SlideShow : DapExtensiblePlaylist
	{
		public DapExtensiblePlaylist_SlideShow() : base(DapExtensiblePlaylistType.SlideShow, 16, 2)
		{ }

		/// <summary>
		/// サブプレイリストの作成
		/// </summary>
		/// <param name="name">プレイリスト名</param>
		public void AddPlaylist(string name, IList<DapExtensibleWordTrack> tracks)
		{
			DapExtensiblePlaylistEntry entry = new DapExtensiblePlaylistEntry(name);
			foreach (DapExtensibleWordTrack track in tracks)
			{
				entry.Tracks.Add(track);
			}

			Playlists.Add(entry);
		}
	}

	public class DapExtensiblePlaylist_MLReverseIndices : DapExtensiblePlaylist
	{
		/// <summary>
		/// The track record size is the marshalled size of ML_REVERSE_INDEX_TABLE, so a change to
		/// that struct's layout changes every track offset and the data size.
		/// </summary>
		public DapExtensiblePlaylist_MLReverseIndices()
			: base(DapExtensiblePlaylistType.MLReverseIndex, 16, (ushort)Marshal.SizeOf(typeof(ML_REVERSE_INDEX_TABLE)))
		{ }


		/// <summary>
		/// サブプレイリストの作成
		/// </summary>
		/// <param name="name">プレイリスト名</param>
		public void AddPlaylist(string name, IList<DapExtensibleStructTrack<ML_REVERSE_INDEX_TABLE>> tracks)
		{
			DapExtensiblePlaylistEntry entry = new DapExtensiblePlaylistEntry(name);
			foreach (DapExtensibleStructTrack<ML_REVERSE_INDEX_TABLE> track in tracks)
			{
				entry.Tracks.Add(track);
			}

			Playlists.Add(entry);
		}
	}
}
