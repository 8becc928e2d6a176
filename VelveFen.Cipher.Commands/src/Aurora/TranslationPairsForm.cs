using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VelveFen.Cipher.Core.AbstractForms;
using VelveFen.Cipher.Core.Resources;

namespace VelveFen.Cipher.Core.Forms
{
	/// <summary>
	/// Edits the session's translation pairs: the target of the selected pair is typed below the
	/// list. On OK the changed pairs are sent to the session.
	/// </summary>
	internal class TranslationPairsForm : TranslateableForm, ITranslationPairsForm
	{
		private PairsInfo m_Pairs;

		private ListView lvPairs;
		private ColumnHeader colSource;
		private ColumnHeader colTarget;
		private Label lblTarget;
		private TextBox txtTarget;

		public TranslationPairsForm()
		{
			InitializeComponent();
		}

		public PairsInfo TranslationPairs
		{
			set
			{
				m_Pairs = value;
				lvPairs.Items.Clear();
				// Tag keeps the original pair so OnOk can compare the edited target with it. A
				// null value throws.
				foreach( PairInfo pair in value.Pairs )
				{
					ListViewItem item = new ListViewItem( new string[] { pair.Source, pair.Target } );
					item.Tag = pair;
					lvPairs.Items.Add( item );
				}
			}
		}

		protected override void OnLoad( EventArgs e )
		{
			this.SetUITextUsingBackgroundThread( ResourceMap.Map.TranslationPairsFormPath );
			base.OnLoad( e );
		}

		protected override void OnOk( CancelEventArgs args )
		{
			// Only pairs whose target differs from the original are sent; the original PairInfo
			// objects are never modified.
			ArrayList changed = new ArrayList();
			foreach( ListViewItem item in lvPairs.Items )
			{
				PairInfo pair = (PairInfo) item.Tag;
				if( item.SubItems[ 1 ].Text != pair.Target )
				{
					// Every field except the target is copied from the original pair.
					changed.Add( new PairInfo( pair.ID, pair.Source, item.SubItems[ 1 ].Text, pair.GenderID, pair.Clue, pair.Meaning, pair.PartOfSpeech ) );
				}
			}

			try
			{
				ISessionService sessionSvc = ServiceProvider.GetService( typeof( ISessionService ) ) as ISessionService;
				// This is called even when nothing changed, with an empty array.
				sessionSvc.UpdateTranslationPairs( m_Pairs.CodePageID, (PairInfo[]) changed.ToArray( typeof( PairInfo ) ) );
			}
			catch( Exception ex )
			{
				args.Cancel = true;
				HandleException( ex );
			}
		}

		private void lvPairs_SelectedIndexChanged( object sender, EventArgs e )
		{
			txtTarget.Enabled = lvPairs.SelectedItems.Count > 0;
			// With no selection the box is disabled and emptied. Setting Text raises TextChanged,
			// which writes the same text back or does nothing.
			txtTarget.Text = txtTarget.Enabled ? lvPairs.SelectedItems[ 0 ].SubItems[ 1 ].Text : string.Empty;
		}

		private void txtTarget_TextChanged( object sender, EventArgs e )
		{
			if( lvPairs.SelectedItems.Count > 0 )
			{
				// Edits go straight into the list cell, which holds the pending value until OK.
				lvPairs.SelectedItems[ 0 ].SubItems[ 1 ].Text = txtTarget.Text;
			}
		}

		private void InitializeComponent()
		{
			this.lvPairs = new ListView();
			this.colSource = new ColumnHeader();
			this.colTarget = new ColumnHeader();
			this.lblTarget = new Label();
			this.txtTarget = new TextBox();
			this.SuspendLayout();
			// 
			// lvPairs
			// 
			this.lvPairs.Columns.AddRange( new ColumnHeader[] { this.colSource, this.colTarget } );
			this.lvPairs.FullRowSelect = true;
			this.lvPairs.HideSelection = false;
			this.lvPairs.Location = new System.Drawing.Point( 8, 8 );
			this.lvPairs.MultiSelect = false;
			this.lvPairs.Name = "lvPairs";
			this.lvPairs.Size = new System.Drawing.Size( 396, 184 );
			this.lvPairs.TabIndex = 2;
			this.lvPairs.View = View.Details;
			this.lvPairs.SelectedIndexChanged += new System.EventHandler( this.lvPairs_SelectedIndexChanged );
			// 
			// colSource
			// 
			this.colSource.Text = "Source";
			this.colSource.Width = 190;
			// 
			// colTarget
			// 
			this.colTarget.Text = "Target";
			this.colTarget.Width = 190;
			// 
			// lblTarget
			// 
			this.lblTarget.Location = new System.Drawing.Point( 8, 203 );
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size( 72, 16 );
			this.lblTarget.Text = "Target";
			// 
			// txtTarget
			// 
			this.txtTarget.Enabled = false;
			this.txtTarget.Location = new System.Drawing.Point( 88, 200 );
			this.txtTarget.Name = "txtTarget";
			this.txtTarget.Size = new System.Drawing.Size( 316, 20 );
			this.txtTarget.TabIndex = 3;
			this.txtTarget.TextChanged += new System.EventHandler( this.txtTarget_TextChanged );
			// 
			// TranslationPairsForm
			// 
			this.Controls.Add( this.lvPairs );
			this.Controls.Add( this.lblTarget );
			this.Controls.Add( this.txtTarget );
			this.ActiveControl = this.lvPairs;
			this.Name = "TranslationPairsForm";
			this.Text = "Translation Pairs";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
