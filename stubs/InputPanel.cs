// stand-in for the Pocket PC soft keyboard (a device): it shows nothing;
// its Bounds are the keyboard's place, the bottom 80 pixels of the primary screen.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		public bool Enabled { get; set; }

		public Rectangle Bounds
		{
			get
			{
				Rectangle screen = Screen.PrimaryScreen.Bounds;
				return new Rectangle(screen.Left, screen.Bottom - 80, screen.Width, 80);
			}
		}
	}
}
