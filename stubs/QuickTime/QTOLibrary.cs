// Stand-in for the QuickTime ActiveX control's QTOLibrary interop types: a movie opened from a
// RIFF/WAVE file whose time runs with the clock. No sound is played and no picture is drawn.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace QTOLibrary
{
	public enum QTEventClassesEnum
	{
		kQTEventClassStateChange = 1
	}

	public enum QTEventIDsEnum
	{
		kQTEventMovieDidEnd = 1
	}

	public class QTEventListeners
	{
		private readonly List<QTEventIDsEnum> _eventIDs = new List<QTEventIDsEnum>();

		public void Add(QTEventClassesEnum eventClass, QTEventIDsEnum eventID, object flags, object context)
		{
			_eventIDs.Add(eventID);
		}

		internal bool Contains(QTEventIDsEnum eventID)
		{
			return _eventIDs.Contains(eventID);
		}
	}

	public class QTMovie
	{
		private readonly Stopwatch _clock = new Stopwatch();
		private readonly int _duration;
		private int _startTime;
		private double _rate;

		private QTMovie(int duration)
		{
			_duration = duration;
			AudioVolume = 1f;
			EventListeners = new QTEventListeners();
		}

		/// <summary>
		/// Opens a RIFF/WAVE file whatever its extension; anything else gives null.
		/// </summary>
		internal static QTMovie Open(string url)
		{
			if (string.IsNullOrEmpty(url) || !File.Exists(url))
				return null;

			using (BinaryReader r = new BinaryReader(File.OpenRead(url)))
			{
				if (r.BaseStream.Length < 12 || Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF")
					return null;
				r.ReadUInt32();
				if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE")
					return null;

				long byteRate = 0;
				while (r.BaseStream.Length - r.BaseStream.Position >= 8)
				{
					string id = Encoding.ASCII.GetString(r.ReadBytes(4));
					long size = r.ReadUInt32();
					long next = r.BaseStream.Position + size + (size & 1);
					if (id == "fmt " && size >= 12)
					{
						r.ReadBytes(8);
						byteRate = r.ReadUInt32();
					}
					else if (id == "data" && byteRate > 0)
					{
						return new QTMovie((int)(size * 600 / byteRate));
					}
					r.BaseStream.Position = next;
				}
			}
			return null;
		}

		public int TimeScale
		{
			get { return 600; }
		}

		public int Duration
		{
			get { return _duration; }
		}

		public int Time
		{
			get { return (int)Math.Min(_duration, _startTime + _clock.Elapsed.TotalSeconds * TimeScale * _rate); }
			set
			{
				_startTime = Math.Max(0, Math.Min(_duration, value));
				if (_clock.IsRunning)
					_clock.Restart();
			}
		}

		public float AudioVolume { get; set; }

		public bool AudioMute { get; set; }

		public QTEventListeners EventListeners { get; private set; }

		public void Play(object rate)
		{
			_startTime = Time;
			_rate = Convert.ToDouble(rate);
			_clock.Restart();
		}

		public void Stop()
		{
			_startTime = Time;
			_clock.Reset();
		}

		public void Pause()
		{
			Stop();
		}

		/// <summary>
		/// True once when a playing movie has reached its end; the movie then halts.
		/// </summary>
		internal bool ReachedEnd()
		{
			if (!_clock.IsRunning || Time < _duration)
				return false;
			Stop();
			return true;
		}
	}
}
