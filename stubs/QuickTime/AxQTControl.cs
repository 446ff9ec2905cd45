// Stand-in for the QuickTime ActiveX control's AxQTOControlLib interop wrapper: a plain control
// that opens a QTOLibrary.QTMovie from its URL and raises QTEvent when a playing movie ends.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxQTOControlLib
{
	public delegate void _IQTControlEvents_QTEventEventHandler(object sender, _IQTControlEvents_QTEventEvent e);

	public class _IQTControlEvents_QTEventEvent
	{
		public int eventID;

		public _IQTControlEvents_QTEventEvent(int eventID)
		{
			this.eventID = eventID;
		}
	}

	public class AxQTControl : Control, ISupportInitialize
	{
		private readonly Timer _endTimer = new Timer();
		private string _url = string.Empty;
		private QTOLibrary.QTMovie _movie;

		public event _IQTControlEvents_QTEventEventHandler QTEvent;

		public AxQTControl()
		{
			_endTimer.Interval = 50;
			_endTimer.Tick += new EventHandler(EndTimer_Tick);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public int QuickTimeInitialize()
		{
			return 0;
		}

		public int QuickTimeInitialize(object initOptions, object initFlags)
		{
			return 0;
		}

		public virtual string URL
		{
			get { return _url; }
			set
			{
				_url = value;
				_movie = QTOLibrary.QTMovie.Open(value);
				_endTimer.Enabled = _movie != null;
			}
		}

		public QTOLibrary.QTMovie Movie
		{
			get { return _movie; }
		}

		public string Version
		{
			get { return typeof(AxQTControl).Assembly.GetName().Version.ToString(); }
		}

		public int QuickTimeVersion
		{
			// Fixed at 0 in this stub, unlike the real control, which reports the installed
			// QuickTime version.
			get { return 0; }
		}

		private void EndTimer_Tick(object sender, EventArgs e)
		{
			if (_movie != null && _movie.ReachedEnd()
				&& _movie.EventListeners.Contains(QTOLibrary.QTEventIDsEnum.kQTEventMovieDidEnd)
				&& QTEvent != null)
			{
				QTEvent(this, new _IQTControlEvents_QTEventEvent((int)QTOLibrary.QTEventIDsEnum.kQTEventMovieDidEnd));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_endTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
