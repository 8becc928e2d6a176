/*
 * Shows two linked lists for leverage. The upper list shows the parsed phrases of the assigned
 * LeverageInfo by SourceText. The lower list shows the leveragable phrases of the selected parsed
 * phrase by PhraseText. Assigning LeverageInfo binds the upper list, and a selection change or
 * left click there reloads the lower one. The row picked below is written to the parsed phrase's
 * SelectedLeveragablePhraseIndex and reselected when that phrase is shown again.
 */
using System;
using System.ComponentModel;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Resources;
using VelveFen.Cipher.Core.Controls;
using System.Windows.Forms;
using VelveFen.Cipher.Commands.Forms;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// This control applies to Leverage only.
	/// </summary>
	internal sealed class LeveragedPhrasesControl : TranslateableControl
	{
		private IContainer components;
		private ListBox lstParsedPhrases;
		private ListControlToolTip toolTip;
		private ListBox lstLeveragablePhrases;
		private LeverageInfo m_LeverageInfo;
		private Label lblParsedPhrases;
		private Label lblLeveragablePhrases;
		
		public LeveragedPhrasesControl()
		{
			InitializeComponent();
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public LeverageInfo LeverageInfo
		{
			get { return m_LeverageInfo; }
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( "LeverageInfo" );
				}

				m_LeverageInfo = value;
				// Rebinds the upper list at once, so a new LeverageInfo replaces what is shown
				// without any further call.
				LoadParsedPhrases( value.ParsedPhrases );
			}
		}

		private ParsedPhraseInfo SelectedParsedPhrase
		{
			// Null when the upper list has no selection, which the handlers check before using it.
			get { return (ParsedPhraseInfo) this.lstParsedPhrases.SelectedItem; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Runs each time a different service provider is set on the base class. The base
		/// translation method has no catch of its own, so its exceptions are caught here and shown
		/// as a warning.
		/// </summary>
		protected override void OnServiceProviderChanged()
		{
			if( this.DesignMode )
			{
				return;
			}

			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				try
				{
					SetUITextUsingBackgroundThread( ResourceMap.Map.LeveragedPhrasesControlPath );
				}
				catch( Exception ex )
				{
					HandleException( ex );
				}
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		private void OnSelectedParsedPhraseChanged( object sender, EventArgs e )
		{
			LoadLeveragablePhrases( SelectedParsedPhrase );
		}

		/// <summary>
		/// A left click on a row selects it and reloads the lower list even when that row was
		/// already selected, which restores its stored choice. IndexFromPoint gives -1 below the
		/// last row, so a click there does nothing.
		/// </summary>
		private void lstParsedPhrases_MouseDown( object sender, MouseEventArgs e )
		{
			if( e.Button != MouseButtons.Left ) return;
			int index = this.lstParsedPhrases.IndexFromPoint( e.X, e.Y );
			if( index != -1 ) // == -1 if null area
			{
				this.lstParsedPhrases.SelectedIndex = index;
				ParsedPhraseInfo item = (ParsedPhraseInfo) this.lstParsedPhrases.Items[ index ];
				LoadLeveragablePhrases( item );

			}
		}

		private void lstLeveragablePhrases_SelectedIndexChanged( object sender, EventArgs e )
		{
			// The choice is stored on the parsed phrase so it is restored when that phrase is
			// selected again. With no parsed phrase selected there is nothing to store it on.
			if( SelectedParsedPhrase == null ) return;
			SelectedParsedPhrase.SelectedLeveragablePhraseIndex = lstLeveragablePhrases.SelectedIndex;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lstParsedPhrases = new System.Windows.Forms.ListBox();
			this.toolTip = new ListControlToolTip( this.components );
			this.lstLeveragablePhrases = new System.Windows.Forms.ListBox();
			this.lblParsedPhrases = new System.Windows.Forms.Label();
			this.lblLeveragablePhrases = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.toolTip)).BeginInit();
			this.SuspendLayout();
			// 
			// lstParsedPhrases
			// 
			this.lstParsedPhrases.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolTip.SetEnableItemTips(this.lstParsedPhrases, true);
			this.lstParsedPhrases.Location = new System.Drawing.Point(0, 24);
			this.lstParsedPhrases.Name = "lstParsedPhrases";
			this.lstParsedPhrases.Size = new System.Drawing.Size(364, 108);
			this.lstParsedPhrases.TabIndex = 0;
			this.lstParsedPhrases.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstParsedPhrases_MouseDown);
			this.lstParsedPhrases.SelectedIndexChanged += new System.EventHandler(this.OnSelectedParsedPhraseChanged);
			// 
			// lstLeveragablePhrases
			// 
			this.lstLeveragablePhrases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolTip.SetEnableItemTips(this.lstLeveragablePhrases, true);
			this.lstLeveragablePhrases.Location = new System.Drawing.Point(0, 168);
			this.lstLeveragablePhrases.Name = "lstLeveragablePhrases";
			this.lstLeveragablePhrases.Size = new System.Drawing.Size(364, 160);
			this.lstLeveragablePhrases.TabIndex = 1;
			this.lstLeveragablePhrases.SelectedIndexChanged += new EventHandler( lstLeveragablePhrases_SelectedIndexChanged );
			// 
			// lblParsedPhrases
			// 
			this.lblParsedPhrases.Location = new System.Drawing.Point(0, 0);
			this.lblParsedPhrases.Name = "lblParsedPhrases";
			this.lblParsedPhrases.TabIndex = 2;
			this.lblParsedPhrases.Text = "Phrase";
			// 
			// lblLeveragablePhrases
			// 
			this.lblLeveragablePhrases.Location = new System.Drawing.Point(0, 144);
			this.lblLeveragablePhrases.Name = "lblLeveragablePhrases";
			this.lblLeveragablePhrases.TabIndex = 3;
			this.lblLeveragablePhrases.Text = "Leverage";
			// 
			// LeveragedPhrasesControl
			// 
			this.Controls.Add(this.lstLeveragablePhrases);
			this.Controls.Add(this.lstParsedPhrases);
			this.Controls.Add(this.lblParsedPhrases);
			this.Controls.Add(this.lblLeveragablePhrases);
			this.Name = "LeveragedPhrasesControl";
			this.Size = new System.Drawing.Size(364, 328);
			((System.ComponentModel.ISupportInitialize)(this.toolTip)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
		#endregion
	 
	    #region Private methods
		private void LoadParsedPhrases( ParsedPhraseInfo[] parsedPhrases )
		{
			this.lstParsedPhrases.DisplayMember = "SourceText";
			this.lstParsedPhrases.DataSource = parsedPhrases;
			// Whatever binding left selected is loaded into the lower list. With an empty array
			// nothing is selected, and the lower list keeps its old rows.
			ParsedPhraseInfo info = (ParsedPhraseInfo) this.lstParsedPhrases.SelectedItem;
			if ( info != null )
			{
				LoadLeveragablePhrases( info );
			}
		}

		private void LoadLeveragablePhrases( ParsedPhraseInfo item )
		{
			if( item == null ) return;

			// The stored choice is read first: clearing and binding change the selection, and the
			// change handler stores that on the item.
			int selectedIndex = item.SelectedLeveragablePhraseIndex;
			this.lstLeveragablePhrases.DataSource = null;
			this.lstLeveragablePhrases.DisplayMember = "PhraseText";
			this.lstLeveragablePhrases.DataSource = item.LeveragablePhrases;
			// A negative stored index means no choice was made, so the selection from binding
			// stays. Otherwise the index must be below the count of LeveragablePhrases, or the
			// ListBox throws.
			if ( selectedIndex >= 0 )
			{
				this.lstLeveragablePhrases.SelectedIndex = selectedIndex;
			}
		}
		#endregion

	}
}
