/*
 * A borderless-looking, topmost tool window that hosts a TermProofAdvisoryControl, passes its
 * results, navigation and selected-index members straight through, and re-raises its
 * TermProofSelected event as its own. The window fades in when it loads and fades out when it
 * closes, both stepped by one timer whose ticks run on the form's thread because its
 * SynchronizingObject is the form. The first close request is cancelled and starts the fade-out.
 * When opacity nearly reaches zero, the tick sets isClosing and calls Close again, and that second
 * close is let through.
 */
using System;
using VelveFen.Cipher.Core.Intellisense;
using VelveFen.Cipher.Core;
using VelveFen.Structures;
using System.Windows.Forms;
namespace VelveFen.Cipher.Commands.Forms.Intellisense {
	public class TermProofAdvisoryForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.Container components;
		private TermProofAdvisoryControl termProofAdvisoryControl1;
		private System.Timers.Timer fadeTimer;
		/// <summary>
		/// Chooses the direction of each tick: true lowers Opacity toward closing, false raises it
		/// toward fully shown.
		/// </summary>
		private bool _fadeOut = false;
		/// <summary>
		/// Set only by the tick just before it calls Close, so AdvisoryForm_Closing lets that close
		/// through instead of cancelling it again.
		/// </summary>
		private bool isClosing = false;

		public event System.EventHandler TermProofSelected;

		#region Fade In/out

		public TermProofAdvisoryForm(IIntellisenseManager iManager) {
			InitializeComponent();
			termProofAdvisoryControl1.setManager(iManager);
		}

		private void fadeTimer_Tick(object sender, System.Timers.ElapsedEventArgs e) {
			// Queued Elapsed callbacks can still arrive after Stop, so ticks are ignored once the
			// timer is stopped.
			if (!fadeTimer.Enabled) return;
			double fade_step = .1;

			if (_fadeOut) {
				// At 0.1 per 33 ms tick, a fade from 1 closes after about ten ticks. Closing once
				// the opacity is at or below one step avoids waiting for repeated double
				// subtraction to land exactly on zero.
				if (Opacity <= fade_step) {
					isClosing = true;
					fadeTimer.Stop();
					Close();
				} else {
					Opacity -= fade_step;
				}
			} else {
				// Repeated additions of 0.1 may stop just short of 1, so any value of .99 or more
				// is snapped to 1 and the fade ends.
				if (Opacity >= .99) {
					Opacity = 1;
					fadeTimer.Stop();
				} else {
					Opacity += fade_step;
				}
			}
		}


		private void FadeInForm() {
			_fadeOut = false;
			// Starting at 0 makes the form appear invisible first. The timer is already enabled by
			// InitializeComponent, so Start only makes sure it runs.
			this.Opacity = 0;
			this.fadeTimer.Start();
		}

		public void beginFadeOut() {
			_fadeOut = true;
			fadeTimer.Start();
		}
		#endregion


		public int ConvertUniversalIndex(int lvIndex) {
			return termProofAdvisoryControl1.ConvertUniversalIndex(lvIndex);
		}
		public int activeCategoryCount {
			get {
				return termProofAdvisoryControl1.activeCategoryCount;
			}
		}
		public bool nextPOS() {
			return termProofAdvisoryControl1.nextPOS();
		}
		public bool previousPOS() {
			return termProofAdvisoryControl1.previousPOS();
		}

		public TermProofResultSet Results {
			set {
				termProofAdvisoryControl1.Results = value;
			}
			get {
				return termProofAdvisoryControl1.Results;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
				// The fade timer is not in components, so it is stopped and released here.
				fadeTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		public int SelectedIntellisenseIndex {
			get {
				return termProofAdvisoryControl1.SelectedIntellisenseIndex;
			}
		}

		private void AdvisoryForm_Load(object sender, System.EventArgs e) {
			FadeInForm();
		}

		private void termProofAdvisoryControl1_TermProofSelected(object sender, System.EventArgs e) {
			// Re-raises with the control as sender, so handlers see the control rather than this
			// form.
			if (TermProofSelected != null) TermProofSelected(sender, e);
		}

		private void AdvisoryForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (!isClosing) {
				// Cancelling keeps the window open while the fade-out runs; the tick closes it for
				// real later.
				e.Cancel = true;
				this.beginFadeOut();
			}
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TermProofAdvisoryForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.termProofAdvisoryControl1 = new TermProofAdvisoryControl();
			this.fadeTimer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.fadeTimer)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// fadeTimer
			// 
			this.fadeTimer.Enabled = true;
			this.fadeTimer.Interval = 33;
			this.fadeTimer.SynchronizingObject = this;
			this.fadeTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.fadeTimer_Tick);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.termProofAdvisoryControl1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 198);
			this.panel1.TabIndex = 1;
			// 
			// termProofAdvisoryControl1
			// 
			this.termProofAdvisoryControl1.AdvisoryHeight = 5;
			this.termProofAdvisoryControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.termProofAdvisoryControl1.Location = new System.Drawing.Point(0, 0);
			this.termProofAdvisoryControl1.Name = "termProofAdvisoryControl1";
			this.termProofAdvisoryControl1.Size = new System.Drawing.Size(472, 200);
			this.termProofAdvisoryControl1.TabIndex = 0;
			this.termProofAdvisoryControl1.TermProofSelected += new System.EventHandler(this.termProofAdvisoryControl1_TermProofSelected);
			// 
			// AdvisoryForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(464, 198);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TermProofAdvisoryForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.AdvisoryForm_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AdvisoryForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.fadeTimer)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
