namespace Zalnodor.Music.Player
{
	/// <summary>
	/// QTWrapper's sound control. As a proxy it goes through a QuickTimeControlSubsetAdapter
	/// attached to itself, so it shares the video control's lock, trace and Movie cache.
	/// </summary>
	class NonstopQTControl : AxQTOControlLib.AxQTControl, IQTControlProxy
	{
		private readonly QuickTimeControlSubsetAdapter _adapter;

		public NonstopQTControl()
		{
			_adapter = new QuickTimeControlSubsetAdapter(this);
		}

		#region IQTControlProxy メンバ

		int IQTControlProxy.QuickTimeInitialize()
		{
			return _adapter.QuickTimeInitialize();
		}

		int IQTControlProxy.QuickTimeInitialize(object initOptions, object initFlags)
		{
			return _adapter.QuickTimeInitialize(initOptions, initFlags);
		}

		event AxQTOControlLib._IQTControlEvents_QTEventEventHandler IQTControlProxy.QTEvent
		{
			add { _adapter.QTEvent += value; }
			remove { _adapter.QTEvent -= value; }
		}

		IQTMovieProxy IQTControlProxy.Movie
		{
			get { return _adapter.Movie; }
		}

		string IQTControlProxy.URL
		{
			get { return _adapter.URL; }
			set { _adapter.URL = value; }
		}

		string IQTControlProxy.Version
		{
			get { return _adapter.Version; }
		}

		int IQTControlProxy.QuickTimeVersion
		{
			get { return _adapter.QuickTimeVersion; }
		}

		#endregion
	}
}
