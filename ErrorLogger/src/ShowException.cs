/*
 * Modal dialog that shows an exception's type as its title and its message as text, and can expand
 * to reveal the base exception, stack trace, target site and help link. The constructors build the
 * controls and fill them from the exception; the Details button switches the window between two
 * fixed heights.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ErrorLogger
{
	public class ShowException : Form
	{
		private const int _width = 500;
		/// <summary>
		/// Client height that shows only the message and buttons, cutting off the details box
		/// placed at y = 104.
		/// </summary>
		private const int _hideHeight = 95;
		/// <summary>
		/// Client height that fully shows the details box, which runs from y = 104 to 240.
		/// </summary>
		private const int _showHeight = 250;

		private Label lblMessage;
		private Button btnDetails;
		private Button btnOk;
		private TextBox txtExceptionDetails;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Exception _targetEx;

		public ShowException()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fills the controls at construction so the text is set before ShowDialog is called.
		/// </summary>
		public ShowException(Exception TargetException) : this()
		{
			_targetEx = TargetException;
			this.DisplayInformation();
		}

		public ShowException(Exception TargetException, Form parent) : this()
		{
			// Setting Owner keeps the dialog above parent.
			this.Owner = parent;
			_targetEx = TargetException;
			this.DisplayInformation();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMessage = new Label();
			this.btnDetails = new Button();
			this.btnOk = new Button();
			this.txtExceptionDetails = new TextBox();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.lblMessage.Location = new Point(8, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(480, 48);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "Unknown Exception";
			// 
			// btnDetails
			// 
			this.btnDetails.Location = new Point(296, 64);
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.Size = new Size(80, 23);
			this.btnDetails.TabIndex = 1;
			this.btnDetails.Text = "Show Details";
			this.btnDetails.Click += new EventHandler(this.btnDetails_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(384, 64);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			// 
			// txtExceptionDetails
			// 
			this.txtExceptionDetails.Location = new Point(8, 104);
			this.txtExceptionDetails.Multiline = true;
			this.txtExceptionDetails.Name = "txtExceptionDetails";
			this.txtExceptionDetails.ReadOnly = true;
			this.txtExceptionDetails.ScrollBars = ScrollBars.Vertical;
			this.txtExceptionDetails.Size = new Size(480, 136);
			this.txtExceptionDetails.TabIndex = 3;
			this.txtExceptionDetails.Text = "";
			// 
			// ShowException
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(_width, _hideHeight);
			this.Controls.Add(this.txtExceptionDetails);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDetails);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowException";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ShowException";
			this.Load += new EventHandler(this.OnExceptionDialogLoad);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds the details text; a null _targetEx makes this throw, which the parameterless
		/// constructor avoids by never calling it.
		/// </summary>
		private void DisplayInformation()
		{
			this.Text = _targetEx.GetType().ToString();
			lblMessage.Text = _targetEx.Message;
			
			string errorDetails = _targetEx.GetBaseException().ToString() + System.Environment.NewLine;
			errorDetails = errorDetails + _targetEx.StackTrace + System.Environment.NewLine + System.Environment.NewLine;
			errorDetails = errorDetails + _targetEx.TargetSite + System.Environment.NewLine;
			errorDetails = errorDetails + _targetEx.HelpLink;

			txtExceptionDetails.Text = errorDetails;
		}

		/// <summary>
		/// Refills the controls on load, repeating what the constructors did.
		/// </summary>
		private void OnExceptionDialogLoad(object sender, EventArgs e)
		{
			if (_targetEx != null)
			{
				this.DisplayInformation();
			}
		}

		private void btnDetails_Click(object sender, EventArgs e)
		{
			// The button's caption doubles as the expanded or collapsed state flag.
			if (btnDetails.Text == "Show Details")
			{
				this.ClientSize = new Size(_width, _showHeight);
				btnDetails.Text = "Hide Details";
			}
			else
			{
				this.ClientSize = new Size(_width, _hideHeight);
				btnDetails.Text = "Show Details";
			}
		}
	}
}
