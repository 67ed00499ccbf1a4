// stand-in for the media player control (a renderer): it plays nothing;
// once Play() is called it writes FileName on its surface, so its place shows.
using System.Drawing;
using System.Windows.Forms;

namespace Odyssey.WMPCE
{
	public class MediaPlayer : Control
	{
		private bool playing;

		public string ProgID { get; set; }
		public bool AutoStart { get; set; }
		public bool ShowControls { get; set; }
		public bool ShowStatusBar { get; set; }
		public bool ShowTracker { get; set; }
		public bool ShowAudioControls { get; set; }
		public bool ShowPositionControls { get; set; }
		public string FileName { get; set; }

		public void Play()
		{
			this.playing = true;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.playing)
			{
				e.Graphics.DrawString(this.FileName, this.Font, SystemBrushes.ControlText, 2, 2);
			}
		}
	}
}
