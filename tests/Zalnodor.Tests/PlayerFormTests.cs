/*
 * Drives PlayerForm through the program's entry point and directly. It checks that bad arguments
 * return 1 and that the play button's text follows its checked state. It also checks that the
 * button unchecks itself at the end and starts a snippet when one is given. A file that cannot be
 * opened leaves the button disabled.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Zalnodor.Tests
{
	public class PlayerFormTests
	{
		private static int Main(params string[] args)
		{
			// Invokes the assembly's entry point with the arguments wrapped as its single
			// parameter and casts the return to int, so exit codes can be asserted.
			return (int)typeof(PlayerForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
		}

		[Fact]
		public void Main_WithMissingOrMalformedArguments_ReturnsOne()
		{
			Assert.Equal(1, Main());
			Assert.Equal(1, Main("a.wav", "x"));
			Assert.Equal(1, Main("a.wav", "3", "1"));
		}

		[Fact]
		public void CheckingThePlayButton_PlaysUntilTheEndUnchecksIt()
		{
			using (PlayerForm form = new PlayerForm(Media.WriteWav(1.5), 2, 0, 0))
			{
				form.Show();
				Assert.True(form.PlayButton.Enabled);
				form.PlayButton.Checked = true;
				Assert.Equal("Stop", form.PlayButton.Text);

				// PumpUntil's result is asserted, so a form that never reaches the state fails the
				// test after 3000 rather than passing silently.
				Assert.True(Media.PumpUntil(() => form.PositionLabel.Text == "1 / 2 s", 3000));
				Assert.True(Media.PumpUntil(() => !form.PlayButton.Checked, 3000));
				Assert.Equal("Play", form.PlayButton.Text);
			}
		}

		[Fact]
		public void AZapLength_MakesTheButtonPlayTheSnippet()
		{
			using (PlayerForm form = new PlayerForm(Media.WriteWav(3), 3, 1, 1))
			{
				form.PlayButton.Checked = true;
				Assert.True(form.Player.IsZapPlay);
			}
		}

		[Fact]
		public void AFileThatCannotBeOpened_DisablesTheButton()
		{
			string missing = Path.Combine(Path.GetTempPath(), "missing.wav");
			using (PlayerForm form = new PlayerForm(missing, 2, 0, 0))
			{
				Assert.False(form.PlayButton.Enabled);
				Assert.Contains(missing, form.PositionLabel.Text);
			}
		}
	}
}
