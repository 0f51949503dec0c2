/*
 * A hidden window that waits for message number 32769, whose WParam points to a JCCPResult. On
 * each such message it copies the result and its buffer into its own memory, logs the fields to
 * the list box, sets the AutoResetEvent and then frees the sender's result. The event is also set
 * once on load, so a waiting thread learns the window is ready. GetResult hands out the last
 * stored copy.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace TORNEVAN
{
	public class CommWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
    /// <summary>
    /// Set on load and after each received result, so a waiting thread can wake on either.
    /// </summary>
    private AutoResetEvent _autoEvent;
    /// <summary>
    /// Holds the latest result; its lpBuffer points to memory this window allocated and later
    /// frees.
    /// </summary>
    private JCCPResult _result;
    public CommWindow(AutoResetEvent autoEvent)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      _autoEvent = autoEvent;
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.ContextMenu = this.contextMenu1;
			this.listBox1.Location = new System.Drawing.Point(8, 16);
			this.listBox1.Name = "listBox1";
			this.listBox1.ScrollAlwaysVisible = true;
			this.listBox1.Size = new System.Drawing.Size(408, 316);
			this.listBox1.TabIndex = 0;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Clear";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// CommWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 342);
			this.Controls.Add(this.listBox1);
			this.Name = "CommWindow";
			this.Opacity = 0;
			// Mono draws an Opacity 0 window without a compositing manager, so it is also placed off screen.
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Location = new System.Drawing.Point(-10000, -10000);
			this.ShowInTaskbar = false;
			this.Text = "Communication Window";
			this.Load += new System.EventHandler(this.CommWindow_Load);
			this.ResumeLayout(false);

		}
		#endregion

    private unsafe void CommWindow_Load(object sender, System.EventArgs e)
    {
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      // Starting with a zero buffer means the first message has nothing to free.
      _result.lpBuffer = (void*)0;
      _result.ulBufferSize = 0;
      _autoEvent.Set();
    }
    private unsafe void LogResult()
    {
      DateTime d = DateTime.Now;
      String str = "--------- Data Received at: " + d.ToString("d");
      listBox1.Items.Add(str );			
      str = "Result : " + _result.ulResult.ToString();
      listBox1.Items.Add(str );			
      str = "Command ID : " + _result.resultHeader.ulCommandID.ToString();
      listBox1.Items.Add(str );			
      str = "Request ID : " + _result.resultHeader.ulRequestID.ToString();
      listBox1.Items.Add(str );			
      str = "Service ID : " + _result.resultHeader.ulServiceID.ToString();
      listBox1.Items.Add(str );			
      str = "Buffer Size : " + _result.ulBufferSize.ToString();
      listBox1.Items.Add(str );			
      str = "Buffer : ";
      // Bytes are appended one after another with no separator, each formatted by the "0:00"
      // pattern.
      for(int i=0;(uint)i < _result.ulBufferSize;i++)
      {
        byte* p = (byte*)_result.lpBuffer;
        byte u = p[i];
        str += u.ToString("0:00");
      }
      listBox1.Items.Add(str );			
    }
    unsafe protected  override 
      void WndProc(ref System.Windows.Forms.Message msg)
    {
      int message;
      message = msg.Msg;
      if(message == 32769)
      {
        // Frees the previous copy before overwriting, so at most one buffer is held.
        if((ulong)_result.lpBuffer != 0)
        {
          Memory.Free(_result.lpBuffer); 
          _result.lpBuffer = (void*)0;
          _result.ulBufferSize = 0;
        }
        string error;
        JCCPResult* result = (JCCPResult*) ((IntPtr)msg.WParam).ToPointer();
        _result.ulResult = result->ulResult;
        _result.ulBufferSize = result->ulBufferSize;
        _result.resultHeader = result->resultHeader;
        // A zero size or null source buffer leaves lpBuffer at zero; otherwise the copy keeps the
        // data after FreeResult below releases the original.
        if(result->ulBufferSize > 0 && (ulong)result->lpBuffer != 0)
        {
          _result.lpBuffer = Memory.Alloc((int)result->ulBufferSize);
          Memory.Copy(result->lpBuffer, _result.lpBuffer,(int)result->ulBufferSize);
        }
        LogResult();
        // The copy is complete here, so waiters see a filled result before the source is freed.
        _autoEvent.Set();
        error = "";
        AppUtil.GetCommunication().FreeResult(result, ref error);
      }
      base.WndProc(ref msg);
    }
    public JCCPResult GetResult()
    {
      // The returned struct shares lpBuffer, which the next 32769 message frees.
      return _result;
    }

    private void menuItem1_Click(object sender, System.EventArgs e)
    {
      listBox1.Items.Clear();
    }
	}
}
