using System.Collections.Generic;
using System.IO;

namespace Zalnodor.Music.Database.DAP.DapBuilder
{
	/// <summary>
	/// A track record; each kind writes exactly the TrackInfoSize its playlist declares.
	/// </summary>
	public interface IDapExtensiblePlaylistTrack
	{
		void FixStringIndex(DapExtensiblePlaylistStringTable table);
		void WriteToStream(Stream stream, IDictionary<ITrackID, ushort> dictTrack, DapExtensiblePlaylistStringTable table);
	}
}
