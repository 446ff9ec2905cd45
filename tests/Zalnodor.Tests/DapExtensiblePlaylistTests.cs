/*
 * Tests the DAP playlist writer end to end. Each test builds a playlist, writes the header and
 * then the data into one MemoryStream through Write, and reads fields back by byte offset. The
 * offsets used give the header layout: type at 0, playlist table pointer at 4, playlist record
 * size and count at 8 and 10, string table pointer and size at 12 and 16, track table pointer at
 * 20, and track record size and count at 24 and 26. Each playlist record holds a name offset, a
 * track offset and a track count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zalnodor.Music.Database;
using Zalnodor.Music.Database.DAP.DapBuilder;

namespace Zalnodor.Tests
{
	public class DapExtensiblePlaylistTests
	{
		private class TrackID : ITrackID
		{
		}

		/// <summary>
		/// Builds, writes the header at position 0 with the data after it, and checks that the data is
		/// as long as GetDataSize says.
		/// </summary>
		private static byte[] Write(DapExtensiblePlaylist playlist, IDictionary<ITrackID, ushort> dictTrack)
		{
			// Build must come before any size is read or anything is written.
			playlist.Build();
			MemoryStream stream = new MemoryStream();
			playlist.WriteHeaderToStream(stream, playlist.GetHeaderSize());
			// Checks that the header is exactly GetHeaderSize bytes, so the next check measures
			// only the data.
			Assert.Equal(playlist.GetHeaderSize(), (uint)stream.Length);
			playlist.WriteDataToStream(stream, dictTrack);
			Assert.Equal(playlist.GetDataSize(), (uint)stream.Length - playlist.GetHeaderSize());
			return stream.ToArray();
		}

		/// <summary>
		/// Steps 2 bytes at a time and stops at a zero code unit, so the zero high byte of an ASCII
		/// character is never taken for the end. It throws if no terminator follows.
		/// </summary>
		private static string StringAt(byte[] data, uint position)
		{
			int end = (int)position;
			while (data[end] != 0 || data[end + 1] != 0)
				end += 2;
			return Encoding.Unicode.GetString(data, (int)position, end - (int)position);
		}

		private static ushort U16(byte[] data, uint position)
		{
			return BitConverter.ToUInt16(data, (int)position);
		}

		private static uint U32(byte[] data, uint position)
		{
			return BitConverter.ToUInt32(data, (int)position);
		}

		[Fact]
		public void DALVITRO4To13_WritesHeaderPlaylistsStringsAndTracksInOrder()
		{
			DapExtensiblePlaylist_DALVITRO4To13 playlist = new DapExtensiblePlaylist_DALVITRO4To13();
			// 65536 + 9 does not fit a ushort; the expected tracks below show it written as 9,
			// with only the low 16 bits kept.
			playlist.AddPlaylist("Rock", new[] { 5, 7, 65536 + 9 });
			playlist.AddPlaylist("Jazz", new[] { 2 });
			// A second, empty "Rock" gets its own playlist record but reuses the first name's
			// string offset.
			playlist.AddPlaylist("Rock", new int[0]);
			// A null dictionary is passed, so writing this kind must not look anything up in it.
			byte[] data = Write(playlist, null);

			Assert.Equal((ushort)DapExtensiblePlaylistType.DALVITRO4To13, U16(data, 0));
			uint playlistPointer = U32(data, 4), stringPointer = U32(data, 12), trackPointer = U32(data, 20);
			// The playlist table starts right after the 32-byte header, and 3 records of 16 bytes
			// take 48 bytes.
			Assert.Equal(new uint[] { 32, 16, 3 }, new uint[] { playlistPointer, U16(data, 8), U16(data, 10) });
			// "Rock" is stored once: two strings of 5 UTF-16 units.
			Assert.Equal(new uint[] { 32 + 48, 20 }, new uint[] { stringPointer, U32(data, 16) });
			// Tracks follow the strings at 32 + 48 + 20 = 100, as 4 records of 2 bytes.
			Assert.Equal(new uint[] { 32 + 48 + 20, 2, 4 }, new uint[] { trackPointer, U16(data, 24), U16(data, 26) });

			// Track offsets are byte offsets into the track table: Rock's 3 tracks take 6 bytes,
			// so Jazz starts at 6 and the empty Rock at 8, the table's end.
			uint[] expectedTrackOffsets = { 0, 6, 8 };
			ushort[] expectedCounts = { 3, 1, 0 };
			string[] expectedNames = { "Rock", "Jazz", "Rock" };
			for (uint i = 0; i < 3; i++)
			{
				uint record = playlistPointer + i * 16;
				// Name offsets are relative to the string table, so stringPointer is added before
				// reading.
				Assert.Equal(expectedNames[i], StringAt(data, stringPointer + U32(data, record)));
				Assert.Equal(expectedTrackOffsets[i], U32(data, record + 4));
				Assert.Equal(expectedCounts[i], U16(data, record + 8));
			}
			Assert.Equal(new ushort[] { 5, 7, 9, 2 },
				new[] { U16(data, trackPointer), U16(data, trackPointer + 2), U16(data, trackPointer + 4), U16(data, trackPointer + 6) });
		}

		[Fact]
		public void SlideShow_WritesWordTracksLikeDALVITRO4To13()
		{
			DapExtensiblePlaylist_SlideShow slideShow = new DapExtensiblePlaylist_SlideShow();
			slideShow.AddPlaylist("Photos", new[] { new DapExtensibleWordTrack(4), new DapExtensibleWordTrack(1) });
			DapExtensiblePlaylist_DALVITRO4To13 indices = new DapExtensiblePlaylist_DALVITRO4To13();
			indices.AddPlaylist("Photos", new[] { 4, 1 });

			byte[] data = Write(slideShow, null);
			byte[] expected = Write(indices, null);

			Assert.Equal((ushort)DapExtensiblePlaylistType.SlideShow, U16(data, 0));
			// Skip(2) drops only the type field, so sizes, pointers, strings and tracks must all
			// match byte for byte.
			Assert.Equal(expected.Skip(2), data.Skip(2));
		}

		[Theory]
		[InlineData(DapExtensiblePlaylistType.DALVITRO13)]
		[InlineData(DapExtensiblePlaylistType.DALVITRO4)]
		public void StandardTracks_WriteTheIndicesTheDictionaryGives_AndAMissingIdThrows(DapExtensiblePlaylistType type)
		{
			TrackID first = new TrackID(), second = new TrackID();
			// The list order is second then first, so the expected 20 then 10 shows that tracks
			// are written in list order.
			List<ITrackID> tracks = new List<ITrackID> { second, first };
			DapExtensiblePlaylist playlist;
			if (type == DapExtensiblePlaylistType.DALVITRO13)
			{
				DapExtensiblePlaylist_DALVITRO13 dalvitro13 = new DapExtensiblePlaylist_DALVITRO13();
				dalvitro13.AddPlaylist("All", tracks);
				playlist = dalvitro13;
			}
			else
			{
				DapExtensiblePlaylist_DALVITRO4 dalvitro4 = new DapExtensiblePlaylist_DALVITRO4();
				dalvitro4.AddPlaylist("All", tracks);
				playlist = dalvitro4;
			}

			byte[] data = Write(playlist, new Dictionary<ITrackID, ushort> { { first, 10 }, { second, 20 } });

			Assert.Equal((ushort)type, U16(data, 0));
			uint trackPointer = U32(data, 20);
			Assert.Equal(new ushort[] { 20, 10 }, new[] { U16(data, trackPointer), U16(data, trackPointer + 2) });
			// Rewrites the already built playlist with a dictionary that lacks second, so looking
			// it up throws.
			Assert.Throws<KeyNotFoundException>(() =>
				playlist.WriteDataToStream(new MemoryStream(), new Dictionary<ITrackID, ushort> { { first, 10 } }));
		}

		[Fact]
		public void Video_RecordsHoldTheStringOffsetsOfPathAndTitle()
		{
			DapExtensiblePlaylist_Video playlist = new DapExtensiblePlaylist_Video();
			// The first title equals the playlist name, which lets the test check that the string
			// is stored only once.
			playlist.AddPlaylist("Clips", new DapExtensibleVideoTrack[]
			{
				new DapExtensiblePlaylist_Video.Track(@"\VIDEO\a.mp4", "Clips"),
				new DapExtensibleVideoTrack(@"\VIDEO\b.mp4", "Beach"),
			});
			byte[] data = Write(playlist, null);

			uint stringPointer = U32(data, 12), trackPointer = U32(data, 20);
			// Video records are 20 bytes: two 4-byte string offsets, then 12 zero bytes.
			Assert.Equal(new uint[] { 20, 2 }, new uint[] { U16(data, 24), U16(data, 26) });
			string[] expected = { @"\VIDEO\a.mp4", "Clips", @"\VIDEO\b.mp4", "Beach" };
			for (uint i = 0; i < 2; i++)
			{
				uint record = trackPointer + i * 20;
				Assert.Equal(expected[i * 2], StringAt(data, stringPointer + U32(data, record)));
				Assert.Equal(expected[i * 2 + 1], StringAt(data, stringPointer + U32(data, record + 4)));
				Assert.All(data.Skip((int)record + 8).Take(12), b => Assert.Equal(0, b));
			}
			// The playlist name and the first title share one string.
			Assert.Equal(U32(data, trackPointer + 4), U32(data, U32(data, 4)));
		}

		[Fact]
		public void MLReverseIndices_WriteTheMarshalledStructs()
		{
			DapExtensiblePlaylist_MLReverseIndices playlist = new DapExtensiblePlaylist_MLReverseIndices();
			playlist.AddPlaylist("Reverse", new[]
			{
				new DapExtensibleStructTrack<ML_REVERSE_INDEX_TABLE>(new ML_REVERSE_INDEX_TABLE { TrackIndex = 3, PlaylistIndex = 1 }),
			});
			byte[] data = Write(playlist, null);

			uint trackPointer = U32(data, 20);
			// 4 bytes per record, from Marshal.SizeOf of two packed ushorts.
			Assert.Equal(4, U16(data, 24));
			Assert.Equal(new ushort[] { 3, 1 }, new[] { U16(data, trackPointer), U16(data, trackPointer + 2) });
		}

		[Fact]
		public void EmptyPlaylist_PointsEveryEmptyTableToZero()
		{
			byte[] data = Write(new DapExtensiblePlaylist_DALVITRO4To13(), null);

			// Only the 32-byte header is written. Every empty table gets pointer 0 rather than an
			// offset past the header, and the string size is 0.
			Assert.Equal(32, data.Length);
			Assert.Equal(new uint[] { 0, 0, 0, 0 }, new[] { U32(data, 4), U32(data, 12), U32(data, 16), U32(data, 20) });
		}
	}
}
