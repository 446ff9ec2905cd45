/*
 * Immutable event data carrying a playback position and the total duration; PlayerForm shows them
 * as "position / duration s".
 */
using System;

namespace Zalnodor.Music.Types
{
	public class CurrentPositionChangedEventArgs : EventArgs
	{
		private readonly int _currentPosition;
		private readonly int _duration;

		public CurrentPositionChangedEventArgs(int currentPosition, int duration)
		{
			_currentPosition = currentPosition;
			_duration = duration;
		}

		public int CurrentPosition
		{
			get { return _currentPosition; }
		}

		public int Duration
		{
			get { return _duration; }
		}
	}
}
