/*
 * Interfaces that expose only the QuickTime control, movie and event-listener members the player
 * calls. A class can then implement them explicitly and route each call elsewhere, as
 * NonstopQTControl forwards every member to its adapter instead of using its own inherited ones.
 */
namespace Zalnodor.Music.Player
{
	/// <summary>
	/// The subset of the QuickTime control that QTWrapper uses.
	/// </summary>
	interface IQTControlProxy
	{
		int QuickTimeInitialize();
		int QuickTimeInitialize(object initOptions, object initFlags);
		event AxQTOControlLib._IQTControlEvents_QTEventEventHandler QTEvent;
		IQTMovieProxy Movie { get; }
		string URL { get; set; }
		string Version { get; }
		int QuickTimeVersion { get; }
	}

	interface IQTMovieProxy
	{
		void BeginInit();
		void EndInit();
		int Time { get; set; }
		int Duration { get; }
		int TimeScale { get; }
		float AudioVolume { get; set; }
		void Play(object movieRate);
		void Stop();
		void Pause();
		bool AudioMute { get; set; }
		IQTEventListenersProxy EventListeners { get; }
	}

	interface IQTEventListenersProxy
	{
		void Add(QTOLibrary.QTEventClassesEnum eventClass, QTOLibrary.QTEventIDsEnum eventID, object flags, object context);
	}
}
