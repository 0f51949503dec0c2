using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls.OLBar
{
	public enum ItemsStyle { SmallIcons, LargeIcons }

	/// <summary>Returns whether the click was taken; only then does the bar select the item.</summary>
	public delegate bool ItemClickedEventHandler(object sender, ItemClicked_EventArgs e);

	public class ItemClicked_EventArgs : EventArgs
	{
		private Item _item;
		public ItemClicked_EventArgs(Item item) { _item = item; }
		public Item Item { get { return _item; } }
	}

	public class Item
	{
		internal string Caption;
		internal int ImageIndex;
		internal Rectangle Bounds;
		private int _index;
		/// <summary>
		/// The index is the item count at Add time and never changes.
		/// </summary>
		internal Item(string caption, int imageIndex, int index) { Caption = caption; ImageIndex = imageIndex; _index = index; }
		/// <summary>Position of the item in its bar.</summary>
		public int Index { get { return _index; } }
	}

	public class ItemCollection
	{
		internal List<Item> List = new List<Item>();
		private Control _owner;
		internal ItemCollection(Control owner) { _owner = owner; }
		public Item Add(string caption, int imageIndex)
		{
			Item item = new Item(caption, imageIndex, List.Count);
			List.Add(item);
			_owner.Invalidate();
			return item;
		}
	}

	public class Bar
	{
		internal string Caption;
		internal Rectangle Bounds;
		private ItemsStyle _style = ItemsStyle.SmallIcons;
		private ItemCollection _items;
		private Control _owner;
		internal Bar(Control owner, string caption) { _owner = owner; Caption = caption; _items = new ItemCollection(owner); }
		public ItemsStyle ItemsStyle { set { _style = value; _owner.Invalidate(); } get { return _style; } }
		public ItemCollection Items { get { return _items; } }
	}

	public class BarCollection
	{
		internal List<Bar> List = new List<Bar>();
		private Control _owner;
		internal BarCollection(Control owner) { _owner = owner; }
		public Bar Add(string caption)
		{
			Bar bar = new Bar(_owner, caption);
			List.Add(bar);
			_owner.Invalidate();
			return bar;
		}
	}

	/// <summary>
	/// Outlook style navigation bar: each bar has a caption button followed by its items, drawn with
	/// icons from ImageList. Clicking an item (or Select) raises ItemClicked.
	/// </summary>
	public class OLBar : Control
	{
		private const int HeaderHeight = 24;
		private ImageList _imageList = null;
		private BarCollection _bars;
		private Item _hover = null;
		private Item _selected = null;

		public event ItemClickedEventHandler ItemClicked;

		public OLBar()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			_bars = new BarCollection(this);
			BackColor = SystemColors.ControlDark;
			// ForeColor is used for item text. Bar captions use ControlText.
			ForeColor = Color.White;
		}

		public ImageList ImageList
		{
			set { _imageList = value; Invalidate(); }
		}

		public BarCollection Bars
		{
			get { return _bars; }
		}

		/// <summary>Clicks the item at itemIndex of the first bar.</summary>
		public void Select(int itemIndex)
		{
			// Only the first bar is reachable. An index out of range is ignored. The click goes
			// through ItemClicked exactly like a mouse click.
			if (_bars.List.Count > 0 && itemIndex >= 0 && itemIndex < _bars.List[0].Items.List.Count)
				OnItemClicked(_bars.List[0].Items.List[itemIndex]);
		}

		private void OnItemClicked(Item item)
		{
			// With no handler the item is always selected. A handler returning false keeps the old
			// selection.
			if (ItemClicked == null || ItemClicked(this, new ItemClicked_EventArgs(item)))
			{
				_selected = item;
				Invalidate();
			}
		}

		private Size IconSize(ItemsStyle style)
		{
			if (style == ItemsStyle.SmallIcons) return new Size(16, 16);
			// Small icons are always 16x16. Large icons use the ImageList size, or 32x32 without
			// an ImageList. Images are scaled to this size.
			return _imageList != null ? _imageList.ImageSize : new Size(32, 32);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int y = 0;
			using (StringFormat center = new StringFormat())
			using (SolidBrush textBrush = new SolidBrush(Enabled ? ForeColor : SystemColors.ControlLight))
			{
				center.Alignment = StringAlignment.Center;
				center.LineAlignment = StringAlignment.Center;
				foreach (Bar bar in _bars.List)
				{
					// Bounds are only computed while painting. HitTest reads them, so before the
					// first paint no item can be hit.
					bar.Bounds = new Rectangle(0, y, Width, HeaderHeight);
					ControlPaint.DrawButton(g, bar.Bounds, ButtonState.Normal);
					using (SolidBrush b = new SolidBrush(Enabled ? SystemColors.ControlText : SystemColors.GrayText))
						g.DrawString(bar.Caption, Font, b, bar.Bounds, center);
					y += HeaderHeight + 4;
					Size icon = IconSize(bar.ItemsStyle);
					foreach (Item item in bar.Items.List)
					{
						Rectangle iconRect;
						RectangleF textRect;
						if (bar.ItemsStyle == ItemsStyle.LargeIcons)
						{
							// Caption height when wrapped to Width - 8, rounded up.
							int textHeight = (int)Math.Ceiling(g.MeasureString(item.Caption, Font, Width - 8).Height);
							// Icon, text and 16 px padding: a 32 px icon with 15 px of text gives
							// a 63 px item.
							item.Bounds = new Rectangle(2, y, Width - 4, icon.Height + textHeight + 16);
							iconRect = new Rectangle((Width - icon.Width) / 2, y + 4, icon.Width, icon.Height);
							textRect = new RectangleF(4, iconRect.Bottom + 4, Width - 8, textHeight + 4);
						}
						else
						{
							// The larger of icon and font height, plus 8: 16 and 12 give 24.
							item.Bounds = new Rectangle(2, y, Width - 4, Math.Max(icon.Height, Font.Height) + 8);
							iconRect = new Rectangle(6, y + (item.Bounds.Height - icon.Height) / 2, icon.Width, icon.Height);
							textRect = new RectangleF(iconRect.Right + 4, y, Width - iconRect.Right - 6, item.Bounds.Height);
						}
						// Large items frame the icon only, 3 px wider on each side; small items
						// frame the whole row.
						Rectangle frame = bar.ItemsStyle == ItemsStyle.LargeIcons ? Rectangle.Inflate(iconRect, 3, 3) : item.Bounds;
						if (item == _selected)
						{
							using (SolidBrush b = new SolidBrush(SystemColors.ControlLight))
								g.FillRectangle(b, frame);
							ControlPaint.DrawBorder3D(g, frame, Border3DStyle.SunkenOuter);
						}
						else if (item == _hover && Enabled)
							ControlPaint.DrawBorder3D(g, frame, Border3DStyle.RaisedInner);
						// An index outside ImageList draws no icon and keeps the text where it is.
						if (_imageList != null && item.ImageIndex >= 0 && item.ImageIndex < _imageList.Images.Count)
						{
							if (Enabled)
								g.DrawImage(_imageList.Images[item.ImageIndex], iconRect);
							else
								ControlPaint.DrawImageDisabled(g, _imageList.Images[item.ImageIndex], iconRect.X, iconRect.Y, BackColor);
						}
						StringFormat sf = bar.ItemsStyle == ItemsStyle.LargeIcons ? center : StringFormat.GenericDefault;
						g.DrawString(item.Caption, Font, textBrush, textRect, sf);
						// 2 px gap between items.
						y = item.Bounds.Bottom + 2;
					}
				}
			}
		}

		private Item HitTest(Point p)
		{
			foreach (Bar bar in _bars.List)
				foreach (Item item in bar.Items.List)
					if (item.Bounds.Contains(p)) return item;
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Item hit = HitTest(new Point(e.X, e.Y));
			if (hit != _hover)
			{
				_hover = hit;
				Cursor = hit != null ? Cursors.Hand : Cursors.Default;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_hover = null;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			Item hit = HitTest(new Point(e.X, e.Y));
			// Acts on mouse up over any item, even when the button went down elsewhere.
			if (e.Button == MouseButtons.Left && hit != null)
				OnItemClicked(hit);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}
	}
}
