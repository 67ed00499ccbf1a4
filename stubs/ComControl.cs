// stand-in for the COM host control and the Flash Player control that its ProgID names (a renderer):
// it keeps the properties it is given, paints itself in bgcolor with the movie's file name,
// and plays a movie of its own plain form (see README.md), one line a frame, four frames a second.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Odyssey.CFCOM
{
	[Flags]
	public enum InvokeFlags
	{
		DISPATCH_METHOD = 1,
		DISPATCH_PROPERTYGET = 2,
		DISPATCH_PROPERTYPUT = 4,
		DISPATCH_PROPERTYPUTREF = 8
	}

	public delegate void ComEventHandler(object sender, ComEventArgs e);

	public class ComEventArgs : EventArgs
	{
		public ComEventArgs(string name, object[] parameters)
		{
			this.Name = name;
			this.Parameters = parameters;
		}

		public string Name { get; private set; }
		public object[] Parameters { get; private set; }
	}

	public class ComException : Exception
	{
		public ComException(string message) : base(message)
		{
		}
	}

	public class ComControl : Control
	{
		private Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private Dictionary<string, string> variables = new Dictionary<string, string>();
		private Timer timer = new Timer();
		private string[] frames = new string[0];
		private int frame;

		public event ComEventHandler ComEvent;

		public ComControl()
		{
			this.timer.Interval = 250;
			this.timer.Tick += new EventHandler(this.timer_Tick);
		}

		public string ProgID { get; set; }

		public static void AddLicense(string key)
		{
			// the stand-in is not the licensed component: it checks no key
		}

		public object Invoke(string name, InvokeFlags flags, params object[] args)
		{
			object value;
			if (string.Compare(name, "GetVariable", true) == 0)
			{
				string variable;
				if (!this.variables.TryGetValue((string)args[0], out variable))
				{
					throw new ComException("the movie holds no variable " + args[0]);
				}
				return variable;
			}
			if (string.Compare(name, "SetVariable", true) == 0)
			{
				this.variables[(string)args[0]] = (string)args[1];
				return null;
			}
			if ((flags & (InvokeFlags.DISPATCH_PROPERTYPUT | InvokeFlags.DISPATCH_PROPERTYPUTREF)) != 0)
			{
				this.properties[name] = args[0];
				if (string.Compare(name, "movie", true) == 0)
				{
					this.Play((string)args[0]);
				}
				this.Invalidate();
				return null;
			}
			if ((flags & InvokeFlags.DISPATCH_PROPERTYGET) != 0 && this.properties.TryGetValue(name, out value))
			{
				return value;
			}
			throw new ComException("unknown name " + name);
		}

		private void Play(string url)
		{
			try
			{
				this.frames = File.ReadAllLines(new Uri(url).LocalPath);
			}
			catch (Exception)
			{
				// a movie that can't be read is empty
				this.frames = new string[0];
			}
			this.frame = 0;
			this.timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (this.frame >= this.frames.Length)
			{
				// after the last frame the movie stops
				this.timer.Stop();
				return;
			}
			string line = this.frames[this.frame++];
			int space = line.IndexOf(' ');
			string word = space < 0 ? line : line.Substring(0, space);
			int equals = word.IndexOf('=');
			if (equals >= 0)
			{
				// NAME=VALUE sets a movie variable
				this.variables[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
			else if (word.Length > 0 && this.ComEvent != null)
			{
				// an FSCommand: the movie waits until the player has answered it
				this.timer.Stop();
				this.ComEvent(this, new ComEventArgs("FSCommand", new object[] { word, space < 0 ? "" : line.Substring(space + 1) }));
				if (!this.IsDisposed)
				{
					this.timer.Start();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			object color, movie;
			int rgb = 0xFFFFFF;
			if (this.properties.TryGetValue("bgcolor", out color))
			{
				rgb = int.Parse((string)color, NumberStyles.HexNumber);
			}
			e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(rgb)));
			if (this.properties.TryGetValue("movie", out movie))
			{
				// the file name in the colour that stands out from the background
				using (Brush text = new SolidBrush(Color.FromArgb(255, Color.FromArgb(rgb ^ 0xFFFFFF))))
				{
					e.Graphics.DrawString(Path.GetFileName((string)movie), this.Font, text, 4, 4);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
