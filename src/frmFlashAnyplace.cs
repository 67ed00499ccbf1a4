using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Odyssey.CFCOM;
using OpenNETCF.WinAPI;
using System.Runtime.InteropServices;
using System.Threading;


namespace FlashAnyplace
{
	/// <summary>
	/// Launcher form: reads the '|' separated settings from the embedded app.txt, shows the
	/// optional splash, then opens the player form and stays alive hidden.
	/// </summary>
	public class frmFlashAnyplace : System.Windows.Forms.Form
	{
		private const string CFCOM_LICENSEKEY = "YOUR_CFCOM_LICENSE_KEY";
		private Microsoft.WindowsCE.Forms.InputPanel inpSIP;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		public frmFlashAnyplace()
		{
			//the new constructor will help us to initialize the component
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// This function is a C# wrapper for a PlaySound API
		/// </summary>
		public class Sound
		{
			[DllImport("coredll.dll")]
			private static extern int PlaySoundW(string lpszName, int hModule, int dwFlags);
			public static void Play(string FileName) 
			{
				//we are using the PlaySound method from a C# code.
				PlaySoundW(FileName, 0, 0); 
			} 
		}

		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFlashAnyplace));
			this.inpSIP = new Microsoft.WindowsCE.Forms.InputPanel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(1, 1);
			this.pictureBox1.Size = new System.Drawing.Size(210, 149);
			// 
			// frmFlashAnyplace
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(212, 151);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Text = "My flash Player";
			this.Load += new System.EventHandler(this.frmFlashAnyplace_Load);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			// Both licenses are added before Application.Run, so they are registered before any
			// form creates its ComControl.
			Odyssey.CFCOM.ComControl.AddLicense("YOUR_LICENSE_KEY_1");
			Odyssey.CFCOM.ComControl.AddLicense("YOUR_LICENSE_KEY_2");
			Application.Run(new frmFlashAnyplace());
		}

		private void frmFlashAnyplace_Load(object sender, System.EventArgs e)
		{
            
			string Pth;
			//get the patch of the executable
			FileInfo appdir = new FileInfo( System.Reflection.Assembly.GetExecutingAssembly().Location); 
			Pth = appdir.DirectoryName;

			//we create an assembly object to get access to the embeeded resources.
			Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			
			//we are extracting the app.txt resource from the assembly.
			System.IO.Stream str = asm.GetManifestResourceStream("solsaVel.app.txt"); 

			//we will store it as an ASCII encoded string variable.
			byte[] barray = new byte[str.Length];
			str.Read(barray, 0, barray.Length);
			string app = System.Text.Encoding.ASCII.GetString(barray, 0, barray.Length);
			str.Close();

			//split the variables from the resource string
			string[] settings = app.Split('|');

			// Settings by index: 0-3 width, height, left, top; 4 caption; 6 thin border; 7
			// maximize; 8 menu; 9 loop; 10 scale; 11 background color; 12 quality; 14 position
			// mode; 15-17 splash on, seconds, sound; 18 keyboard; 19 screen mode. Index 19 is
			// read, so app.txt needs at least 20 fields or an IndexOutOfRangeException is thrown.
			Cursor.Current = Cursors.WaitCursor;

			//we set the caption from the app.txt
			this.Text = settings[4];

			this.Text = ""; //we can not use the flashplayer title in the title !!!!!!!!!!!!!!

			//we are centering the window
			this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
			this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;

			#region for splash screen
 
			if (settings[15] == "1") // is splash screen enabled on the app.txt?
			{
				//if then we display the splash image from the patch
				this.pictureBox1.Image = new Bitmap(Path.Combine(Pth, "s.jpg"));
				//the form is mapped only after Load: hide and show it, so the splash shows now
				this.Hide();
				this.Show();
				// DoEvents lets the splash paint before Thread.Sleep blocks the UI thread.
				Application.DoEvents();

				if  (settings[17] == "1") // if playsound enabled for splash screen
				{
					//play the sound if exists
					FlashAnyplace.frmFlashAnyplace.Sound.Play(Path.Combine(Pth, "sp.wav")); 
				}
	
				// The delay is in whole seconds, so "3" waits 3000 ms; a non-numeric value throws
				// FormatException.
				Thread.Sleep(int.Parse(settings[16])*1000); //wait for the given amount of seconds
			}

			#endregion

			// swf.swf is expected next to the executable.
			string FlashFile = "file://" + Path.Combine(Pth, "swf.swf"); //here we are setting the flash patch (it can be url)
			string Quality = settings[12]; //Quality of the flash player
			string Scale = settings[10]; //scale of the flash player
			string Loop = settings[9]; //loop of the flash player
			string Menu = settings[8]; //menu property
			string BackgroundColor = settings[11]; //background color
			string caption = settings[4];
			string enablekeyboard=settings[18];

			//we create our own flashplayer form with the given parameters
			FlashAnyplace.frmFlashAnyplacePlayer fp = new frmFlashAnyplacePlayer(this, FlashFile, Quality, Scale, Loop, Menu, BackgroundColor,caption,enablekeyboard);

			//window settings (we need to hide the main form)
			this.Width = 0;
            // The launcher is shrunk to nothing instead of closed, because the player hides it on
            // load and shows it again when closing.
            this.Height = 0;


			fp.Width = int.Parse(settings[0]);
			fp.Height = int.Parse(settings[1]);
			fp.Left = int.Parse(settings[2]);
			fp.Top = int.Parse(settings[3]);
			fp.Text = settings[4];

			if (settings[7] == "1") //maximise enabled?
			{
				fp.WindowState = FormWindowState.Maximized;
			}

			if (settings[6] == "1") //thin border enabled?
			{
				fp.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			}
			
			//used to display our form.
			fp.Show();

			// Size is applied again after Show. A position mode of "0" keeps the stored Left/Top;
			// any other value centers in the working area, e.g. area width 240 and form width 200
			// give Left 20.
			fp.Width = int.Parse(settings[0]);
			fp.Height = int.Parse(settings[1]);

			if (settings[14] == "0")//position on screen property
			{
				fp.Left = int.Parse(settings[2]);
				fp.Top = int.Parse(settings[3]);
			}
			else
			{
				fp.Left = (Screen.PrimaryScreen.WorkingArea.Width - fp.Width) / 2;
				fp.Top = (Screen.PrimaryScreen.WorkingArea.Height - fp.Height) / 2;
			}

			#region for fullscreen
			// "fsc" also removes the border, control box and menu; any value other than "fsc" or
			// "max" keeps the states set above.
			if (settings[19] == "fsc") //if full screen enabled
			{
				fp.WindowState = FormWindowState.Maximized;
				fp.FormBorderStyle = FormBorderStyle.None;
                fp.ControlBox = false;
                fp.Menu = null;
			}

			if (settings[19] == "max") //if maximize is enabled
			{
				fp.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}

			#endregion
			
		}

		
	}
}
