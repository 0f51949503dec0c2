using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.Controls
{
	/// <summary>
	/// Main window layout: a top pane with the caption of the current screen, a bar pane on the
	/// left (the Outlook bar), a splitter, and the content pane that hosts the current screen.
	/// </summary>
	public class Frame : UserControl
	{
		private Label _topPane = new Label();
		private Panel _barPane = new Panel();
		private Splitter _splitter = new Splitter();
		private Panel _contentPane = new Panel();
		private Control _barControl = null;
		private Form _form = null;

		public Frame()
		{
			_topPane.Dock = DockStyle.Top;
			_topPane.Height = 25;
			_topPane.TextAlign = ContentAlignment.MiddleLeft;
			_topPane.Font = new Font(Font, FontStyle.Bold);
			_barPane.Dock = DockStyle.Left;
			_barPane.Width = 120;
			_splitter.Dock = DockStyle.Left;
			_contentPane.Dock = DockStyle.Fill;
			// Docking goes from the last added control to the first.
			Controls.AddRange(new Control[] { _contentPane, _splitter, _barPane, _topPane });
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			_topPane.Font = new Font(Font, FontStyle.Bold);
		}

		/// <summary>The screen shown in the content pane. The previous screen is removed and disposed.</summary>
		public Form Frame_Form
		{
			set
			{
				if (value == _form) return;
				Form old = _form;
				_form = value;
				if (value != null)
				{
					value.TopLevel = false;
					value.FormBorderStyle = FormBorderStyle.None;
					value.Dock = DockStyle.Fill;
					_contentPane.Controls.Add(value);
					_topPane.Text = value.Text;
					value.Show();
				}
				if (old != null)
				{
					_contentPane.Controls.Remove(old);
					old.Dispose();
				}
			}
		}

		/// <summary>The control shown in the bar pane. The previous one is removed and disposed.</summary>
		public Control Frame_BarControl
		{
			set
			{
				if (value == _barControl) return;
				if (_barControl != null)
				{
					_barPane.Controls.Remove(_barControl);
					_barControl.Dispose();
				}
				_barControl = value;
				if (value != null)
				{
					value.Dock = DockStyle.Fill;
					_barPane.Controls.Add(value);
				}
			}
		}

		public bool HideBar
		{
			set { _barPane.Visible = !value; _splitter.Visible = !value; }
		}

		public int ControlPaneWitdh
		{
			set { _barPane.Width = value; }
		}

		public Color SplitterColor
		{
			set { _splitter.BackColor = value; }
		}

		public int SplitterMinExtra
		{
			set { _splitter.MinExtra = value; }
		}

		public int SplitterMinSize
		{
			set { _splitter.MinSize = value; }
		}

		public int SplitterWidth
		{
			set { _splitter.Width = value; }
		}

		public Color TopPaneBkColor
		{
			set { _topPane.BackColor = value; }
		}

		public int TopPaneHeight
		{
			set { _topPane.Height = value; }
		}
	}
}
