using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls.MenuImage
{
	/// <summary>
	/// Draws owner-drawn menu items with the icon given by SetMenuImage from ImageList, in a gutter
	/// on the left of the text.
	/// </summary>
	public class MenuImage : Component
	{
		private const int Gutter = 22;
		private ImageList _imageList = null;
		private Hashtable _images = new Hashtable();

		public MenuImage(IContainer container)
		{
			// Adding the component to the form's container disposes it with the form.
			container.Add(this);
		}

		public ImageList ImageList
		{
			set { _imageList = value; }
		}

		/// <summary>Draws item through this component; imageIndex is an index into ImageList, or null for no icon.</summary>
		public void SetMenuImage(MenuItem item, string imageIndex)
		{
			// Handlers are hooked only once per item; later calls only change its index.
			if (!_images.ContainsKey(item))
			{
				item.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
				item.DrawItem += new DrawItemEventHandler(OnDrawItem);
			}
			// Kept as text and parsed with int.Parse at draw time, so a non-numeric index throws
			// only when the item is drawn.
			_images[item] = imageIndex;
		}

		/// <summary>Shortcut text shown at the right of the item, or null.</summary>
		private static string ShortcutText(MenuItem item)
		{
			if (!item.ShowShortcut || item.Shortcut == Shortcut.None) return null;
			return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut);
		}

		private void OnMeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// "-" is the menu separator, drawn as a 5 px high line.
			if (item.Text == "-")
			{
				e.ItemHeight = 5;
				return;
			}
			SizeF size = e.Graphics.MeasureString(item.Text, SystemInformation.MenuFont);
			string shortcut = ShortcutText(item);
			// Gutter 22, plus the text, plus 30 padding, plus the shortcut and 20 when there is
			// one.
			e.ItemWidth = Gutter + (int)size.Width + 30 + (shortcut != null ? (int)e.Graphics.MeasureString(shortcut, SystemInformation.MenuFont).Width + 20 : 0);
			// At least 22 px high, which leaves a 3 px margin around a 16 px icon.
			e.ItemHeight = Math.Max(22, (int)size.Height + 6);
		}

		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// Mono asks hidden items to draw as well, over their neighbours.
			if (!item.Visible) return;
			Graphics g = e.Graphics;
			Rectangle r = e.Bounds;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			// An item counts as grayed when either the draw state or item.Enabled says so.
			bool grayed = (e.State & (DrawItemState.Disabled | DrawItemState.Grayed)) != 0 || !item.Enabled;
			g.FillRectangle(Brushes.White, r);
			using (SolidBrush gutter = new SolidBrush(Color.FromArgb(236, 233, 216)))
				g.FillRectangle(gutter, r.Left, r.Top, Gutter, r.Height);
			if (item.Text == "-")
			{
				g.DrawLine(SystemPens.ControlDark, r.Left + Gutter + 4, r.Top + r.Height / 2, r.Right - 2, r.Top + r.Height / 2);
				return;
			}
			if (selected && !grayed)
			{
				using (SolidBrush b = new SolidBrush(Color.FromArgb(182, 189, 210)))
					g.FillRectangle(b, r.Left + 1, r.Top + 1, r.Width - 3, r.Height - 3);
				using (Pen p = new Pen(Color.FromArgb(10, 36, 106)))
					g.DrawRectangle(p, r.Left + 1, r.Top + 1, r.Width - 3, r.Height - 3);
			}
			string index = (string)_images[item];
			// An index past the end of ImageList draws no icon.
			if (index != null && _imageList != null && int.Parse(index) < _imageList.Images.Count)
			{
				Image image = _imageList.Images[int.Parse(index)];
				// A 16 px icon is centred in the 22 px gutter, 3 px from the left.
				int x = r.Left + (Gutter - 16) / 2, y = r.Top + (r.Height - 16) / 2;
				if (grayed)
					ControlPaint.DrawImageDisabled(g, image, x, y, Color.White);
				else
					g.DrawImage(image, x, y, 16, 16);
			}
			using (StringFormat sf = new StringFormat())
			using (SolidBrush b = new SolidBrush(grayed ? SystemColors.GrayText : SystemColors.MenuText))
			{
				// An '&' in the text underlines the next character instead of being drawn.
				sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				sf.LineAlignment = StringAlignment.Center;
				// The last 20 px are kept free for the shortcut margin and the submenu arrow.
				Rectangle text = new Rectangle(r.Left + Gutter + 6, r.Top, r.Width - Gutter - 20, r.Height);
				g.DrawString(item.Text, SystemInformation.MenuFont, b, text, sf);
				string shortcut = ShortcutText(item);
				if (shortcut != null)
				{
					sf.Alignment = StringAlignment.Far;
					g.DrawString(shortcut, SystemInformation.MenuFont, b, text, sf);
				}
				// The submenu arrow Windows adds to owner-drawn parents.
				if (item.IsParent)
				{
					int x = r.Right - 12, y = r.Top + r.Height / 2;
					g.FillPolygon(b, new Point[] { new Point(x, y - 4), new Point(x + 4, y), new Point(x, y + 4) });
				}
			}
		}
	}
}
