using System;

namespace Zalnodor.Music.Player
{
	/// <summary>
	/// The snippet's volume fade, in milliseconds: silent outside the window [start, start + length),
	/// rising over its first FadeTime and falling over its last (each at most half the window).
	/// </summary>
	class VolumeControl
	{
		private const uint FadeTime = 2000;

		private bool _isFadeSet = false;
		private bool _isFading = false;
		private uint _start = 0;
		private uint _length = 0;
		private uint _volume = 0;
		private bool _isMute = false;

		public bool IsMute
		{
			get { return _isMute; }
			set { _isMute = value; }
		}

		public void startFade(uint start, uint length, uint volume)
		{
			_start = start;
			_length = length;
			_volume = volume;
			_isFadeSet = true;
		}

		public void resetFade()
		{
			_isFadeSet = false;
			_isFading = false;
		}

		public uint getVolume(uint time, uint volume)
		{
			_volume = volume;
			return getVolume(time);
		}

		public uint getVolume(uint time)
		{
			_isFading = false;
			if (_isMute)
			{
				return 0;
			}
			if (!_isFadeSet)
			{
				return _volume;
			}
			if (time < _start || time - _start >= _length)
			{
				return 0;
			}

			uint fade = Math.Min(FadeTime, _length / 2);
			uint fromStart = time - _start;
			uint toEnd = _length - fromStart;
			if (fromStart < fade)
			{
				_isFading = true;
				return _volume * fromStart / fade;
			}
			if (toEnd <= fade)
			{
				_isFading = true;
				return _volume * toEnd / fade;
			}
			return _volume;
		}

		public bool isFading()
		{
			return _isFading;
		}

		public bool isStart(uint time)
		{
			return _isFadeSet && _start <= time;
		}
	}
}
