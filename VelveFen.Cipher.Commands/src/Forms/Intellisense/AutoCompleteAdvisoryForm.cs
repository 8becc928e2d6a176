/*
 * Hosts the autocomplete advisory control in a borderless, topmost window without a taskbar entry,
 * and passes most properties and calls straight through to that control. It also re-raises the
 * control's AutoCompleteSelected event. The window fades in when it loads and fades out when asked
 * to close. A 33 ms timer drives both fades by changing Opacity in steps of 0.1. Closing is
 * cancelled and turned into a fade-out unless closeMe is set, and only the timer sets it, once the
 * fade has finished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Web;
using System.Web.Configuration;
using VelveFen.Security;

namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    public class AutoCompleteAdvisoryForm : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Raised with the hosted control's own sender and arguments each time that control reports
        /// a selection.
        /// </summary>
        public event System.EventHandler AutoCompleteSelected;
        private AutoCompleteAdvisoryControl autoCompleteAdvisoryControl1;
        private System.Timers.Timer timer1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Direction of the fade the timer runs: beginFadeOut sets it, and ShowAutoCompleteForm
        /// clears it.
        /// </summary>
        private bool fadingOut;
        /// <summary>
        /// Set only by the timer when the fade-out ends, so the Closing handler lets that one close
        /// through.
        /// </summary>
        private bool closeMe;
        private string originalTitle;
        private bool mDisplayEquations;

        [DllImport("Gdi32.dll", EntryPoint="CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn(int p0, int p1, int p2, int p3, int p4, int p5);

        public AutoCompleteAdvisoryForm(VelveFen.Cipher.Core.Intellisense.IIntellisenseManager iManager)
        {
            // InitializeComponent must run first, because it creates the control that setManager
            // is called on.
            this.InitializeComponent();
            this.autoCompleteAdvisoryControl1.setManager(iManager);
            this.originalTitle = this.Text;
        }

        public int SelectedTabPOSCount
        {
            get
            {
                return this.autoCompleteAdvisoryControl1.SelectedTabPOSCount;
            }
        }


        public string ConvertUniversalIndex(int lvIndex)
        {
            return this.autoCompleteAdvisoryControl1.ConvertUniversalIndex(lvIndex);
        }

        public int activeCategoryCount
        {
            get
            {
                return this.autoCompleteAdvisoryControl1.activeCategoryCount;
            }
        }

        public bool nextPOS()
        {
            return this.autoCompleteAdvisoryControl1.nextPOS();
        }

        public bool previousPOS()
        {
            return this.autoCompleteAdvisoryControl1.previousPOS();
        }

        public VelveFen.Cipher.Core.Intellisense.AutoCompleteResultSet Results
        {
            get
            {
                return this.autoCompleteAdvisoryControl1.Results;
            }
            set
            {
                this.autoCompleteAdvisoryControl1.Results = value;
            }
        }

        public bool DisplayEquations
        {
            get
            {
                return this.mDisplayEquations;
            }
            set
            {
                this.mDisplayEquations = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The fade timer is not in components, so it is stopped and released here.
            if (disposing)
            {
                this.timer1.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoCompleteAdvisoryForm));
            this.timer1 = new System.Timers.Timer();
            this.autoCompleteAdvisoryControl1 = new AutoCompleteAdvisoryControl();
            this.timer1.BeginInit();
            this.SuspendLayout();
            this.timer1.Enabled = true;
            this.timer1.Interval = 33;
            this.timer1.SynchronizingObject = this;
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Tick);
            this.autoCompleteAdvisoryControl1.AdvisoryHeight = 5;
            this.autoCompleteAdvisoryControl1.BackColor = System.Drawing.SystemColors.Window;
            this.autoCompleteAdvisoryControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.autoCompleteAdvisoryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.autoCompleteAdvisoryControl1.Location = new System.Drawing.Point(0, 0);
            this.autoCompleteAdvisoryControl1.Name = "autoCompleteAdvisoryControl1";
            this.autoCompleteAdvisoryControl1.Size = new System.Drawing.Size(472, 151);
            this.autoCompleteAdvisoryControl1.TabIndex = 0;
            this.autoCompleteAdvisoryControl1.AutoCompleteSelected += new System.EventHandler(this.autoCompleteAdvisoryControl1_AutoCompleteSelected);
            this.autoCompleteAdvisoryControl1.Load += new System.EventHandler(this.autoCompleteAdvisoryControl1_Load);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(472, 151);
            this.ControlBox = false;
            this.Controls.Add(this.autoCompleteAdvisoryControl1);
            this.Font = new System.Drawing.Font("Arial Unicode MS", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoCompleteAdvisoryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AutoCompleteAdvisoryForm_Closing);
            this.Load += new System.EventHandler(this.AutoCompleteAdvisoryForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AutoCompleteAdvisoryForm_Paint);
            this.timer1.EndInit();
            this.ResumeLayout(false);
        }

        private void timer1_Tick(object sender, ElapsedEventArgs e)
        {
            // Drops an Elapsed event that was already queued when Stop ran.
            if (!this.timer1.Enabled)
            {
                return;
            }
            double fadeStep = 0.1;
            if (this.fadingOut)
            {
                // At or below one step, one more subtraction would reach zero or less, so the fade
                // ends here. closeMe must be set before Close, or the Closing handler would cancel
                // the close and start the fade again.
                if (this.Opacity <= fadeStep)
                {
                    this.closeMe = true;
                    this.timer1.Stop();
                    this.Close();
                }
                else
                {
                    this.Opacity -= fadeStep;
                }
            }
            else
            {
                // Compares with 0.99 rather than 1, because repeated 0.1 additions need not land
                // exactly on 1. From 0 it takes about ten ticks, roughly a third of a second,
                // before this snaps Opacity to 1 and stops.
                if (this.Opacity >= 0.99)
                {
                    this.Opacity = 1;
                    this.timer1.Stop();
                    return;
                }
                this.Opacity += fadeStep;
            }
        }

        public int SelectedIntellisenseIndex
        {
            get
            {
                return this.autoCompleteAdvisoryControl1.SelectedIntellisenseIndex;
            }
        }

        public bool ShowNuance
        {
            get
            {
                return this.autoCompleteAdvisoryControl1.ShowNuance;
            }
            set
            {
                this.autoCompleteAdvisoryControl1.ShowNuance = value;
            }
        }

        /// <summary>
        /// Called from Load: starts fully transparent and lets the timer raise opacity.
        /// </summary>
        private void ShowAutoCompleteForm()
        {
            this.fadingOut = false;
            this.Opacity = 0;
            this.timer1.Start();
        }

        /// <summary>
        /// Also called by the Closing handler. Calling it during a fade-in reverses direction from
        /// the current opacity.
        /// </summary>
        public void beginFadeOut()
        {
            this.fadingOut = true;
            this.timer1.Start();
        }

        public void ShowNouns()
        {
            this.autoCompleteAdvisoryControl1.ShowNouns();
        }

        public void ShowVerbs()
        {
            this.autoCompleteAdvisoryControl1.ShowVerbs();
        }

        public void ShowAdjectives()
        {
            this.autoCompleteAdvisoryControl1.ShowAdjectives();
        }

        public void ShowAdverbs()
        {
            this.autoCompleteAdvisoryControl1.ShowAdverbs();
        }

        /// <summary>
        /// A close that did not come from the finished fade is cancelled and turns into a fade-out,
        /// which closes the form at its end.
        /// </summary>
        private void AutoCompleteAdvisoryForm_Closing(object sender, CancelEventArgs e)
        {
            if (!this.closeMe)
            {
                e.Cancel = true;
                this.beginFadeOut();
            }
        }

        private void AutoCompleteAdvisoryForm_Load(object sender, EventArgs e)
        {
            this.ShowAutoCompleteForm();
        }

        /// <summary>
        /// Only clears the window text; none of the three arguments is read.
        /// </summary>
        public void SetResultStatus(bool _tooMany, bool _tooFew, int i)
        {
            try
            {
                this.Text = "";
            }
            catch (System.Exception)
            {
                // ignored
            }
        }

        private void autoCompleteAdvisoryControl1_AutoCompleteSelected(object sender, EventArgs e)
        {
            // With no subscribers the selection is not passed on.
            if (this.AutoCompleteSelected != null)
            {
                this.AutoCompleteSelected(sender, e);
            }
        }

        private void autoCompleteAdvisoryControl1_Load(object sender, EventArgs e)
        {
        }

        private void AutoCompleteAdvisoryForm_Paint(object sender, PaintEventArgs e)
        {
        }

    }

}
