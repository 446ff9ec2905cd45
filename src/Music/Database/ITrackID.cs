namespace Zalnodor.Music.Database
{
	/// <summary>
	/// The caller's identity of a track; the DAP builder uses it only as a dictionary key.
	/// </summary>
	public interface ITrackID
	{
	}
}
