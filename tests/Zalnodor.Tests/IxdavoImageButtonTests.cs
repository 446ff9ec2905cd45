/*
 * Tests the image button through its protected mouse handlers and its painting. MouseButton
 * subclasses it to press the left button at (5, 5), release it at a chosen point and count
 * CheckedChange events. Painted renders the whole control into a bitmap and samples its centre
 * pixel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Zalnodor.Controls;

namespace Zalnodor.Tests
{
	public class IxdavoImageButtonTests
	{
		private class MouseButton : IxdavoImageButton
		{
			public int CheckedChanges;

			public MouseButton()
			{
				CheckedChange += (sender, e) => CheckedChanges++;
			}

			public void PressAndRelease(int releaseX, int releaseY)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, releaseX, releaseY, 0));
			}
		}

		private static Bitmap Blank(Color color)
		{
			Bitmap bitmap = new Bitmap(30, 30);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(color);
			return bitmap;
		}

		private static Color Painted(IxdavoImageButton button)
		{
			using (Bitmap bitmap = new Bitmap(button.Width, button.Height))
			{
				button.DrawToBitmap(bitmap, new Rectangle(0, 0, button.Width, button.Height));
				return bitmap.GetPixel(button.Width / 2, button.Height / 2);
			}
		}

		[Fact]
		public void AReleaseInsideAfterAPress_TogglesATwoStateButton()
		{
			MouseButton button = new MouseButton { TwoState = true };

			button.PressAndRelease(10, 10);
			Assert.True(button.Checked);
			button.PressAndRelease(10, 10);
			Assert.False(button.Checked);
			Assert.Equal(2, button.CheckedChanges);

			// None of these presses may toggle: a release far to the right, a click while
			// AllowClick is false, and a click on a one-state button. The count therefore stays at
			// 2 and Checked stays false.
			button.PressAndRelease(100, 10);
			button.AllowClick = false;
			button.PressAndRelease(10, 10);
			button.AllowClick = true;
			button.TwoState = false;
			button.PressAndRelease(10, 10);
			Assert.False(button.Checked);
			Assert.Equal(2, button.CheckedChanges);
		}

		[Fact]
		public void ItSizesToTheNormalImage_AndPaintsTheImageOfItsState()
		{
			IxdavoImageButton button = new IxdavoImageButton
			{
				UncheckedNormalImage = Blank(Color.Green),
				UncheckedInactiveImage = Blank(Color.Gray),
				CheckedNormalImage = Blank(Color.Red),
			};
			Assert.Equal(new Size(30, 30), button.Size);
			// The size follows the normal image, so setting Width is undone and it stays 30 by 30.
			button.Width = 50;
			Assert.Equal(new Size(30, 30), button.Size);

			button.Checked = true;
			// While TwoState is false, Checked alone still paints the unchecked image; the checked
			// image appears only once TwoState is true.
			Assert.Equal(Color.Green.ToArgb(), Painted(button).ToArgb());
			button.TwoState = true;
			Assert.Equal(Color.Red.ToArgb(), Painted(button).ToArgb());
			button.Checked = false;
			button.Enabled = false;
			// Disabled and unchecked, the button paints the unchecked inactive image.
			Assert.Equal(Color.Gray.ToArgb(), Painted(button).ToArgb());
		}
	}
}
