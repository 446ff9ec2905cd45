using System.Runtime.InteropServices;

namespace Zalnodor.Music.Database
{
	/// <summary>
	/// A reverse-index record: the track's index and the index of the playlist that holds it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ML_REVERSE_INDEX_TABLE
	{
		public ushort TrackIndex;
		public ushort PlaylistIndex;
	}
}
