/*
 * Checks what each flashstudio command in a movie's FSCommand lines does to the player, its
 * controls, the movie's variables and the dialogs it opens. Forms.Play writes the lines as a movie
 * that plays four lines a second, Answer closes the next modal dialog from a timer while a command
 * waits on it, and Until pumps events until the outcome shows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Odyssey.CFCOM;
using Odyssey.WMPCE;
using Xunit;

namespace FlashAnyplace.Tests
{
	public class FSCommandTests
	{
		// a private field of a form, where mono keeps what a user sees of a dialog
		private static T Field<T>(Type type, object of, string name)
		{
			// GetField returns null for a name the type lacks, so a renamed private field ends in
			// a NullReferenceException rather than a wrong value.
			return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(of);
		}

		// the text of a message box under mono
		private static string Message(Form box)
		{
			return Field<string>(box.GetType(), box, "msgbox_text");
		}

		[Fact]
		public void PositionMovesTheWindowReadingBareArgumentsFromTheMovie()
		{
			// The first line sets the movie variable px to 30 a frame ahead of the command, which
			// is expected to take the bare px for its x and the quoted 40 for its y.
			using (frmFlashAnyplacePlayer player = Forms.Play("px=30", "flashstudio.position px,\"40\""))
			{
				Assert.True(Forms.Until(() => player.Left == 30 && player.Top == 40));
			}
		}

		[Fact]
		public void SizeResizesTheWindowAndTheFlashControl()
		{
			using (frmFlashAnyplacePlayer player = Forms.Play("flashstudio.size \"300\",\"200\""))
			{
				ComControl flash = player.Controls.OfType<ComControl>().Single();
				Assert.True(Forms.Until(() => player.Width == 300 && player.Height == 200));
				// The flash control is expected to follow the form to its new size, 300 by 200.
				Assert.Equal(player.Size, flash.Size);
			}
		}

		[Fact]
		public void MploadPlacesAMediaPlayerPlayingTheFile()
		{
			using (frmFlashAnyplacePlayer player = Forms.Play("flashstudio.mpload \"5\",\"6\",\"70\",\"80\",\"clip.wmv\""))
			{
				Assert.True(Forms.Until(() => player.Controls.OfType<MediaPlayer>().Any()));
				MediaPlayer media = player.Controls.OfType<MediaPlayer>().Single();
				// The five arguments are x, y, width, height and file, so the player lands at 5,6
				// sized 70 by 80.
				Assert.Equal(new System.Drawing.Rectangle(5, 6, 70, 80), media.Bounds);
				Assert.Equal("clip.wmv", media.FileName);
			}
		}

		[Fact]
		public void ExecRunsTheProgram()
		{
			string script = Path.GetTempFileName();
			string left = script + ".done";
			// The script only touches a marker file, so the marker's existence shows the command
			// started it.
			File.WriteAllText(script, "#!/bin/sh\ntouch '" + left + "'\n");
			Process.Start("chmod", "+x " + script).WaitForExit();
			using (frmFlashAnyplacePlayer player = Forms.Play("flashstudio.exec \"" + script + "\""))
			{
				Assert.True(Forms.Until(() => File.Exists(left)));
			}
		}

		[Fact]
		public void ExitAsksThenClosesThePlayer()
		{
			string asked = null;
			// No using block: answering Yes makes the player dispose itself, which is what the
			// test waits for.
			frmFlashAnyplacePlayer player = Forms.Play("flashstudio.exit \"ask\"");
			Forms.Answer(box => { asked = Message(box); box.DialogResult = DialogResult.Yes; });
			Assert.True(Forms.Until(() => player.IsDisposed));
			Assert.Equal("Are You Sure you want to Exit?", asked);
		}

		[Fact]
		public void BrowsefileSetsTheChosenPathIntoTheNamedVariable()
		{
			string chosen = Path.GetTempFileName();
			using (frmFlashAnyplacePlayer player = Forms.Play("flashstudio.browsefile picked"))
			{
				ComControl flash = player.Controls.OfType<ComControl>().Single();
				FileDialog dialog = Field<FileDialog>(typeof(frmFlashAnyplacePlayer), player, "openFileDialog1");
				Forms.Answer(form =>
				{
					// types the path and presses Open, as a user does
					Field<ComboBox>(typeof(FileDialog), dialog, "fileNameComboBox").Text = chosen;
					Field<Button>(typeof(FileDialog), dialog, "openSaveButton").PerformClick();
				});
				Assert.True(Forms.Until(() => dialog.FileName == chosen));
				// The chosen path is expected under the name the command gave as its bare
				// argument, picked.
				Assert.True(Forms.Until(() => chosen.Equals(flash.Invoke("GetVariable", InvokeFlags.DISPATCH_METHOD, "picked"))));
			}
		}

		[Fact]
		public void PromptShowsTheQuotedArgumentAsItStands()
		{
			string shown = null;
			using (frmFlashAnyplacePlayer player = Forms.Play("flashstudio.prompt \"hello there\""))
			{
				Forms.Answer(box => { shown = Message(box); box.DialogResult = DialogResult.OK; });
				Assert.True(Forms.Until(() => shown != null));
				// The quotes around the argument are dropped and its inner space kept.
				Assert.Equal("hello there", shown);
			}
		}

		[Theory]
		[InlineData("flashstudio.empty nosuch,\"a\",\"b\"")] // a bare argument naming no variable
		[InlineData("flashstudio.position \"7\"")] // too few arguments
		public void AFailingCommandShowsTheHandlerMessageAndThePlayGoesOn(string command)
		{
			string shown = null;
			// The second line runs only if the play goes on after the failing one, so reaching 7,8
			// shows it continued past the handler's message box.
			using (frmFlashAnyplacePlayer player = Forms.Play(command, "flashstudio.position \"7\",\"8\""))
			{
				Forms.Answer(box => { shown = Message(box); box.DialogResult = DialogResult.OK; });
				Assert.True(Forms.Until(() => player.Left == 7 && player.Top == 8));
				Assert.StartsWith("FSP Exception Handler", shown);
			}
		}

		[Fact]
		public void EventsOtherThanFSCommandArePassedOver()
		{
			// An empty movie, so no FSCommand frame interferes; the test passes as long as raising
			// the other event throws nothing.
			using (frmFlashAnyplacePlayer player = Forms.Play())
			{
				ComControl flash = player.Controls.OfType<ComControl>().Single();
				// the flash control raises OnReadyStateChange with the new state as a movie loads
				Field<ComEventHandler>(typeof(ComControl), flash, "ComEvent")(flash, new ComEventArgs("OnReadyStateChange", new object[] { 4 }));
			}
		}
	}
}
