/*
 * Immutable event data giving why playback stopped, either the media ended or the user stopped it,
 * plus an untyped object.
 */
using System;

namespace Zalnodor.Music.Types
{
	public class StopMusicPlaybackEventArgs : EventArgs
	{
		private readonly PlaybackStopState _state;
		private readonly object _userData;

		public StopMusicPlaybackEventArgs(PlaybackStopState state, object userData)
		{
			_state = state;
			_userData = userData;
		}

		public PlaybackStopState State
		{
			get { return _state; }
		}

		public object UserData
		{
			get { return _userData; }
		}
	}
}
