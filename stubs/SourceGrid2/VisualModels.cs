// Stands in for the SourceGrid2 grid library: visual models, the shared look of cells, read at
// paint time.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid2.VisualModels
{
    /// <summary>Colours, font (null: the grid's) and alignment of a cell. A read-only model cannot be changed.</summary>
    public class Common
    {
        internal static readonly Common Default = new Common(true);
        public static readonly Common LinkStyle = NewLinkStyle();

        internal bool readOnly;
        private Color backColor = SystemColors.Window, foreColor = SystemColors.WindowText;
        private Font font;
        private ContentAlignment textAlignment = ContentAlignment.MiddleLeft;

        public Common() : this(false) { }

        public Common(bool readOnly) { this.readOnly = readOnly; }

        private static Common NewLinkStyle()
        {
            Common style = new Common(false);
            style.ForeColor = Color.Blue;
            style.Font = new Font(Control.DefaultFont, FontStyle.Underline);
            style.readOnly = true;
            return style;
        }

        private void CheckWritable()
        {
            if (readOnly)
                throw new InvalidOperationException("The visual model is read-only.");
        }

        public Color BackColor { get { return backColor; } set { CheckWritable(); backColor = value; } }
        public Color ForeColor { get { return foreColor; } set { CheckWritable(); foreColor = value; } }
        public Font Font { get { return font; } set { CheckWritable(); font = value; } }
        public ContentAlignment TextAlignment { get { return textAlignment; } set { CheckWritable(); textAlignment = value; } }

        public object Clone() { return Clone(readOnly); }

        public object Clone(bool readOnly)
        {
            Common copy = (Common)MemberwiseClone();
            copy.readOnly = readOnly;
            return copy;
        }

        /// <summary>Paints background, grid line and text; a selected cell gets the highlight colour blended in.</summary>
        internal virtual void Draw(Graphics g, Rectangle rect, string text, Font gridFont, bool selected, bool pressed)
        {
            Color back = selected ? Blend(backColor, SystemColors.Highlight) : backColor;
            using (Brush brush = new SolidBrush(back))
                g.FillRectangle(brush, rect);
            g.DrawLine(SystemPens.ControlLight, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            g.DrawLine(SystemPens.ControlLight, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
            DrawText(g, rect, text, gridFont);
        }

        protected void DrawText(Graphics g, Rectangle rect, string text, Font gridFont)
        {
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (Brush brush = new SolidBrush(foreColor))
            {
                int a = 0;                  // bit number 0..10: Top/Middle/Bottom groups of four, Left/Center/Right
                while ((1 << a) < (int)textAlignment)
                    a++;
                format.Alignment = (StringAlignment)(a % 4);
                format.LineAlignment = (StringAlignment)(a / 4);
                format.Trimming = StringTrimming.EllipsisCharacter;
                rect.Inflate(-2, 0);
                g.DrawString(text, font ?? gridFont, brush, rect, format);
            }
        }

        private static Color Blend(Color a, Color b)
        {
            return Color.FromArgb((a.R * 3 + b.R * 2) / 5, (a.G * 3 + b.G * 2) / 5, (a.B * 3 + b.B * 2) / 5);
        }
    }

    /// <summary>A raised, button-like header look.</summary>
    public class Header : Common
    {
        internal static readonly Header ColumnHeader = new Header(true);
        public static readonly Header RowHeader = NewRowHeader();

        public Header(bool readOnly) : base(false)
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
            this.readOnly = readOnly;
        }

        private static Header NewRowHeader()
        {
            Header header = new Header(false);
            header.TextAlignment = ContentAlignment.MiddleCenter;
            header.readOnly = true;
            return header;
        }

        internal override void Draw(Graphics g, Rectangle rect, string text, Font gridFont, bool selected, bool pressed)
        {
            using (Brush brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, rect);
            ControlPaint.DrawBorder3D(g, rect, pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
            DrawText(g, rect, text, gridFont);
        }
    }
}
