using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls
{
	/// <summary>NONE shows a blank face; DIGITAL shows HH:mm:ss in seven-segment digits.</summary>
	public enum ClockType { NONE, DIGITAL }

	/// <summary>
	/// LED style clock. It shows the time given to CurrentTime; between two settings, a started
	/// clock keeps running on from it.
	/// </summary>
	public class DigitalClockCtrl : UserControl
	{
		// Lit segments of 0-9; bits a(top) b(upper right) c(lower right) d(bottom) e(lower left) f(upper left) g(middle).
		private static readonly int[] Digits = { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };
		private ClockType _clockType = ClockType.NONE;
		private DateTime _time = DateTime.Now;
		private TimeSpan _offset = TimeSpan.Zero;
		private int _countDownTime = 0;
		private Timer _timer = new Timer();

		public DigitalClockCtrl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = Color.Black;
			ForeColor = Color.Red;
			_timer.Interval = 200;
			_timer.Tick += new EventHandler(Timer_Tick);
		}

		public ClockType SetClockType
		{
			set { _clockType = value; Invalidate(); }
		}

		public DateTime CurrentTime
		{
			set { _time = value; _offset = value - DateTime.Now; Invalidate(); }
		}

		/// <summary>Count-down length in milliseconds (kept for a count-down clock type; NONE and DIGITAL do not use it).</summary>
		public int CountDownTime
		{
			set { _countDownTime = value; }
		}

		public void Start_Clock()
		{
			_offset = _time - DateTime.Now;
			_timer.Start();
		}

		public void Stop_Clock()
		{
			_timer.Stop();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now + _offset;
			if (now.Second != _time.Second || now.Minute != _time.Minute || now.Hour != _time.Hour)
			{
				_time = now;
				Invalidate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) _timer.Dispose();
			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_clockType != ClockType.DIGITAL) return;
			string text = _time.ToString("HH:mm:ss");
			// A digit is w wide and 2w high; a colon takes w/2.
			float w = Math.Min((ClientSize.Width - 8) / 7.9f, (ClientSize.Height - 8) / 2f);
			if (w < 4) return;
			float x = (ClientSize.Width - w * 7.9f) / 2 + w * 0.15f, y = (ClientSize.Height - 2 * w) / 2;
			using (SolidBrush on = new SolidBrush(ForeColor))
			using (SolidBrush off = new SolidBrush(Color.FromArgb(40, ForeColor)))
			{
				foreach (char c in text)
				{
					if (c == ':')
					{
						float d = w / 5;
						e.Graphics.FillRectangle(on, x + w / 4 - d / 2, y + w * 0.6f, d, d);
						e.Graphics.FillRectangle(on, x + w / 4 - d / 2, y + w * 1.4f - d, d, d);
						x += w * 0.5f;
						continue;
					}
					int bits = Digits[c - '0'];
					float t = w / 5, r = w - t / 2, m = y + w, b = y + 2 * w - t / 2;
					DrawSegment(e.Graphics, (bits & 0x01) != 0 ? on : off, x + t / 2, y + t / 2, x + r, y + t / 2, t);
					DrawSegment(e.Graphics, (bits & 0x02) != 0 ? on : off, x + r, y + t / 2, x + r, m, t);
					DrawSegment(e.Graphics, (bits & 0x04) != 0 ? on : off, x + r, m, x + r, b, t);
					DrawSegment(e.Graphics, (bits & 0x08) != 0 ? on : off, x + t / 2, b, x + r, b, t);
					DrawSegment(e.Graphics, (bits & 0x10) != 0 ? on : off, x + t / 2, m, x + t / 2, b, t);
					DrawSegment(e.Graphics, (bits & 0x20) != 0 ? on : off, x + t / 2, y + t / 2, x + t / 2, m, t);
					DrawSegment(e.Graphics, (bits & 0x40) != 0 ? on : off, x + t / 2, m, x + r, m, t);
					x += w * 1.15f;
				}
			}
		}

		/// <summary>Draws one segment from (x1, y1) to (x2, y2), horizontal or vertical, t thick, with pointed ends.</summary>
		private static void DrawSegment(Graphics g, Brush brush, float x1, float y1, float x2, float y2, float t)
		{
			float h = t / 2, gap = t / 5;
			PointF[] p = y1 == y2
				? new PointF[] { new PointF(x1 + gap, y1), new PointF(x1 + gap + h, y1 - h), new PointF(x2 - gap - h, y1 - h), new PointF(x2 - gap, y1), new PointF(x2 - gap - h, y1 + h), new PointF(x1 + gap + h, y1 + h) }
				: new PointF[] { new PointF(x1, y1 + gap), new PointF(x1 + h, y1 + gap + h), new PointF(x1 + h, y2 - gap - h), new PointF(x1, y2 - gap), new PointF(x1 - h, y2 - gap - h), new PointF(x1 - h, y1 + gap + h) };
			g.FillPolygon(brush, p);
		}
	}
}
