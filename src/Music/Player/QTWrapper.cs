/*
 * Plays one media file at a time through QuickTime, choosing between a hidden sound control that
 * this control hosts and a shared video control, and raising position and stop events to its
 * owner. SetFileInfo must be called first: it routes the path to the right control, loads it, and
 * sets the ready flag that Play, Stop, Pause and ZapPlay all check. In zapping mode, a 100 ms
 * timer reports the position, applies a volume fade, and stops playback once the zap window has
 * passed. QuickTimeControlSubsetAdapter gives the video control the same proxy interface as the
 * sound control, serialising every call on one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Zalnodor.Music.File;
using Zalnodor.Music.File.QTML;
using Zalnodor.Music.Types;

namespace Zalnodor.Music.Player
{
	/// <summary>
	/// Hosts the sound control as a child control, so this instance must live in a form for that
	/// control to be created and initialised.
	/// </summary>
	class QTWrapper : System.Windows.Forms.Control
	{
		#region fields
		/// <summary>
		/// Hosted sound control, and one of the two targets that axQTControl can point at.
		/// </summary>
		private NonstopQTControl _qtSound = null;
		/// <summary>
		/// Shared video control; it must be assigned before any QTWrapper is constructed, because
		/// the constructor wraps whatever it holds at that moment.
		/// </summary>
		public static AxQTOControlLib.AxQTControl VideoControl;
		private QuickTimeControlSubsetAdapter _qtVideo = null;
		/// <summary>
		/// The control currently in use, either _qtSound or _qtVideo; GetMediaInfo switches it per
		/// file, and every playback call goes through it.
		/// </summary>
		internal IQTControlProxy axQTControl;

		private bool _IsAvailable = false;
		private System.Windows.Forms.Timer _updateTimer = null;
		/// <summary>
		/// Zap start position in whole seconds; ZapPlay multiplies it by 1000 to get milliseconds
		/// for the fade.
		/// </summary>
		private int _zapTime = 0;
		/// <summary>
		/// Length of the zap window in seconds, with a default of 30.
		/// </summary>
		private int _zapPlaybackTime = 30;
		/// <summary>
		/// Stored in seconds: SeekTime compares it with seek values and multiplies it by 1000.
		/// </summary>
		private int _duration = 0;
		private bool _IsZapPlay = false;
		/// <summary>
		/// User volume on a 0 to 100 scale, clamped by the Volume setter.
		/// </summary>
		private uint _originalVolume = 0;
		/// <summary>
		/// Current playback position in milliseconds, which drives the volume fade.
		/// </summary>
		private uint _playingTime = 0;
		/// <summary>
		/// Set only by GetMediaInfo when a movie loads, and cleared by a failed load or by Reset.
		/// </summary>
		private bool _IsReady = false;
		private string _prevFilePath = string.Empty;
		private VolumeControl _volumeControl = new VolumeControl();
		#endregion

		#region event
		internal delegate void CurrentPositionChangedEventHandler(object sender, CurrentPositionChangedEventArgs e);
		internal event CurrentPositionChangedEventHandler OnCurrentPositionChanged;
		internal delegate void StopMusicPlaybackEventHandler(object sender, StopMusicPlaybackEventArgs e);
		internal event StopMusicPlaybackEventHandler OnStopMusicPlayback;
		#endregion

		#region constructor
		internal QTWrapper()
		{
			// If QuickTime is missing, creating or initialising the sound control throws
			// COMException. The child control is then removed and the references are nulled, so
			// later calls see a wrapper with no control.
			try
			{
				_qtSound = new NonstopQTControl();
				_qtSound.BeginInit();
				Controls.Add(_qtSound);
				_qtSound.EndInit();
				_qtSound.QuickTimeInitialize();
				axQTControl = _qtSound;
				// The video adapter is built only after the sound control has initialised
				// QuickTime.
				_qtVideo = new QuickTimeControlSubsetAdapter(VideoControl);
				_IsAvailable = true;
				// Runs after _IsAvailable is set, so a failure inside it leaves the wrapper marked
				// available.
				InitializeQTWrapper();
			}
			catch (COMException)
			{
				// oh QT!
				if (_qtSound != null)
				{
					Controls.Remove(_qtSound);
					_qtSound = null;
					axQTControl = null;
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// QTWrapper初期化処理実行
		/// </summary>
		private void InitializeQTWrapper()
		{
			// Created here but started only by Play or ZapPlay; Stop, Pause and Reset stop it.
			_updateTimer = new System.Windows.Forms.Timer();
			_updateTimer.Interval = 100;
			_updateTimer.Tick += new EventHandler(UpdateTimer_Tick);

			// QuickTime Control用のイベント登録
			_qtSound.QTEvent += new AxQTOControlLib._IQTControlEvents_QTEventEventHandler(axQTControl_QTEvent);
			// Both controls share one handler, so an end-of-movie event from either one stops
			// playback in the same way.
			_qtVideo.QTEvent += new AxQTOControlLib._IQTControlEvents_QTEventEventHandler(axQTControl_QTEvent);
		}

		/// <summary>
		/// QTWrapper初期化が成功している利用可能な状態であるか？
		/// </summary>
		private bool IsReady
		{
			get { return _IsReady; }
			set { _IsReady = value; }
		}
		#endregion

		#region event handler
		/// <summary>
		/// Update timer event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateTimer_Tick(object sender, EventArgs e)
		{
			// The time is in QuickTime units, so integer division by TimeScale gives whole
			// seconds. For example, 45300 at scale 600 gives 75, and that seconds value is what
			// position listeners receive.
			int nowtime = axQTControl.Movie.Time;
			int sectime = nowtime / axQTControl.Movie.TimeScale;
			CurrentPositionChangedEvent(sectime);
			// Unlike sectime, this value is in milliseconds and keeps sub-second precision: 1500
			// at scale 600 gives 2500. The volume fade is driven by this value.
			_playingTime = transQtMovieTimeToMsec(axQTControl.Movie.Time, axQTControl.Movie.TimeScale);
			// The end check also steps the fade volume, so it has to run after _playingTime has
			// been refreshed.
			if (IsZapPlayEndTime(sectime))
			{
				// Stop rewinds to 0 and raises a position event of 0, and only then is MediaEnded
				// raised.
				Stop();
				StopMusicPlaybackEvent(PlaybackStopState.MediaEnded, null);
			}
		}

		/// <summary>
		/// QuickTime Control event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void axQTControl_QTEvent(object sender, AxQTOControlLib._IQTControlEvents_QTEventEvent e)
		{
			// Only the did-end event is handled, and GetMediaInfo registers a listener for exactly
			// that event; other event IDs are ignored.
			switch (e.eventID)
			{
				case (int)QTOLibrary.QTEventIDsEnum.kQTEventMovieDidEnd:
					Stop();
					StopMusicPlaybackEvent(PlaybackStopState.MediaEnded, null);
					break;
			}
		}
		#endregion

		#region  CurrentPositionChanged event.
		/// <summary>
		/// CurrentPositionChangedを発射する
		/// </summary>
		/// <param name="currentPosition">現在の再生位置(ms単位):10ms未満の数値は切り捨てられて渡される</param>
		private void CurrentPositionChangedEvent(int currentPosition)
		{
			// Nothing is built or raised when no one is subscribed.
			if (null != OnCurrentPositionChanged)
			{
				// The total carried with the position is the duration that was passed to
				// SetFileInfo, not a value read from the movie.
				CurrentPositionChangedEventArgs args = new CurrentPositionChangedEventArgs(currentPosition, _duration);

				OnCurrentPositionChanged(this, args);
			}
		}
		#endregion

		#region StopMusicPlaybackEvent event.
		/// <summary>
		/// StopMusicPlaybackEventを発射する
		/// </summary>
		/// <param name="state"></param>
		/// <param name="userData"></param>
		private void StopMusicPlaybackEvent(PlaybackStopState state, object userData)
		{
			if (null != OnStopMusicPlayback)
			{
				StopMusicPlaybackEventArgs args = new StopMusicPlaybackEventArgs(state, userData);

				OnStopMusicPlayback(this, args);
			}
		}
		#endregion

		#region private method.
		/// <summary>
		/// now is in whole seconds. With _zapTime 60 and _zapPlaybackTime 30, this returns true on
		/// the first tick where now reaches 91. On earlier ticks, while the fade is running or just
		/// starting, the fade volume for the current millisecond position is applied instead.
		/// </summary>
		private bool IsZapPlayEndTime(int now)
		{
			// QTWrapperの停止処理
			// Wrapper停止処理の条件
			// ・自然停止した時(endmイベント受け)
			// ・zappingで与えた時間を経過した時(ZapPlayでコールしたタイマー処理)
			// ・zappingで与えた再生時間を経過した時(CurrentPositionChangedで監視)
			if (_IsZapPlay)
			{
				if ((_zapTime + _zapPlaybackTime) < now)
				{
					return true;
				}
				else
				{
					// While muted the fade is not applied, so the muted level set through
					// VolumeMute stays in place.
					if (!_volumeControl.IsMute)
					{
						if (_volumeControl.isFading() || _volumeControl.isStart(_playingTime))
						{
							setQtVolume(_volumeControl.getVolume(_playingTime));
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 保有しているQTWrapperコントロールのボリュームを設定する
		/// </summary>
		/// <param name="volume"></param>
		private void setQtVolume(uint volume)
		{
			// Any value up to 100 becomes a fraction on QuickTime's 0 to 1 scale, so 50 becomes
			// 0.5. Values above 100 leave the volume unchanged.
			if (volume > 100)
			{
				//100以上の値指定時はボリューム更新を行わない
				return;
			}
			if (!IsReady)
			{
				return;
			}
			if (axQTControl.Movie == null)
			{
				return;
			}
			axQTControl.Movie.AudioVolume = volume / 100f;
		}

		/// <summary>
		/// ファイルのメディア情報取得
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		private bool GetMediaInfo(string filePath, int duration)
		{
			bool ret = false;
			// When QuickTime never initialised, this clears the ready flag so that every playback
			// call does nothing.
			if (!IsAvailable)
			{
				IsReady = false;
				return ret;
			}

			string oldUrl = axQTControl.URL;

			// The checker decides whether the path goes to the video control or to the sound
			// control.
			IAvailableChecker checker = AvailableMap.Default["11JJN"];

			if (checker.CheckMovie(filePath))
			{
				// It's movie file.
				if (axQTControl != _qtVideo)
				{
					if (false == string.IsNullOrEmpty(oldUrl))
					{
						axQTControl.URL = string.Empty;
					}
					axQTControl = _qtVideo;
				}
			}
			else
			{
				// It's not movie file. 
				if (axQTControl != _qtSound)
				{
					if (false == string.IsNullOrEmpty(oldUrl))
					{
						axQTControl.URL = string.Empty;
					}
					axQTControl = _qtSound;
				}
			}

			// Loading happens here. A null Movie afterwards means QuickTime could not open the
			// file.
			axQTControl.URL = filePath;

			// 取得成功時はQTWrapper利用可能とする。
			if (axQTControl.Movie != null)
			{
				// Duration and path are updated only on success, so a failed load keeps the
				// previous values.
				_prevFilePath = filePath;
				_duration = duration;

				// EndMovieイベントにリスナーを添付する。
				axQTControl.Movie.EventListeners.Add(
					QTOLibrary.QTEventClassesEnum.kQTEventClassStateChange,
					QTOLibrary.QTEventIDsEnum.kQTEventMovieDidEnd,
					0, null);

				ret = true;
				IsReady = true;
			}
			else
			{
				// 取得失敗時はQTWrapper利用不可とする。
				IsReady = false;
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// 再生時間の設定
		/// </summary>
		/// <param name="seekTime">ms</param>
		private void SetSeekTime(int seekTime)
		{
			// 初期化済み時のみ。
			if (IsReady)
			{
				// seekTime is in seconds, and multiplying by TimeScale converts it to movie units:
				// 30 at scale 600 gives 18000.
				axQTControl.Movie.Time = seekTime * axQTControl.Movie.TimeScale;//ms
			}
		}
		#endregion

		#region public property.
		/// <summary>
		/// QTWrapperコントロールの利用可能性。
		/// IsAvailable=true時の動作結果は環境次第であるので保証しない。
		/// </summary>
		internal bool IsAvailable
		{
			get { return _IsAvailable; }
		}

		/// <summary>
		/// 本コントロールのバージョン
		/// </summary>
		internal string Version
		{
			get
			{
				if (true == IsAvailable)
				{
					// Reads from whichever control is current, which can change after each
					// SetFileInfo.
					return axQTControl.Version;
				}
				return null;
			}
		}

		/// <summary>
		/// QuickTimeのバージョン
		/// </summary>
		internal int QuickTimeVersion
		{
			get
			{
				if (true == IsAvailable)
				{
					return axQTControl.QuickTimeVersion;
				}
				return 0;
			}
		}

		/// <summary>
		/// 保有しているQTWrapperコントロールの再生を行う
		/// </summary>
		internal void Play()
		{
			// Play resumes from the current position. The volume is set from the fade state and
			// the user volume before playback starts, so playback does not begin at a stale level.
			if (true == IsReady)
			{
				// 再生順序を修正wrapper.Playの実行前に2つのコントロールのボリュームをそろえる
				setQtVolume(_volumeControl.getVolume(_playingTime, _originalVolume));
				axQTControl.Movie.Play(1.0);
				_updateTimer.Start();
			}
		}

		/// <summary>
		/// 保有しているQTWrapperコントロールの再生を停止する
		/// </summary>
		internal void Stop()
		{
			// When not ready, only the zap flag is cleared, and no event is raised.
			if (true == IsReady)
			{
				_updateTimer.Stop();
				if (null != axQTControl.Movie)
				{
					axQTControl.Movie.Stop();
					// Rewinding means the next Play starts from the beginning.
					axQTControl.Movie.Time = 0;
				}

				_playingTime = 0;
				// Clearing the fade brings the volume back to the plain user volume, or to the
				// muted level.
				resetVolumeFade(_playingTime, _originalVolume);
				// 現在の再生ポジションを0で発射
				CurrentPositionChangedEvent(0);
			}
			_IsZapPlay = false;
		}

		/// <summary>
		/// QTWrapperコントロールの再生を一時停止する。
		/// </summary>
		internal void Pause()
		{
			if (true == IsReady)
			{
				// Unlike Stop, the position and the zap flag are kept, so Play continues from the
				// same place.
				_updateTimer.Stop();
				axQTControl.Movie.Pause();
			}
		}

		/// <summary>
		/// ZappingPlayを行う
		/// </summary>
		internal void ZapPlay()
		{
			if (true == IsReady)
			{
				// Replays the zap window that was last stored, by passing the saved values through
				// the overload below.
				ZapPlay(_zapTime, _zapPlaybackTime);
			}
		}

		/// <summary>
		/// ZappingPlayを行う
		/// </summary>
		/// <param name="zapTime">開始時間</param>
		/// <param name="zapPlaybackTime">ZapPlay時間(0=無効)</param>
		internal void ZapPlay(int zapTime, int zapPlaybackTime)
		{
			if (true == IsReady)
			{
				// A negative argument keeps the stored value.
				if (0 <= zapTime)
				{
					_zapTime = zapTime;
				}
				if (0 <= zapPlaybackTime)
				{
					_zapPlaybackTime = zapPlaybackTime;
				}
				if (true == IsReady)
				{
					// ZapPlayで表示のPlayTimeを更新
					_playingTime = (uint)(_zapTime * 1000);

					// ボリューム操作は開始/終了時間と現在時間と有効ボリュームを設定して、内部で自動設定可能なように改造。
					initializeVolumeFade((uint)_zapTime * 1000, (uint)_zapPlaybackTime * 1000, _playingTime, _originalVolume);
					// The fade has to be set up before seeking and playing, so the first audible
					// sample is already at the fade volume.
					SetSeekTime(_zapTime);
					axQTControl.Movie.Play(1.0);	// 等速再生

					// The flag is set only after playback starts, and from then on each tick
					// checks the end of the window.
					_IsZapPlay = true;
					_updateTimer.Start();
				}
			}
		}

		/// <summary>
		/// Arms the fade over a millisecond window and applies the volume for currentTime straight
		/// away.
		/// </summary>
		private void initializeVolumeFade(uint startTime, uint durationTime, uint currentTime, uint volume)
		{
			_volumeControl.startFade(startTime, durationTime, volume);
			setQtVolume(_volumeControl.getVolume(currentTime));
		}

		/// <summary>
		/// Turns the fade off and applies the volume that the volume control derives from volume at
		/// currentTime.
		/// </summary>
		private void resetVolumeFade(uint currentTime, uint volume)
		{
			_volumeControl.resetFade();
			setQtVolume(_volumeControl.getVolume(currentTime, volume));
		}

		public bool IsZapPlay
		{
			get
			{
				return _IsZapPlay;
			}
			// Setting the flag only arms or clears the fade; it does not seek or start playback.
			set
			{
				if (value)
				{
					initializeVolumeFade((uint)_zapTime * 1000, (uint)_zapPlaybackTime * 1000, _playingTime, _originalVolume);
				}
				else
				{
					resetVolumeFade(_playingTime, _originalVolume);
				}
				_IsZapPlay = value;
			}
		}

		/// <summary>
		/// リセット（ムーブ削除、パスリセット等）
		/// </summary>
		public void Reset()
		{
			// Stop runs first, which raises a position event of 0 when ready, and then UserStop is
			// raised even if nothing was playing.
			if (IsAvailable)
			{
				_updateTimer.Stop();
				Stop();
				StopMusicPlaybackEvent(PlaybackStopState.UserStop, null);
				// Both URLs are cleared so neither control keeps a movie. After this, SetFileInfo
				// is needed again before playback.
				_qtSound.URL = string.Empty;
				_qtVideo.URL = string.Empty;
				IsReady = false;
			}
		}

		/// <summary>
		/// ZapTimeを変更する。ZapPlayed中の場合は現在のVolumeから下げるように移行する。
		/// ZapPlay中の場合は現在のVolumeからフェイド処理を再度行うので
		/// ZapTimeを変更する場合(ZapTimeの詳細画面が表示された場合)は、
		/// 本処理を呼び出して本メソッドを再度呼び出すしか、フェイド処理を無効にする
		/// 方法は存在しない。
		/// </summary>
		/// <param name="zapTime"></param>
		internal void ChangeZapTime(int zapTime, int zapPlaybackTime)
		{
			ResetFadeInOutVolume();
			// Unlike ZapPlay, these values are stored without a sign check, and the playback
			// position is not moved.
			_zapTime = zapTime;
			_zapPlaybackTime = zapPlaybackTime;
			// _IsZapPlay == true であれば次のようにしなければならない。
			if (_IsZapPlay)
			{
				initializeVolumeFade((uint)zapTime * 1000, (uint)zapPlaybackTime * 1000, _playingTime, _originalVolume);
			}
		}

		internal int Volume
		{
			get
			{
				return (int)_originalVolume;
            }
			set
			{
				// Clamps to 0 to 100: 150 is stored as 100 and -5 as 0. The value is then applied
				// straight away, through the fade or mute state.
				if (value > 100)
				{
					_originalVolume = 100;
				}
				else if (value < 0)
				{
					_originalVolume = 0;
				}
				else
				{
					_originalVolume = (uint)value;
				}
				setQtVolume(_volumeControl.getVolume(_playingTime, _originalVolume));
			}
		}

        internal bool VolumeMute
        {
            get
            {
                return _volumeControl.IsMute;
            }
            set
            {
                // When not ready, the setter does nothing, so the mute state is not recorded
                // either.
                if (IsReady)
                {
                    _volumeControl.IsMute = value;
                    setQtVolume(_volumeControl.getVolume(_playingTime, _originalVolume));
                }
            }
        }

		/// <summary>
		/// 再生位置
		/// </summary>
		internal int SeekTime
		{
			set
			{
				if (IsReady)
				{
					// Values past the duration clamp to it: with a duration of 200, setting 250
					// seeks to 200, and the fade position becomes 200000 ms.
					uint playtime = (uint)_duration;
					if (_duration < value)
					{
						SetSeekTime(_duration);
					}
					else
					{
						SetSeekTime(value);
						playtime = (uint)value;
					}
					_playingTime = playtime * 1000;
				}
			}
		}
		#endregion

        #region private method.
        /// <summary>
        /// Qtの時間をmSec単位に変換します
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private uint transQtMovieTimeToMsec(float qtTime, float scale)
        {
            // Returns 0 when the time scale is 0, so the division by the time scale is skipped in
            // that case.
            if (0 == scale)
            {
                return 0;
            }
            return (uint)(qtTime / (scale / 1000d));
        }
		#endregion

		#region public method
		/// <summary>
		/// 本クラス初期化前に呼び出して必要な設定を行うこと
		/// </summary>
		/// <param name="zapTime">Zap再生開始位置(msエントリ用)</param>
		/// <param name="zapPlaybackTime">Zap再生時間(msエントリ用)</param>
		public bool SetFileInfo(string filePath, int zapTime, int zapPlaybackTime, int duration)
		{
			// A null path, or an unavailable QuickTime, returns false and leaves the zap values
			// unchanged.
			bool ret = false;
			if (true == IsAvailable)
			{
				if (filePath != null)
				{
					// Zap values are stored before loading, so they stay in place even when
					// loading fails.
					_zapTime = zapTime;
					_zapPlaybackTime = zapPlaybackTime;
					ret = GetMediaInfo(filePath, duration);
				}
			}
			return ret;
		}

		public void ResetFadeInOutVolume()
		{
			return;
		}
		#endregion
	}
    /// <summary>
    /// Adapter class which captures the subset of AxQTControl
    /// that we use.
    /// </summary>
    class QuickTimeControlSubsetAdapter : IQTControlProxy
    {
        /// <summary>
        /// The wrapped control; Attach and Detach swap it, and every member below uses it under the
        /// shared lock.
        /// </summary>
        private AxQTOControlLib.AxQTControl _qt = null;

        public QuickTimeControlSubsetAdapter()
            : base()
        {
        }

        public QuickTimeControlSubsetAdapter(AxQTOControlLib.AxQTControl qt)
            : base()
        {
            Attach(qt);
        }

        /// <summary>
        /// Returns the control that was attached before, so the caller can restore it later.
        /// </summary>
        public AxQTOControlLib.AxQTControl Attach(AxQTOControlLib.AxQTControl qt)
        {
            AxQTOControlLib.AxQTControl result = _qt;
            _qt = qt;
            return result;
        }

        public AxQTOControlLib.AxQTControl Detach()
        {
            AxQTOControlLib.AxQTControl result = _qt;
            _qt = null;
            return result;
        }
        #region IQTControlProxy メンバ

        public int QuickTimeInitialize()
        {
            int ret;
            // Each call runs inside a trace scope and holds QTMLWrapper.LockObject, so calls from
            // different threads never reach the control at the same time.
            using (QTTrace.AutoTrace())
            {
                lock (QTMLWrapper.LockObject)
                {
                    ret = _qt.QuickTimeInitialize();
                }
            }
            return ret;
        }

        public int QuickTimeInitialize(object initOptions, object initFlags)
        {
            int ret;
            using (QTTrace.AutoTrace())
            {
                lock (QTMLWrapper.LockObject)
                {
                    ret = _qt.QuickTimeInitialize(initOptions, initFlags);
                }
            }
            return ret;
        }

        public event AxQTOControlLib._IQTControlEvents_QTEventEventHandler QTEvent
        {
            add
            {
                using (QTTrace.AutoTrace())
                {
                    lock (QTMLWrapper.LockObject)
                    {
                        _qt.QTEvent += value;
                    }
                }
            }
            remove
            {
                using (QTTrace.AutoTrace())
                {
                    lock (QTMLWrapper.LockObject)
                    {
                        _qt.QTEvent -= value;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the movie object the same locking as the control; every member locks, and most
        /// also run inside a trace scope.
        /// </summary>
        private class MovieAdapter : IQTMovieProxy
        {
            private class EventListenerAdapter : IQTEventListenersProxy
            {
                private readonly QTOLibrary.QTEventListeners _el;
                public EventListenerAdapter(QTOLibrary.QTEventListeners el)
                {
                    _el = el;
                }
                #region IQTEventListenersProxy メンバ

                public void Add(QTOLibrary.QTEventClassesEnum eventClass, QTOLibrary.QTEventIDsEnum eventID, object flags, object context)
                {
                    using (QTTrace.AutoTrace())
                    {
                        lock (QTMLWrapper.LockObject)
                        {
                            _el.Add(eventClass, eventID, flags, context);
                        }
                    }
                }

                #endregion
            }

            private readonly QTOLibrary.QTMovie _mv;
            private readonly EventListenerAdapter _ela;
            public MovieAdapter(QTOLibrary.QTMovie mv)
            {
                _mv = mv;
                // The listener adapter is built once for each movie, so EventListeners always
                // returns the same instance.
                _ela = new EventListenerAdapter(_mv.EventListeners);
            }

            #region IQTMovieProxy メンバ

            /// <summary>
            /// Present only to fill the proxy interface, so these do nothing.
            /// </summary>
            public void BeginInit()
            {
            }

            public void EndInit()
            {
            }

            public int Time
            {
                get
                {
                    int ret;
                    // The timer reads Time and TimeScale on every tick, and these two getters only
                    // lock, without a trace scope.
                    lock (QTMLWrapper.LockObject)
                    {
                        ret = _mv.Time;
                    }
                    return ret;
                }
                set
                {
                    using (QTTrace.AutoTrace())
                    {
                        lock (QTMLWrapper.LockObject)
                        {
                            _mv.Time = value;
                        }
                    }
                }
            }

            public int Duration
            {
                get
                {
                    int ret;
                    using (QTTrace.AutoTrace())
                    {
                        lock (QTMLWrapper.LockObject)
                        {
                            ret = _mv.Duration;
                        }
                    }
                    return ret;
                }
            }

            public int TimeScale
            {
                get
                {
                    int ret;
                    lock (QTMLWrapper.LockObject)
                    {
                        ret = _mv.TimeScale;
                    }
                    return ret;
                }
            }

            public float AudioVolume
            {
                get
                {
                    float ret;
                    using (QTTrace.AutoTrace())
                    {
                        lock (QTMLWrapper.LockObject)
                        {
                            ret = _mv.AudioVolume;
                        }
                    }
                    return ret;
                }
                set
                {
                    using (QTTrace.AutoTrace())
                    {
                        lock (QTMLWrapper.LockObject)
                        {
                            _mv.AudioVolume = value;
                        }
                    }
                }
            }

            public void Play(object movieRate)
            {
                using (QTTrace.AutoTrace())
                {
                    lock (QTMLWrapper.LockObject)
                    {
                        _mv.Play(movieRate);
                    }
                }
            }

            public void Stop()
            {
                using (QTTrace.AutoTrace())
                {
                    lock (QTMLWrapper.LockObject)
                    {
                        _mv.Stop();
                    }
                }
            }

            public void Pause()
            {
                using (QTTrace.AutoTrace())
                {
                    lock (QTMLWrapper.LockObject)
                    {
                        _mv.Pause();
                    }
                }
            }

            public bool AudioMute
            {
                get
                {
                    bool ret;
                    using (QTTrace.AutoTrace())
                    {
                        lock (QTMLWrapper.LockObject)
                        {
                            ret = _mv.AudioMute;
                        }
                    }
                    return ret;
                }
                set
                {
                    using (QTTrace.AutoTrace())
                    {
                        lock (QTMLWrapper.LockObject)
                        {
                            _mv.AudioMute = value;
                        }
                    }
                }
            }

            public IQTEventListenersProxy EventListeners
            {
                get
                {
                    return _ela;
                }
            }

            #endregion
        }

        /// <summary>
        /// Cache of the movie adapter. It is rebuilt only after the URL setter clears it.
        /// </summary>
        private MovieAdapter _cashedMovie;
        public IQTMovieProxy Movie
        {
            get
            {
                // A null movie is not cached, so the next read asks the control again.
                if (null == _cashedMovie)
                {
                    QTOLibrary.QTMovie mv;
                    lock (QTMLWrapper.LockObject)
                    {
                        mv = _qt.Movie;

                        if (null != mv)
                        {
                            _cashedMovie = new MovieAdapter(mv);
                        }
                    }
                }
                return _cashedMovie;
            }
        }

        public string URL
        {
            get
            {
                string ret;
                using (QTTrace.AutoTrace())
                {
                    // Using instance '_qt' on another thread can throw
                    // AccessViolationException. In order to avoid this,
                    // I decided to protect it by exclusive control. 
                    lock (QTMLWrapper.LockObject)
                    {
                        ret = _qt.URL;
                    }
                }

                return ret;
            }
            set
            {
                using (QTTrace.AutoTrace())
                {
                    // Clearing the cache makes sure the next Movie read wraps the newly loaded
                    // movie rather than the old one.
                    _cashedMovie = null;

                    // Using instance '_qt' on another thread can throw
                    // AccessViolationException. In order to avoid this,
                    // I decided to protect it by exclusive control. 
                    lock (QTMLWrapper.LockObject)
                    {
                        _qt.URL = value;
                    }
                }
            }
        }

        public string Version
        {
            get
            {
                string ret;
                using (QTTrace.AutoTrace())
                {
                    // Using instance '_qt' on another thread can throw
                    // AccessViolationException. In order to avoid this,
                    // I decided to protect it by exclusive control. 
                    lock (QTMLWrapper.LockObject)
                    {
                        ret = _qt.Version;
                    }
                }
                return ret;
            }
        }

        public int QuickTimeVersion
        {
            get
            {
                int ret;
                using (QTTrace.AutoTrace())
                {
                    // Using instance '_qt' on another thread can throw
                    // AccessViolationException. In order to avoid this,
                    // I decided to protect it by exclusive control. 
                    lock (QTMLWrapper.LockObject)
                    {
                        ret = _qt.QuickTimeVersion;
                    }
                }

                return ret;
            }
        }

        #endregion
    }
}
