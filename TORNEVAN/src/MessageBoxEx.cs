using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace TORNEVAN
{
	/// <summary>
	/// Confirmation box with Yes (DialogResult.Yes), Yes to all (DialogResult.OK), No and Cancel,
	/// used when pasting over or deleting several entries.
	/// </summary>
	public class MessageBoxEx : System.Windows.Forms.Form
	{
		private Label lblMessage = new Label();
		private PictureBox picIcon = new PictureBox();
		private Button btnYes = new Button();
		private Button btnYesAll = new Button();
		private Button btnNo = new Button();
		private Button btnCancel = new Button();

		public MessageBoxEx()
		{
			ResourceManager resources = new ResourceManager(typeof(MessageBoxEx));
			picIcon.SetBounds(16, 16, 32, 32);
			picIcon.Image = SystemIcons.Question.ToBitmap();
			lblMessage.SetBounds(60, 16, 340, 56);
			int x = 28;
			// Each button is 88 px wide and starts 94 px after the previous one, so x runs 28,
			// 122, 216, 310, and the last button ends at 398, inside the 412 px client width.
			foreach (Button button in new Button[] { btnYes, btnYesAll, btnNo, btnCancel })
			{
				button.SetBounds(x, 84, 88, 26);
				x += 94;
			}
			btnYes.Text = resources.GetString("btnYes.Text");
			btnYes.DialogResult = DialogResult.Yes;
			btnYesAll.Text = resources.GetString("btnYesAll.Text");
			// DialogResult has no "yes to all" value, so OK stands for it, and callers must tell
			// it from Yes by that value.
			btnYesAll.DialogResult = DialogResult.OK;
			btnNo.Text = resources.GetString("btnNo.Text");
			btnNo.DialogResult = DialogResult.No;
			btnCancel.Text = resources.GetString("btnCancel.Text");
			btnCancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { picIcon, lblMessage, btnYes, btnYesAll, btnNo, btnCancel });
			// Enter answers Yes; Escape answers Cancel.
			this.AcceptButton = btnYes;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(412, 122);
			this.Font = new Font("MS UI Gothic", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string Message
		{
			get { return lblMessage.Text; }
			set { lblMessage.Text = value; }
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			// A form shown with ShowDialog is only hidden when it closes, so the using block
			// disposes it once the answer is known.
			using (MessageBoxEx box = new MessageBoxEx())
			{
				box.Title = caption;
				box.Message = text;
				return box.ShowDialog(owner);
			}
		}
	}
}
