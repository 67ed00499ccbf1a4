using System;
using System.Drawing;
using System.Windows.Forms;
using Odyssey.CFCOM;
using Odyssey.WMPCE;
using OpenNETCF.WinAPI;


namespace FlashAnyplace
{
	/// <summary>
	/// Player form: hosts the Flash COM control, maps the short codes from app.txt to player values
	/// and answers FSCommand calls from the movie.
	/// </summary>
	public class frmFlashAnyplacePlayer : System.Windows.Forms.Form
	{
		private string flashFile;
		private string quality;
		private string scale;
		private bool loop;
		private bool menu;
		private bool enablekeyboard;
		private string backgroundColor;

		private Odyssey.CFCOM.ComControl flashPlayer;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem6;
		private Form parentForm;

		public  frmFlashAnyplacePlayer(Form ParentForm, string FlashFile, string Quality, string Scale, string Loop, string Menu, string BackgroundColor, string caption,string enablekeyboard_str)
		{
			//here we are initializing the form with Flashplayer parameters
			InitializeComponent();
			parentForm = ParentForm;
			this.flashFile = FlashFile;

			// Unknown codes leave quality and scale null and loop, menu and keyboard false.
			if(Quality == "hi") this.quality = "High";
			if(Quality == "ah") this.quality = "AutoHigh";
			if(Quality == "al") this.quality = "AutoLow";
			if(Quality == "lo") this.quality = "Low";

			if(Scale == "sa") this.scale = "ShowAll";
			if(Scale == "ef") this.scale = "ExactFit";
			if(Scale == "ns") this.scale = "NoScale";

			if(Loop == "1") this.loop = true;
			if(Loop == "0") this.loop = false;

			if(Menu == "1") this.menu = true;
			if(Menu == "0") this.menu = false;
			
			if(enablekeyboard_str == "1") this.enablekeyboard = true;
			if(enablekeyboard_str == "0") this.enablekeyboard = false;
			
			


			this.backgroundColor = BackgroundColor;
			
			//set the application title
			this.Text = caption;
			
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFlashAnyplacePlayer));
			this.flashPlayer = new Odyssey.CFCOM.ComControl();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			// 
			// flashPlayer
			// 
			this.flashPlayer.ProgID = "ShockwaveFlash.ShockwaveFlash";
			this.flashPlayer.Size = new System.Drawing.Size(256, 272);
			this.flashPlayer.ComEvent += new Odyssey.CFCOM.ComEventHandler(this.flashPlayer_ComEvent);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "doc1";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.menuItem1.MenuItems.Add(this.menuItem3);
			this.menuItem1.MenuItems.Add(this.menuItem2);
			this.menuItem1.MenuItems.Add(this.menuItem6);
			this.menuItem1.Text = "File";
			this.menuItem3.Text = "Hide Keyboard";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			this.menuItem2.Text = "Show Keyboard";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click_1);
			this.menuItem6.Text = "Exit";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			this.menuItem4.Text = "";
			this.menuItem5.Text = "";
			// 
			// frmFlashAnyplacePlayer
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ClientSize = new System.Drawing.Size(256, 293);
			this.Controls.Add(this.flashPlayer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmFlashAnyplacePlayer_Closing);
			this.Load += new System.EventHandler(this.frmFlashAnyplacePlayer_Load);
			this.Closed += new System.EventHandler(this.frmFlashAnyplacePlayer_Closed);

		}
		#endregion

		private void frmFlashAnyplacePlayer_Load(object sender, System.EventArgs e)
		{
			//here we load the flashplayer with the right settings
			//the player will fit to the window, don't change this window.
            
			flashPlayer.Width=this.Width;
            flashPlayer.Height = this.Height;

			if (enablekeyboard==true)
			{
				inputPanel1.Enabled = true;
				// The player is shortened by the panel height, e.g. 293 - 80 = 213. The Show/Hide
				// Keyboard items only subtract when the panel is off and only add back when it is
				// on, so the height returns to the same value.
				flashPlayer.Height= flashPlayer.Height-this.inputPanel1.Bounds.Height;
			}
			try
			{
				// Any failure shows its message and skips the remaining properties, movie
				// included, because movie is set last.
				flashPlayer.Invoke("quality", Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUT | Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUTREF, quality);
				flashPlayer.Invoke("bgcolor", Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUT | Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUTREF, backgroundColor);
				flashPlayer.Invoke("scale", Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUT | Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUTREF, scale);
				flashPlayer.Invoke("loop", Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUT | Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUTREF, loop);
				flashPlayer.Invoke("menu", Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUT | Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUTREF, menu);
				flashPlayer.Invoke("movie", Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUT | Odyssey.CFCOM.InvokeFlags.DISPATCH_PROPERTYPUTREF, flashFile);
				
			}
			catch(Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
			finally
			{
				//don't remote this class it is very important!!!
				//because we designed the parent form as hidden (form1), only the Player can close closed without user's demand
				parentForm.Hide();
				Cursor.Current = Cursors.Default;
				
			}

		}

		/// <summary>
		/// Closing shows the launcher again, and Closed then calls Application.Exit, so closing the
		/// player always ends the application.
		/// </summary>
		private void frmFlashAnyplacePlayer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//cleaning and display of main form (this is necessary before the application found out that closing is needed, something like this....)
			flashPlayer.Dispose();
			parentForm.Show();

	
		}

		#region FSCommand


		/// <summary>
		/// Only the first character is checked; a closing quote is not required.
		/// </summary>
		private bool isquoted(string argument)
		{
			//we are using this function to define if an argument is in quotes or not.
			//if it is, it is a plain value; if it is not, it names a flash variable.
			bool retval;
			if (argument.StartsWith("\""))
			{
				retval = true;
			}
			else
			{
				retval = false;
			}
			return retval;
		}

		/// <summary>
		/// Arguments are split on every comma, so a quoted value cannot contain one. An unquoted
		/// name is read from the movie with GetVariable, and "abc" becomes abc. An index past the
		/// argument count, or a lone quote mark, throws and is reported by the handler in
		/// flashPlayer_ComEvent.
		/// </summary>
		private string parseInarg(string args, int index)
		{
			//this function will parse the inbound variables, and it will reterieve it
			//from the flash player then it will strip the quote marks for it.
			string retval = "";
			string[] argsplitted;
			argsplitted = args.Split(',');
			//if the input is not between two quotes then it is geting back from flash
			if (isquoted(argsplitted[index]) == false)
			{
				retval = (string)flashPlayer.Invoke("GetVariable", InvokeFlags.DISPATCH_METHOD | InvokeFlags.DISPATCH_PROPERTYGET, argsplitted[index]);	
			}
			else
			{
				//stripping quote marks
				retval = argsplitted[index].Substring(1,argsplitted[index].Length-2);
			}
			return retval;			
		}

		/// <summary>
		/// The raw field is returned without trimming, so "a, b" at index 1 gives " b".
		/// </summary>
		private string parseOutarg(string args, int index)
		{
			//this function is for parsing output variables, 
			//because I need only the variable name it will give it back
			string retval = "";
			string[] argsplitted;
			argsplitted = args.Split(',');
			retval = argsplitted[index];
			return retval;
		}
		#endregion



		/// <summary>
		/// The command name is lowercased, so matching ignores case; the arguments keep their case.
		/// Each command is tested separately rather than in an else chain.
		/// </summary>
		private void flashPlayer_ComEvent(object sender, Odyssey.CFCOM.ComEventArgs e)
		{
			//this is the event handler for the FSCommand
			if (e.Name == "FSCommand")
			{
				string command = ((string)e.Parameters[0]).ToLower();
				string args = (string)e.Parameters[1];
			
				//Every Error is handeled
				try
				{
					#region FSCommand Processor: Biggest Part Of Whole Project
					//the args variable will contain the arguments or parameters of the fscommand will be like val1,val2,val3.... etc.
					//see available commands at ref.txt

					string val1,val2,val3,val4;

					#region flashstudio.prompt
					if (command == "flashstudio.prompt")
					{
						//Create the Error Window, and need some customisation, so make it yourself.
						val1 = parseInarg(args,0);
						MessageBox.Show(val1);
					}
					#endregion

					#region flashstudio.exit
					// Any first argument other than "ask" (in any case) exits without
					// confirmation.
					if (command == "flashstudio.exit")
					{

						val1 = parseInarg(args,0);
						//ask for confirm?
						if (val1.ToLower() == "ask")
						{
							if (MessageBox.Show("Are You Sure you want to Exit?", this.Text,MessageBoxButtons.YesNo , MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
							{
								this.Close();
								System.Windows.Forms.Application.Exit();
							}
						}
						else
						{
							this.Close();
							System.Windows.Forms.Application.Exit();
						}
					}
					#endregion
        
					#region flashstudio.browsefiles
					// The command name is "browsefile", singular. The first argument is a Flash
					// variable name that receives the chosen path.
					if (command == "flashstudio.browsefile")
					{
						//This is an easy file opener 
						val1 = parseOutarg(args,0);
						if (openFileDialog1.ShowDialog() == DialogResult.OK)
						{
							flashPlayer.Invoke("SetVariable", InvokeFlags.DISPATCH_METHOD | InvokeFlags.DISPATCH_PROPERTYGET, val1, openFileDialog1.FileName);
							//Requires PPC 2002!
						}
					}
					#endregion

					#region flashstudio.position
					if (command == "flashstudio.position")
					{
						//change the position of the window
						val1 = parseInarg(args,0);
						val2 = parseInarg(args,1);
						this.Left = int.Parse(val1);
						this.Top = int.Parse(val2);
					}
					#endregion

					#region flashstudio.size
					// The player is sized to the whole form, ignoring any space taken by the input
					// panel.
					if (command == "flashstudio.size")
					{
						//change the size of the window and of the player
						val1 = parseInarg(args,0);
						val2 = parseInarg(args,1);
						this.Width = int.Parse(val1);
						this.Height = int.Parse(val2);
						this.flashPlayer.Width=this.Width;
						this.flashPlayer.Height = this.Height;

					}
					#endregion

					#region flashstudio.mpload
					// Arguments are left, top, width, height and file name, in that order.
					if (command == "flashstudio.mpload")
					{
						//This plays Media Files.
						//uses Windows Media Player For Pocket PC 9.0
						val1 = parseInarg(args,0);
						val2 = parseInarg(args,1);
						val3 = parseInarg(args,2);
						val4 = parseInarg(args,3);
						string val5 = parseInarg(args,4);
						try
						{
							MediaPlayer m = new MediaPlayer();
							m.ProgID = m.ProgID;
							m.AutoStart = false;
							m.ShowControls = false;
							m.ShowStatusBar = false;
							m.ShowTracker = false;
							m.ShowAudioControls = false;
							m.ShowPositionControls = false;
							m.Left = int.Parse(val1);
							m.Top = int.Parse(val2);
							m.Width = int.Parse(val3);
							m.Height = int.Parse(val4);
							this.Controls.Add(m);
							m.BringToFront();
							m.FileName = val5;
							m.Play();
							m.BringToFront();

						}
						catch(NullReferenceException)
						{
							// A NullReferenceException is taken as a missing Media Player control;
							// other exceptions reach the outer handler.
							MessageBox.Show("The Media Player control is not installed on this Device.");
						}
					}
					#endregion

					#region flashstudio.exec
					if (command == "flashstudio.exec")
					{
						//Runs a Application, Cannot pass arguments yet.
						val1 = parseInarg(args,0);
						Core.ShellExecute(val1,"");
					}
					#endregion

					#region flashstudio.empty

					if (command == "flashstudio.empty")
					{
						//This Function can be used as a sample, because its just shows how the parsein and parseout works. If You need something to tell flash to do dont mind this function
						val1 = parseInarg(args,0);
						val2 = parseInarg(args,1);
						val3 = parseInarg(args,2);
						//of course the output part only
						val2 = parseOutarg(args,1);
					}
					#endregion

					#endregion
				}
				catch(Exception)
				{
					// Every exception, parse errors included, is reported with this
					// parameter-count message.
					MessageBox.Show("FSP Exception Handler:You have used the wrong number of parameters.");
				
				}
			}
		}

		/// <summary>
		/// Close raises Closing and Closed, and Closed exits the application.
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItem2_Click_1(object sender, System.EventArgs e)
		{
			if (!this.inputPanel1.Enabled)
			{
				this.inputPanel1.Enabled=true;
				this.flashPlayer.Height = flashPlayer.Height-this.inputPanel1.Bounds.Height;
			}
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if (this.inputPanel1.Enabled)
			{
				this.flashPlayer.Height= flashPlayer.Height+this.inputPanel1.Bounds.Height;
				this.inputPanel1.Enabled=false;
			}
		}

		private void frmFlashAnyplacePlayer_Closed(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Application.Exit();
		}
	}
}
