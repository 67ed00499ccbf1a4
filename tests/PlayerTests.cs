/*
 * Checks the launcher and the player form against the flash control, the keyboard, the menu and
 * the splash sound. Get reads back a property the player put on the flash control, and each player
 * test finds the single flash control among the player's controls.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Odyssey.CFCOM;
using Xunit;

namespace FlashAnyplace.Tests
{
	public class PlayerTests
	{
		private static object Get(ComControl flash, string name)
		{
			// DISPATCH_PROPERTYGET on a property never put throws ComException, so a setting the
			// player skipped fails the test.
			return flash.Invoke(name, InvokeFlags.DISPATCH_PROPERTYGET);
		}

		[Fact]
		public void LauncherOpensThePlayerThatAppTxtDescribes()
		{
			using (frmFlashAnyplace launcher = new frmFlashAnyplace())
			{
				launcher.Show();
				using (frmFlashAnyplacePlayer player = Application.OpenForms.OfType<frmFlashAnyplacePlayer>().Single())
				{
					Assert.Equal("FlashAnyplace", player.Text);
					// Title, bounds and movie are expected from the launcher's settings, with the
					// movie given as a file: URL to swf.swf beside the test assembly.
					Assert.Equal(new Rectangle(10, 10, 320, 240), player.Bounds);
					string beside = Path.GetDirectoryName(typeof(frmFlashAnyplace).Assembly.Location);
					Assert.Equal("file://" + Path.Combine(beside, "swf.swf"), Get(player.Controls.OfType<ComControl>().Single(), "movie"));
					// the launcher hides as the program does it: shrunk to the smallest window mono allows
					Assert.True(launcher.Width <= 2 && launcher.Height <= 2);
				}
			}
		}

		[Fact]
		public void PlayerHandsTheFlashControlItsSettings()
		{
			using (frmFlashAnyplacePlayer player = new frmFlashAnyplacePlayer(new Form(), "file:///none/swf.swf", "al", "ef", "0", "1", "FF0000", "caption", "0"))
			{
				player.Show();
				ComControl flash = player.Controls.OfType<ComControl>().Single();
				// The short arguments al and ef come back as AutoLow and ExactFit, and 0 and 1 as
				// loop false and menu true.
				Assert.Equal("AutoLow", Get(flash, "quality"));
				Assert.Equal("ExactFit", Get(flash, "scale"));
				Assert.Equal(false, Get(flash, "loop"));
				Assert.Equal(true, Get(flash, "menu"));
				Assert.Equal("FF0000", Get(flash, "bgcolor"));
				Assert.Equal("file:///none/swf.swf", Get(flash, "movie"));
				Assert.Equal(player.Size, flash.Size);
			}
		}

		[Fact]
		public void KeyboardShrinksTheFlashControlAndHidingGivesItBack()
		{
			// The last argument 1 opens the player with the keyboard up, which takes the bottom 80
			// pixels, so the flash control starts 80 short of the form.
			using (frmFlashAnyplacePlayer player = new frmFlashAnyplacePlayer(new Form(), "", "hi", "sa", "1", "1", "FFFFFF", "caption", "1"))
			{
				player.Show();
				ComControl flash = player.Controls.OfType<ComControl>().Single();
				MenuItem file = player.Menu.MenuItems[0];
				Assert.Equal(player.Height - 80, flash.Height);
				file.MenuItems[0].PerformClick();
				Assert.Equal(player.Height, flash.Height);
				file.MenuItems[1].PerformClick();
				Assert.Equal(player.Height - 80, flash.Height);
			}
		}

		[Fact]
		public void ExitClosesThePlayer()
		{
			// No using block: the third File item disposes the player at once.
			frmFlashAnyplacePlayer player = new frmFlashAnyplacePlayer(new Form(), "", "hi", "sa", "1", "1", "FFFFFF", "caption", "0");
			player.Show();
			player.Menu.MenuItems[0].MenuItems[2].PerformClick();
			Assert.True(player.IsDisposed);
		}

		[Fact]
		public void SplashSoundPlaysAWaveFileAndPassesOverAMissingOne()
		{
			string wave = Path.GetTempFileName();
			File.WriteAllBytes(wave, new byte[] { (byte)'R', (byte)'I', (byte)'F', (byte)'F', 4, 0, 0, 0, (byte)'W', (byte)'A', (byte)'V', (byte)'E' });
			frmFlashAnyplace.Sound.Play(wave);
			// The test passes if neither call throws, the second naming a file that does not
			// exist.
			frmFlashAnyplace.Sound.Play(wave + ".missing");
		}
	}
}
