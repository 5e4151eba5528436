/*
 * A borderless, topmost overlay that never takes focus paints a number as outlined text, with the
 * current date below it when enabled, and hides itself after a set delay. Show(index) builds the
 * text, restarts the one-shot timer, repaints and shows the form. OnPaint draws the text using
 * font, color and position values from the settings. The timer tick hides the form again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VDSwitcher
{
	/// <summary>
	/// Shows the desktop number over one screen for DispDuration ms.
	/// </summary>
	public class VDSwitcher : Form
	{
		private const int WS_EX_TOOLWINDOW = 0x80;
		private const int WS_EX_NOACTIVATE = 0x8000000;

		private readonly Timer timer = new Timer();
		private string text = "";

		public VDSwitcher()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.DoubleBuffered = true;
			// The background is see-through where the system supports a transparency key.
			this.BackColor = Color.FromArgb(1, 1, 1);
			this.TransparencyKey = this.BackColor;
			// The timer stops on its first tick, so each Show gives exactly one hide.
			timer.Tick += (sender, e) =>
			{
				timer.Stop();
				this.Hide();
			};
		}

		protected override bool ShowWithoutActivation => true;

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// These styles keep the overlay out of Alt+Tab and leave focus with the current
				// window.
				cp.ExStyle |= WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
				return cp;
			}
		}

		/// <summary>
		/// Shows the 1-based number of the desktop index, and the date while DateTime is on.
		/// </summary>
		public void Show(int index)
		{
			// The index is zero-based, so index 0 displays "1".
			text = (index + 1).ToString();
			if (VDCSettings.Default.DateTime)
			{
				text += "\n" + System.DateTime.Now.ToString(VDCSettings.Default.DateTimeFormat);
			}
			// Restarting the timer means repeated calls within the duration keep the overlay up
			// for a full period after the last call.
			timer.Stop();
			timer.Interval = VDCSettings.Default.DispDuration;
			timer.Start();
			this.Invalidate();
			this.Show();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle area = this.ClientRectangle;
			area.Offset(VDCSettings.Default.PosX, VDCSettings.Default.PosY);
			using (Font font = new Font(VDCSettings.Default.FontFamily, VDCSettings.Default.FontSize, GraphicsUnit.Pixel))
			using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
			using (GraphicsPath path = new GraphicsPath())
			using (Pen border = new Pen(Color.Black, VDCSettings.Default.FontBorder * 2) { LineJoin = LineJoin.Round })
			using (Brush brush = new SolidBrush(Color.FromName(VDCSettings.Default.FontColor)))
			{
				path.AddString(text, font.FontFamily, (int)font.Style, font.Size, area, format);
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				// The pen is twice FontBorder wide because the stroke is centered on the outline.
				// FillPath then covers the inner half, leaving FontBorder pixels visible outside
				// the glyphs.
				e.Graphics.DrawPath(border, path);
				e.Graphics.FillPath(brush, path);
			}
		}
	}
}
