/*
 * Builds the player window and wires it to QTWrapper. The form first creates its video control and
 * stores it in the static QTWrapper.VideoControl, then creates the player, subscribes to its
 * events and loads the file with SetFileInfo. The two-state button starts playback when checked
 * and stops it when unchecked. Position events update the label, and a stop event unchecks the
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zalnodor.Controls;
using Zalnodor.Music.Player;
using Zalnodor.Music.Types;

namespace Zalnodor
{
	/// <summary>
	/// The player window: the video control above, the play/stop button and the position below.
	/// </summary>
	class PlayerForm : Form
	{
		internal readonly QTWrapper Player;
		internal readonly IxdavoImageButton PlayButton = new IxdavoImageButton();
		internal readonly Label PositionLabel = new Label();
		/// <summary>
		/// Fixed at construction; decides whether every press calls ZapPlay or Play.
		/// </summary>
		private readonly bool _isZap;

		internal PlayerForm(string filePath, int duration, int zapTime, int zapPlaybackTime)
		{
			Text = "Zalnodor";
			ClientSize = new Size(320, 300);

			AxQTOControlLib.AxQTControl video = new AxQTOControlLib.AxQTControl();
			video.Dock = DockStyle.Fill;
			Controls.Add(video);
			// VideoControl is set through the type, so it is shared: a second PlayerForm would
			// replace the control for every QTWrapper.
			QTWrapper.VideoControl = video;

			FlowLayoutPanel bar = new FlowLayoutPanel();
			bar.Dock = DockStyle.Bottom;
			bar.Height = 60;
			Controls.Add(bar);

			// Placeholder images, each a plain colour of its own so the states can be told apart.
			PlayButton.TwoState = true;
			PlayButton.RegionStyle = IxdavoImageButton.ButtonRegionStyles.Circlular;
			PlayButton.UncheckedNormalImage = Blank(Color.LightGreen, 56);
			PlayButton.UncheckedHoverImage = Blank(Color.LimeGreen, 56);
			PlayButton.UncheckedPressImage = Blank(Color.DarkGreen, 56);
			PlayButton.UncheckedInactiveImage = Blank(Color.Gray, 56);
			PlayButton.CheckedNormalImage = Blank(Color.LightSalmon, 56);
			PlayButton.CheckedHoverImage = Blank(Color.Tomato, 56);
			PlayButton.CheckedPressImage = Blank(Color.DarkRed, 56);
			PlayButton.CheckedInactiveImage = Blank(Color.DarkGray, 56);
			PlayButton.IconImage = Blank(Color.LightYellow, 16);
			PlayButton.Text = "Play";
			PlayButton.CheckedChange += new IxdavoImageButton.CheckedChangeEventHandler(PlayButton_CheckedChange);
			bar.Controls.Add(PlayButton);

			PositionLabel.AutoSize = true;
			bar.Controls.Add(PositionLabel);

			Player = new QTWrapper();
			Player.OnCurrentPositionChanged += new QTWrapper.CurrentPositionChangedEventHandler(Player_OnCurrentPositionChanged);
			Player.OnStopMusicPlayback += new QTWrapper.StopMusicPlaybackEventHandler(Player_OnStopMusicPlayback);
			Controls.Add(Player);

			// Zap mode needs a positive snippet length. For example, "a.wav 180 30 15" plays a
			// snippet, while a start time with length 0 plays the whole file.
			_isZap = zapPlaybackTime > 0;
			// If the file fails to open, the button is disabled so playback can't start. The label
			// shows the duration passed in, not a value read from the file.
			if (Player.SetFileInfo(filePath, zapTime, zapPlaybackTime, duration))
			{
				PositionLabel.Text = "0 / " + duration + " s";
			}
			else
			{
				PositionLabel.Text = "Cannot open " + filePath;
				PlayButton.Enabled = false;
			}
			Player.Volume = 100;
		}

		/// <summary>
		/// Returns a new square bitmap filled with one colour; nothing here disposes it.
		/// </summary>
		private static Bitmap Blank(Color color, int size)
		{
			Bitmap bitmap = new Bitmap(size, size);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(color);
			}
			return bitmap;
		}

		/// <summary>
		/// Branches on Checked, so it relies on the button having taken its new state before
		/// raising CheckedChange.
		/// </summary>
		private void PlayButton_CheckedChange(object sender, EventArgs e)
		{
			if (PlayButton.Checked)
			{
				PlayButton.Text = "Stop";
				if (_isZap)
					Player.ZapPlay();
				else
					Player.Play();
			}
			else
			{
				PlayButton.Text = "Play";
				Player.Stop();
			}
		}

		/// <summary>
		/// Uses the same format as the constructor's first label, e.g. "12 / 180 s".
		/// </summary>
		private void Player_OnCurrentPositionChanged(object sender, CurrentPositionChangedEventArgs e)
		{
			PositionLabel.Text = e.CurrentPosition + " / " + e.Duration + " s";
		}

		/// <summary>
		/// Ignores e.State, so a media end and a user stop both leave the button unchecked.
		/// </summary>
		private void Player_OnStopMusicPlayback(object sender, StopMusicPlaybackEventArgs e)
		{
			PlayButton.Checked = false;
		}
	}
}
