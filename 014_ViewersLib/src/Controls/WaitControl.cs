/*
 * A status label whose text colour pulses between its original foreground and background colours
 * while a worker thread runs. StartWait first calls StopWait, resets the text to WaitText and
 * starts the thread. The thread loops: it steps an alpha value, blends the two colours and
 * marshals the result to the UI thread with Invoke. StopWait aborts and joins that thread, then
 * restores the foreground colour. ShowStatus and Dispose call StopWait before acting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ViewersLib.Controls
{
    public class WaitControl : UserControl
    {
        private object lockObj1 = new object();
	    private object lockObj2 = new object();

	    // - "Please wait" text with animation
	    private Label labWait;
        private ImageList imglWait;
        private IContainer components;
        private string waitText = "Please wait";


	    public WaitControl()
	    {
		    InitializeComponent();

            // These colours are captured once, so GetColor blends between the designer colours and
            // ignores later changes to them.
            colFg = labWait.ForeColor;
            colBg = labWait.BackColor;
	    }


	    protected override void Dispose(bool disposing )
	    {
		    // The animation thread is stopped before the components and the base control are
		    // disposed.
		    this.Dispose_();
		    if(disposing && components != null)
			    components.Dispose();
		    base.Dispose(disposing);
	    }

	    #region Component Designer generated code
	    /// <summary> 
	    /// Required method for Designer support - do not modify 
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
            this.components = new System.ComponentModel.Container();
            this.labWait = new System.Windows.Forms.Label();
            this.imglWait = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            //
            // labWait
            //
            this.labWait.AutoSize = true;
            this.labWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labWait.Location = new System.Drawing.Point(4, 4);
            this.labWait.Name = "labWait";
            this.labWait.Size = new System.Drawing.Size(92, 16);
            this.labWait.TabIndex = 0;
            this.labWait.Text = "Please Wait";
            //
            // imglWait
            //
            this.imglWait.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imglWait.ImageSize = new System.Drawing.Size(16, 16);
            this.imglWait.TransparentColor = System.Drawing.Color.Transparent;
            //
            // WaitControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labWait);
            this.Name = "WaitControl";
            this.Size = new System.Drawing.Size(233, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

	    }

	    #endregion
        private System.Drawing.Color colFg;
        private System.Drawing.Color colBg;

        private struct ColorFloat
        {
            public ColorFloat(System.Drawing.Color src)
            {
                this.R = (float)src.R;
                this.G = (float)src.G;
                this.B = (float)src.B;
                this.A = (float)src.A;
            }

            public float R;
            public float G;
            public float B;
            public float A;
        }

        private Thread waitThread;

	    public void Dispose_()
	    {
		    this.StopWait();
	    }

	    private Color GetColor(byte alpha)
	    {
            ColorFloat cFg = new ColorFloat(this.colFg);
            ColorFloat cBg = new ColorFloat(this.colBg);
            ColorFloat cRes = new ColorFloat();

            // Alpha only weights the mix, and the returned colour is opaque. With alpha 51, weight
            // 0.2, a foreground channel of 200 and a background channel of 0, the result is about
            // 40, then truncated to int.
            cRes.A = alpha / 255.0F;
            cRes.R = cRes.A * cFg.R + (1.0F - cRes.A) * cBg.R;
            cRes.G = cRes.A * cFg.G + (1.0F - cRes.A) * cBg.G;
            cRes.B = cRes.A * cFg.B + (1.0F - cRes.A) * cBg.B;

		    return System.Drawing.Color.FromArgb(
                (int)cRes.R,
                (int)cRes.G,
                (int)cRes.B);
	    }

	    public void ShowStatus(string status)
	    {
		    this.StopWait();
		    this.labWait.Text = status;
            this.Refresh();
	    }

	    public void StartWait()
	    {
		    this.StopWait();
            this.labWait.Text = waitText;
            waitThread = new Thread(new ParameterizedThreadStart(Wait));
            waitThread.Start();
	    }


	    public void StopWait()
	    {
		    if(this.waitThread != null && this.waitThread.IsAlive)
		    {
			    // Abort raises ThreadAbortException inside Wait, which its catch swallows. Join
			    // waits for the thread to end before the colour is reset.
			    this.waitThread.Abort();
			    this.waitThread.Join();
			    this.labWait.ForeColor = this.colFg;
			    this.waitThread = null;
		    }
	    }

        public string WaitText
        {
            get { return waitText; }
            set { waitText = value; }
        }


	    delegate void SetColorDelegate(System.Drawing.Color c);

	    void Wait(object arg)
	    {
		    Color color = this.colFg;

		    const int STATE_UP = 1;
		    const int STATE_DOWN = 2;

		    int state = STATE_UP;

		    byte alpha = 0;

		    SetColorDelegate wfc_delegate = new SetColorDelegate(Inv_SetColor);

		    try
		    {
			    while(true)
			    {
				    switch(state)
				    {
				    case STATE_UP:

					    // Alpha climbs from 1 to 255, then falls back to 0. With 5 ms sleeps, one
					    // 510-step cycle takes at least about 2.5 s plus the Invoke time.
					    if(++alpha == 255)
						    state = STATE_DOWN;

					    break;

				    case STATE_DOWN:

					    if(--alpha == 0)
						    state = STATE_UP;

					    break;
				    }

				    color = this.GetColor(alpha);

				    // Without a window handle, Invoke cannot marshal, so the computed colour is
				    // dropped.
				    if(this.IsHandleCreated)
				    {
					    this.Invoke(wfc_delegate, new object[]{color});
				    }

				    Thread.Sleep(5);
			    }
		    }
		    catch(Exception) { }
	    }

	    void Inv_SetColor(System.Drawing.Color c)
	    {
		    // A call arriving after StopWait has cleared waitThread leaves the restored colour
		    // alone.
		    if(this.waitThread != null && this.waitThread.IsAlive)
		    {
			    this.labWait.ForeColor = c;
		    }
	    }
    }
}
