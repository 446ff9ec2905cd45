/*
 * Exercises QTWrapper on a live AxQTControl and checks the VolumeControl fade arithmetic. Each
 * QTWrapper test gets a fresh wrapper and records every position and stop state it raises;
 * assertions inspect these lists after waiting with Media.PumpUntil. Movie time and duration
 * figures use 600 units per second, as the 1 and 2 second files giving 600 and 1200 show.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using Zalnodor.Music.Player;
using Zalnodor.Music.Types;

namespace Zalnodor.Tests
{
	public class QTWrapperTests : IDisposable
	{
		private readonly AxQTOControlLib.AxQTControl video = new AxQTOControlLib.AxQTControl();
		private readonly QTWrapper wrapper;
		private readonly List<int> positions = new List<int>();
		private readonly List<PlaybackStopState> stops = new List<PlaybackStopState>();

		public QTWrapperTests()
		{
			// VideoControl is static, so each test instance overwrites it with its own control
			// before building the wrapper.
			QTWrapper.VideoControl = video;
			wrapper = new QTWrapper();
			wrapper.OnCurrentPositionChanged += (sender, e) => positions.Add(e.CurrentPosition);
			wrapper.OnStopMusicPlayback += (sender, e) => stops.Add(e.State);
		}

		public void Dispose()
		{
			wrapper.Dispose();
			video.Dispose();
		}

		[Fact]
		public void SetFileInfo_OpensEachWavAndRefusesAMissingOrForeignFile()
		{
			Assert.True(wrapper.IsAvailable);
			Assert.True(wrapper.SetFileInfo(Media.WriteWav(1), 0, 0, 1));
			Assert.Equal(600, wrapper.axQTControl.Movie.Duration);
			// A second file must not play the first one's cached movie.
			Assert.True(wrapper.SetFileInfo(Media.WriteWav(2), 0, 0, 2));
			Assert.Equal(1200, wrapper.axQTControl.Movie.Duration);

			// A missing path and a plain text file both return false, and the Play that follows
			// must then report no position at all.
			Assert.False(wrapper.SetFileInfo(Path.Combine(Path.GetTempPath(), "missing.wav"), 0, 0, 1));
			string text = Path.GetTempFileName();
			System.IO.File.WriteAllText(text, "not a wave file");
			Assert.False(wrapper.SetFileInfo(text, 0, 0, 1));
			wrapper.Play();
			Assert.Empty(positions);
		}

		[Fact]
		public void Play_ReportsPositionsAndTheEndRaisesMediaEnded()
		{
			wrapper.SetFileInfo(Media.WriteWav(1.5), 0, 0, 2);
			wrapper.Play();

			Assert.True(Media.PumpUntil(() => stops.Count > 0, 5000));
			Assert.Equal(PlaybackStopState.MediaEnded, Assert.Single(stops));
			Assert.Contains(1, positions);
			// At the end the last reported position is 0 and the movie time is rewound to 0.
			Assert.Equal(0, positions.Last());
			Assert.Equal(0, wrapper.axQTControl.Movie.Time);
		}

		[Fact]
		public void ZapPlay_EndsAfterItsLengthWithTheVolumeRisingThenFalling()
		{
			wrapper.SetFileInfo(Media.WriteWav(5), 0, 0, 5);
			wrapper.Volume = 100;
			List<float> volumes = new List<float>();
			Stopwatch clock = Stopwatch.StartNew();
			wrapper.ZapPlay(1, 1);

			Assert.True(wrapper.IsZapPlay);
			// AudioVolume is sampled on each pump until the first stop arrives, so the list holds
			// only values from the snippet itself.
			Assert.True(Media.PumpUntil(() => stops.Count > 0, 5000, () => { if (stops.Count == 0) volumes.Add(wrapper.axQTControl.Movie.AudioVolume); }));
			Assert.Equal(PlaybackStopState.MediaEnded, Assert.Single(stops));
			// Starting at 1 with length 1 on a 5 second file, the stop must come after at least
			// 1000 ms and well before the file's own end.
			Assert.InRange(clock.ElapsedMilliseconds, 1000, 3000);
			Assert.False(wrapper.IsZapPlay);

			// Samples on both sides of the loudest one must include quieter nonzero values, which
			// shows a rise and a fall. Afterwards the volume is back at 100, that is 1f.
			int peak = volumes.IndexOf(volumes.Max());
			Assert.Contains(volumes.Take(peak), v => v > 0 && v < volumes[peak]);
			Assert.Contains(volumes.Skip(peak), v => v > 0 && v < volumes[peak]);
			Assert.Equal(1f, wrapper.axQTControl.Movie.AudioVolume);

			// Negative arguments keep the stored start and length, and the fade with them.
			stops.Clear();
			volumes.Clear();
			wrapper.ZapPlay(-1, -1);
			Assert.True(Media.PumpUntil(() => stops.Count > 0, 5000, () => { if (stops.Count == 0) volumes.Add(wrapper.axQTControl.Movie.AudioVolume); }));
			Assert.Contains(volumes, v => v > 0);
		}

		[Fact]
		public void AMovieFile_GoesToTheVideoControl_AndAnAudioFileTakesItBack()
		{
			string movie = Media.WriteWav(1, ".MOV");
			Assert.True(wrapper.SetFileInfo(movie, 0, 0, 1));
			Assert.Equal(movie, video.URL);
			Assert.NotNull(video.Movie);

			Assert.True(wrapper.SetFileInfo(Media.WriteWav(1), 0, 0, 1));
			Assert.Equal(string.Empty, video.URL);
			Assert.Null(video.Movie);
		}

		[Fact]
		public void Reset_RaisesUserStopAndUnloads()
		{
			wrapper.SetFileInfo(Media.WriteWav(1), 0, 0, 1);
			wrapper.Play();
			wrapper.Reset();

			Assert.Equal(PlaybackStopState.UserStop, Assert.Single(stops));
			Assert.Equal(string.Empty, wrapper.axQTControl.URL);
		}

		[Fact]
		public void SeekTimeAndVolume_HoldToTheirRanges()
		{
			wrapper.SetFileInfo(Media.WriteWav(3), 0, 0, 2);
			wrapper.SeekTime = 1;
			Assert.Equal(600, wrapper.axQTControl.Movie.Time);
			wrapper.SeekTime = 10;
			// The cap is the last SetFileInfo argument, 2 seconds or 1200 units, not the WriteWav
			// argument of 3.
			Assert.Equal(1200, wrapper.axQTControl.Movie.Time);

			// Volume is clamped to 0..100 and AudioVolume is that value divided by 100. Muting
			// gives 0, and unmuting restores 0.5 from the kept volume of 50.
			wrapper.Volume = 150;
			Assert.Equal(100, wrapper.Volume);
			Assert.Equal(1f, wrapper.axQTControl.Movie.AudioVolume);
			wrapper.Volume = -5;
			Assert.Equal(0, wrapper.Volume);
			Assert.Equal(0f, wrapper.axQTControl.Movie.AudioVolume);

			wrapper.Volume = 50;
			wrapper.VolumeMute = true;
			Assert.Equal(0f, wrapper.axQTControl.Movie.AudioVolume);
			wrapper.VolumeMute = false;
			Assert.Equal(0.5f, wrapper.axQTControl.Movie.AudioVolume);
		}
	}

	public class VolumeControlTests
	{
		[Fact]
		public void WithoutAFade_ItAnswersTheLevel_AndMutedZero()
		{
			VolumeControl control = new VolumeControl();
			Assert.Equal(80u, control.getVolume(5000, 80));
			// Without a level argument, the last level passed, 80, is returned.
			Assert.Equal(80u, control.getVolume(0));
			Assert.False(control.isStart(5000));
			control.IsMute = true;
			Assert.Equal(0u, control.getVolume(5000, 80));
		}

		[Fact]
		public void AFade_IsSilentOutsideItsWindow_AndRisesAndFallsOverTwoSeconds()
		{
			VolumeControl control = new VolumeControl();
			// The window runs from 10000 to 40000 ms, start plus 30000. It reads 0 before the
			// start, then rises linearly for 2000 ms, so 11000 gives 50. It holds 100 until 38000,
			// then falls over 2000 ms to 0 at 40000.
			control.startFade(10000, 30000, 100);

			Assert.Equal(0u, control.getVolume(9999));
			Assert.False(control.isStart(9999));
			Assert.True(control.isStart(10000));
			Assert.Equal(0u, control.getVolume(10000));
			Assert.True(control.isFading());
			Assert.Equal(50u, control.getVolume(11000));
			Assert.Equal(100u, control.getVolume(12000));
			Assert.False(control.isFading());
			Assert.Equal(100u, control.getVolume(38000));
			Assert.Equal(50u, control.getVolume(39000));
			Assert.True(control.isFading());
			Assert.Equal(0u, control.getVolume(40000));
			Assert.False(control.isFading());

			// resetFade drops the window, so the plain level returns even at 40000.
			control.resetFade();
			Assert.Equal(100u, control.getVolume(40000));
		}

		[Fact]
		public void AShortFade_RisesAndFallsOverHalfItsWindowEach()
		{
			VolumeControl control = new VolumeControl();
			// A 1000 ms window cannot fit two 2000 ms ramps, so each ramp takes half of it: 250
			// gives 50, 500 gives 100, and 750 gives 50 again.
			control.startFade(0, 1000, 100);

			Assert.Equal(50u, control.getVolume(250));
			Assert.Equal(100u, control.getVolume(500));
			Assert.Equal(50u, control.getVolume(750));
		}
	}
}
