using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
namespace TORNEVAN
{
	
	/// <summary>
	/// Summary description for SplashScreen.
	/// </summary>
	public class SplashScreen :  System.Windows.Forms.Form
	{
		/// <summary>
		/// Tick interval in milliseconds. At 0.05 per tick, fading in takes about 20 ticks (about
		/// one second); fading out at 0.08 takes about 13 ticks.
		/// </summary>
		private const int TIMER_INTERVAL = 50;
		private double _dblOpacityIncrement = .05;
		private double _dblOpacityDecrement = .08;

		private System.Windows.Forms.Timer tmrSplash;
		private System.ComponentModel.IContainer components;

		public SplashScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The form starts fully transparent, and each timer tick raises the opacity.
			this.Opacity = 0;
			tmrSplash.Interval = TIMER_INTERVAL;
			tmrSplash.Start();
			// This must follow InitializeComponent, which loads BackgroundImage from resources.
			this.ClientSize = this.BackgroundImage.Size;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashScreen));
            this.tmrSplash = new System.Windows.Forms.Timer(this.components);
            this.tmrSplash.Tick += new System.EventHandler(this.timer1_Tick);
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SplashScreen";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.DoubleClick += new System.EventHandler(this.SplashScreen_DoubleClick);

		}
		#endregion
		/// <summary>
		/// Static method which shows the form on a separate thread to 
		/// give it an independent look
		/// </summary>
		public static void ShowSplashScreen()
		{
			//make sure only one form will be opened...
			if (_frmSplash!=null)
				return;

            // The form runs its own message loop on this thread, so it must be STA. As a
            // background thread, it does not keep the process alive.
            _oThread = new Thread(new ThreadStart(ShowForm));
            _oThread.IsBackground = true;
            _oThread.ApartmentState = ApartmentState.STA;
            Thread oThread = _oThread;
            oThread.Start();
            // Wait until the thread has created the form, so that CloseForm and later calls see it.
            while (_frmSplash == null && oThread.IsAlive)
                Thread.Sleep(10);

		}
		public static SplashScreen SplashForm
		{
			get{ return _frmSplash;}
		}
		/// <summary>
		/// A private entry point for the thread.
		/// </summary>
		private static void ShowForm()
		{
			_frmSplash = new SplashScreen();
			System.Windows.Forms.Application.Run(_frmSplash);
		}
		/// <summary>
		/// To close the splash form gracefully
		/// </summary>
		public static void CloseForm()
		{
			if (_frmSplash!=null && !_frmSplash.IsDisposed)
			{
				// Making the increment negative switches the next ticks to fading out and then
				// closing. All of this happens on the splash thread's timer, not on the caller's
				// thread.
				_frmSplash._dblOpacityIncrement = - _frmSplash._dblOpacityDecrement;
			}
			_oThread = null;	//we do not need these any more...
			// The static references are cleared at once, so ShowSplashScreen may start a new
			// splash while this one is still fading.
			_frmSplash = null;
		}
	
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// A positive increment means fading in. Once the opacity reaches 0 while fading out,
			// Close ends Application.Run and the thread.
			if (_dblOpacityIncrement>0)
			{
				if (this.Opacity<1)
					this.Opacity += _dblOpacityIncrement;
			}
			else
			{
				if (this.Opacity>0)
					this.Opacity += _dblOpacityIncrement;
				else
					this.Close();
			}
		}
		private static SplashScreen _frmSplash = null;
		private static Thread _oThread = null;

		private void SplashScreen_DoubleClick(object sender, System.EventArgs e)
		{
            CloseForm();	
		}
	}
}
