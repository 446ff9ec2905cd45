/*
 * Playlist kinds; the tests expect a playlist's value in its first two bytes.
 */
namespace Zalnodor.Music.Database.DAP.DapBuilder
{
	public enum DapExtensiblePlaylistType : ushort
	{
		DALVITRO13,
		DALVITRO4,
		DALVITRO4To13,
		Video,
		SlideShow,
		MLReverseIndex
	}
}
