using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FlashAnyplace;

namespace FlashAnyplace.Tests
{
	// what the tests do to the forms as a user would
	static class Forms
	{
		// pumps events until the condition holds or five seconds have passed
		public static bool Until(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(5);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}

		// answers the next modal dialog from a timer
		public static void Answer(Action<Form> answer)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (dialog != null)
				{
					timer.Dispose();
					answer(dialog);
				}
			};
			timer.Start();
		}

		// a player for a movie of the given frames, given its file: URL as the launcher does
		public static frmFlashAnyplacePlayer Play(params string[] frames)
		{
			string movie = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".swf");
			File.WriteAllLines(movie, frames);
			frmFlashAnyplacePlayer player = new frmFlashAnyplacePlayer(new Form(), "file://" + movie, "hi", "sa", "1", "1", "FFFFFF", "movie", "0");
			player.Show();
			// the flash control has read the movie
			File.Delete(movie);
			return player;
		}
	}
}
