// A plain stand-in for the Windows Media Player ActiveX control (AxWMPLib), not the control:
// there is no COM nor sound device here. It "plays" a file without sound for as long as the file
// would last at 128 kbit/s and reports its status as the real control does.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxWMPLib
{
	public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

	public class _WMPOCXEvents_PlayStateChangeEvent
	{
		public int newState;

		public _WMPOCXEvents_PlayStateChangeEvent(int newState)
		{
			this.newState=newState;
		}
	}

	public class AxWindowsMediaPlayer : Control, System.ComponentModel.ISupportInitialize
	{
		// The play states of the real control that this stand-in reports.
		private const int Stopped=1;
		private const int Playing=3;

		private AxHost.State ocxState;
		private string url="";
		private string playStatus="";
		private object media;
		private Timer playTimer=new Timer();

		public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

		public AxWindowsMediaPlayer()
		{
			this.playTimer.Tick+=new EventHandler(this.playTimer_Tick);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public AxHost.State OcxState
		{
			get { return this.ocxState; }
			set { this.ocxState=value; }
		}

		public string status
		{
			get { return this.playStatus; }
		}

		public object currentMedia
		{
			get { return this.media; }
		}

		/// <summary>
		/// Setting URL starts playing that file once the setter has returned, on the UI thread.
		/// </summary>
		public string URL
		{
			get { return this.url; }
			set
			{
				this.url=value;
				this.playTimer.Stop();
				this.playTimer.Interval=1;
				this.playStatus="Transitioning";
				this.playTimer.Start();
			}
		}

		private void playTimer_Tick(object sender, EventArgs e)
		{
			this.playTimer.Stop();
			if (this.playStatus=="Transitioning")
			{
				long length;
				try
				{
					length=new System.IO.FileInfo(this.url).Length;
				}
				catch (Exception)
				{
					length=-1;
				}
				if (length>=0)
				{
					this.media=this.url;
					this.playTimer.Interval=(int)Math.Max(1000, length/16);
					this.playTimer.Start();
					this.SetStatus("Playing", Playing);
					return;
				}
				this.media=null;
			}
			this.SetStatus("Stopped", Stopped);
		}

		private void SetStatus(string text, int state)
		{
			this.playStatus=text;
			this.Invalidate();
			if (this.PlayStateChange!=null)
				this.PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent(state));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawString(this.playStatus+"  "+System.IO.Path.GetFileName(this.url), this.Font, Brushes.Black, 4, 4);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.playTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
