/*
 * Hosts the leveraged-phrases control above the inherited OK and Cancel buttons, and passes data
 * and services down to it. LeverageInfo reads and writes straight through to the control. Setting
 * ServiceProvider hands the provider to the control, which loads its own text, before storing it
 * on the form. On load the form translates its own text, then runs the base Load, which focuses
 * the window.
 */
using System;
using System.Resources;
using System.ComponentModel;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Commands.Forms;
using System.Windows.Forms;
using System.Drawing;

namespace VelveFen.Cipher.Core.Forms
{
    /// <summary>
    /// This form applies to Leverage only.
    /// </summary>
    internal class LeveragedPhrasesForm : TranslateableForm, ILeveragedPhrasesForm
    {
        private IContainer components;
        private LeveragedPhrasesControl m_LeveragedPhrasesControl;

        public LeveragedPhrasesForm()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LeveragedPhrasesControl LeveragedPhrasesControl
        {
            // The instance is created in InitializeComponent and never replaced, so this returns
            // the same control for the form's whole life.
            get { return m_LeveragedPhrasesControl; }
        }

        /// <summary>
        /// This forwards to the child control, whose setter rejects null and rebinds the lists.
        /// </summary>
        public LeverageInfo LeverageInfo
        {
            get { return LeveragedPhrasesControl.LeverageInfo; }
            set { LeveragedPhrasesControl.LeverageInfo = value; }
        }

        public override EltarioServiceProvider ServiceProvider
        {
            get
            {
                return base.ServiceProvider;
            }
            set
            {
                // The control is set first, and this starts its own text load. If it throws, the
                // form's provider is left unchanged.
                LeveragedPhrasesControl.EltarioServiceProvider = value;
                // A null value never gets here, because the control's setter throws first.
                base.ServiceProvider = value;
            }
        }

        protected override void OnLoad( System.EventArgs e )
        {
            // The text is loaded before base.OnLoad, so Load handlers see translated text.
            // ServiceProvider must be set before the form is shown.
            this.SetUITextUsingBackgroundThread( ResourceMap.Map.LeveragedPhrasesFormPath );
            base.OnLoad( e );
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The base constructor has already created btnOk and btnCancel, so here they are only
        /// moved and resized to sit under the control. Each SetChildIndex call moves its control to
        /// the front, so btnCancel ends frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LeveragedPhrasesForm));
            this.m_LeveragedPhrasesControl = new LeveragedPhrasesControl();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(224, 332);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 24);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(304, 332);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            // 
            // m_LeveragedPhrasesControl
            // 
            this.m_LeveragedPhrasesControl.Anchor = ( (AnchorStyles) ( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom ) 
                | AnchorStyles.Left ) 
                | AnchorStyles.Right ) ) );
            this.m_LeveragedPhrasesControl.Location = new System.Drawing.Point( 8, 8 );
            this.m_LeveragedPhrasesControl.Name = "leveragedPhrasesControl";
            this.m_LeveragedPhrasesControl.Size = new System.Drawing.Size( 364, 308 );
            this.m_LeveragedPhrasesControl.TabIndex = 2;
            // 
            // LeveragedPhrasesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 362);
            this.Controls.Add(this.m_LeveragedPhrasesControl);
            this.Icon = ( (Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "LeveragedPhrasesForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LeveragePhraseForm";
            this.Controls.SetChildIndex( this.m_LeveragedPhrasesControl, 0 );
            this.Controls.SetChildIndex( this.btnOk, 0 );
            this.Controls.SetChildIndex( this.btnCancel, 0 );
            this.ResumeLayout(false);

        }
        #endregion

        #region Events
        #endregion

    }
}
