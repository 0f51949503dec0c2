using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Framework.Controls.ControlListView
{
	/// <summary>Raised with the newly selected tile, or null when no tile is selected any more.</summary>
	public delegate void SelectedIndexChangedEventHandler(object sender, TileListItem item);

	/// <summary>One tile of a ControlListView: an image, a bold title, a description and a footer.</summary>
	public class TileListItem : Control
	{
		/// <summary>
		/// One image set shared by all tiles and drawn once; only index 0 exists.
		/// </summary>
		private static Image[] _images = { DriveImage() };
		private string _title = "";
		private string _description = "";
		private string _footer = "";
		private int _imageIndex = -1;
		private bool _hover = false;
		internal ControlListView Owner = null;

		public TileListItem()
		{
			// Tiles never take focus. A click moves the focus to the owner list instead (see
			// OnMouseDown).
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; Invalidate(); }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; Invalidate(); }
		}

		public string Footer
		{
			set { _footer = value; Invalidate(); }
		}

		/// <summary>Index of the built-in image (0: drive), -1 for none.</summary>
		public int ImageIndex
		{
			set { _imageIndex = value; Invalidate(); }
		}

		/// <summary>Selecting a tile deselects the others of its list.</summary>
		public bool Selected
		{
			set
			{
				// A tile that has not been added to a list ignores Selected.
				if (Owner == null) return;
				if (value) Owner.SelectItem(this);
				else if (Owner.SelectedItem == this) Owner.SelectItem(null);
			}
		}

		private static Image DriveImage()
		{
			Bitmap bmp = new Bitmap(32, 32);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				using (LinearGradientBrush body = new LinearGradientBrush(new Rectangle(1, 9, 30, 15), Color.WhiteSmoke, Color.Gray, 90f))
					g.FillRectangle(body, 1, 9, 30, 15);
				g.DrawRectangle(Pens.DimGray, 1, 9, 29, 14);
				g.DrawLine(Pens.DimGray, 4, 19, 20, 19);
				g.FillEllipse(Brushes.LimeGreen, 24, 17, 4, 4);
			}
			return bmp;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Selected wins over hover, and hover wins over normal. A tile without an owner uses
			// its own BackColor.
			Color back = Owner == null ? BackColor : Owner.SelectedItem == this ? Owner.ItemSelectionColorValue : _hover ? Owner.ItemHorverColorValue : Owner.ItemNormalColorValue;
			using (SolidBrush b = new SolidBrush(back))
				g.FillRectangle(b, ClientRectangle);
			g.DrawRectangle(Owner != null && Owner.SelectedItem == this ? SystemPens.Highlight : SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
			int x = 6;
			// An index out of range draws no image, and the text then starts at x = 6.
			if (_imageIndex >= 0 && _imageIndex < _images.Length)
			{
				// The image is centred vertically; with the default height of 72 it starts at y =
				// 20.
				g.DrawImage(_images[_imageIndex], 6, (Height - 32) / 2, 32, 32);
				// 44 = 6 margin + 32 image + 6 gap.
				x = 44;
			}
			RectangleF text = new RectangleF(x, 4, Width - x - 4, Height - 8);
			using (Font bold = new Font(Font, FontStyle.Bold))
			using (SolidBrush fore = new SolidBrush(ForeColor))
			using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			{
				sf.Trimming = StringTrimming.EllipsisCharacter;
				g.DrawString(_title, bold, fore, text, sf);
				// The description line starts 2 px below the bold title.
				text.Y += bold.Height + 2;
				g.DrawString(_description, Font, fore, new RectangleF(text.X, text.Y, text.Width, Font.Height), sf);
				// The footer is anchored to the bottom edge whatever the title and description
				// take.
				g.DrawString(_footer, Font, SystemBrushes.GrayText, new RectangleF(text.X, Height - Font.Height - 4, text.Width, Font.Height), sf);
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			_hover = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_hover = false;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (Owner == null) return;
			// Focusing the owner runs its OnEnter, which marks the list Selected. Any button
			// focuses the list, but only the left button selects.
			Owner.Focus();
			if (e.Button == MouseButtons.Left) Owner.SelectItem(this);
		}
	}

	/// <summary>
	/// Scrollable list of TileListItem tiles laid out in rows of ItemWidth x ItemHeight tiles, with an
	/// optional title line above them. One tile at a time is selected.
	/// </summary>
	public class ControlListView : UserControl
	{
		private List<TileListItem> _items = new List<TileListItem>();
		private TileListItem _selectedItem = null;
		private string _title = "";
		private bool _selected = false;
		private bool _autoAdjustHeight = false;
		private bool _autoResize = false;
		private int _horizontalSpacing = 5;
		private int _verticleSpacing = 5;
		private int _itemWidth = 150;
		private int _itemHeight = 72;
		private Color _normalColor = SystemColors.Control;
		private Color _selectedColor = SystemColors.Control;
		internal Color ItemNormalColorValue = Color.White;
		internal Color ItemHorverColorValue = Color.Snow;
		internal Color ItemSelectionColorValue = Color.WhiteSmoke;

		public event SelectedIndexChangedEventHandler SelectedIndexChanged;

		public ControlListView()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>The tile at index, or null when there is none.</summary>
		public TileListItem this[int index]
		{
			// Unlike RemoveAt, which throws for a bad index.
			get { return index >= 0 && index < _items.Count ? _items[index] : null; }
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public TileListItem SelectedItem
		{
			get { return _selectedItem; }
		}

		public void Add(TileListItem item)
		{
			// Owner must be set before Arrange and painting, because OnPaint reads its colours.
			item.Owner = this;
			_items.Add(item);
			Controls.Add(item);
			Arrange();
		}

		public void RemoveAt(int index)
		{
			TileListItem item = _items[index];
			_items.RemoveAt(index);
			Controls.Remove(item);
			// The tile is already out of the list when SelectItem(null) raises
			// SelectedIndexChanged, so handlers never see it in Count or the indexer.
			item.Owner = null;
			if (item == _selectedItem) SelectItem(null);
			item.Dispose();
			Arrange();
		}

		internal void SelectItem(TileListItem item)
		{
			// Choosing the current tile again raises no event.
			if (item == _selectedItem) return;
			TileListItem old = _selectedItem;
			_selectedItem = item;
			if (old != null) old.Invalidate();
			if (item != null) item.Invalidate();
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, item);
		}

		/// <summary>Text drawn above the tiles; none when empty.</summary>
		public string Title
		{
			set { _title = value == null ? "" : value; Arrange(); Invalidate(); }
		}

		/// <summary>Whether the list is active: the background is SelectedColor then, NormalColor otherwise. Follows the focus.</summary>
		public bool Selected
		{
			// Set from OnEnter and OnLeave, so the background follows the focus.
			set { _selected = value; BackColor = value ? _selectedColor : _normalColor; }
		}

		public Color NormalColor
		{
			set { _normalColor = value; if (!_selected) BackColor = value; }
		}

		public Color SelectedColor
		{
			set { _selectedColor = value; if (_selected) BackColor = value; }
		}

		public Color ItemNormalColor
		{
			set { ItemNormalColorValue = value; InvalidateTiles(); }
		}

		public Color ItemHorverColor
		{
			set { ItemHorverColorValue = value; InvalidateTiles(); }
		}

		public Color ItemSelectionColor
		{
			set { ItemSelectionColorValue = value; InvalidateTiles(); }
		}

		/// <summary>Makes the list as high as its tiles need.</summary>
		public bool AutoAdjustHeight
		{
			set { _autoAdjustHeight = value; Arrange(); }
		}

		/// <summary>Stretches the tiles to the width of the list.</summary>
		public bool AutoResize
		{
			set { _autoResize = value; Arrange(); }
		}

		public int HorizontalSpacing
		{
			set { _horizontalSpacing = value; Arrange(); }
		}

		public int VerticleSpacing
		{
			set { _verticleSpacing = value; Arrange(); }
		}

		public int ItemWidth
		{
			set { _itemWidth = value; Arrange(); }
		}

		public int ItemHeight
		{
			set { _itemHeight = value; Arrange(); }
		}

		private void InvalidateTiles()
		{
			foreach (TileListItem item in _items) item.Invalidate();
		}

		private int TitleHeight
		{
			// No space is reserved when the title is empty.
			get { return _title.Length > 0 ? Font.Height + 6 : 0; }
		}

		private void Arrange()
		{
			// With AutoResize a tile fills the width less one spacing on each side, which always
			// leaves one column. Without it, a 320 px width with 150 px tiles and 5 px spacing
			// gives (320-5)/(150+5) = 2 columns.
			int width = _autoResize ? Math.Max(1, ClientSize.Width - 2 * _horizontalSpacing) : _itemWidth;
			int columns = Math.Max(1, (ClientSize.Width - _horizontalSpacing) / (width + _horizontalSpacing));
			int top = TitleHeight + _verticleSpacing;
			for (int i = 0; i < _items.Count; i++)
			{
				// AutoScrollPosition is negative when scrolled, so the tiles move with the scroll.
				_items[i].SetBounds(AutoScrollPosition.X + _horizontalSpacing + (i % columns) * (width + _horizontalSpacing),
					AutoScrollPosition.Y + top + (i / columns) * (_itemHeight + _verticleSpacing), width, _itemHeight);
			}
			if (_autoAdjustHeight)
			{
				// Rows are rounded up: 5 tiles in 2 columns give 3 rows.
				int rows = (_items.Count + columns - 1) / columns;
				// Adds the border, Height - ClientSize.Height. Setting Height raises OnResize,
				// which runs Arrange again.
				Height = top + rows * (_itemHeight + _verticleSpacing) + (Height - ClientSize.Height);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Arrange();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_title.Length > 0)
			{
				using (Font bold = new Font(Font, FontStyle.Bold))
				using (SolidBrush b = new SolidBrush(ForeColor))
					e.Graphics.DrawString(_title, bold, b, _horizontalSpacing + AutoScrollPosition.X, 3 + AutoScrollPosition.Y);
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			Selected = true;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			Selected = false;
		}
	}
}
