/*
 * Lets the user pick a keyword scope, loads that scope's keywords from the web service into a
 * cached list, and shows the ones that contain the filter text, ignoring case. Selected keywords
 * can be sent to the stop list or moved to the one selected target domain. After either call the
 * scope is fetched again from the service. UpdateButtonStatus runs after each selection change and
 * after each rebuild of the keyword list, so buttons that read SelectedItems[0] of the domain list
 * are only enabled when that item exists. Activating a keyword row opens a sense editor and writes
 * the returned meaning into that row on screen only.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Forms;
using VelveFen.Cipher.Core.Services;
using VelveFen.Cipher.Core.WebService;
using VelveFen.Structures;

using VelveFen.Equations;

namespace VelveFen.Cipher.Commands.Forms  {
	public class KeywordManageForm : System.Windows.Forms.Form	{
		/// <summary>
		/// The meaning sub-item is the fourth entry of each row, after icon, frequency and
		/// keyword text.
		/// </summary>
		private const int MeaningColumnIndex = 3;
		private System.Windows.Forms.TextBox txtFilter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbParentType;
		private System.Windows.Forms.ListView lvKeywords;
		private System.Windows.Forms.ListView lvTargetDomains;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Every server call in this form goes through this service and passes the session id taken
		/// from iManager.
		/// </summary>
		private VelveFenWebService service;
		/// <summary>
		/// Used here only to read ServiceProvider.SessionInfo.SessionID. The item-activate handler
		/// creates its own service manager instead.
		/// </summary>
		protected IEltarioServiceManager iManager;
		private System.Windows.Forms.Button btnStopCapture;
		private System.Windows.Forms.Button btnAdd2DomainasNoun;
		private System.Windows.Forms.Button btnAdd2DomainasVerb;
		private System.Windows.Forms.Button btnAdd2DomainasAdj;
		private System.Windows.Forms.Button btnAdd2DomainasAdverb;
		private System.Windows.Forms.Button btnAddwMeaning;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ColumnHeader columnHeader_1;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Button btnAddPhrase;

		/// <summary>
		/// Selection-dependent buttons are disabled before the form is shown, since both lists are
		/// still empty.
		/// </summary>
		public KeywordManageForm(
			VelveFenWebService _service, 
			IEltarioServiceManager _iManager		
		) {
			service = _service;
			iManager = _iManager;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			UpdateButtonStatus();
		}

		/// <summary>
		/// Holds the unfiltered keyword set for the chosen scope; the filter is reapplied from this
		/// list without calling the service again.
		/// </summary>
		private ArrayList arl_keywords = new ArrayList();
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )	{
			if( disposing )	{
				if (components != null) 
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KeywordManageForm));
			this.cmbParentType = new System.Windows.Forms.ComboBox();
			this.lvKeywords = new System.Windows.Forms.ListView();
			this.columnHeader_1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.lvTargetDomains = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.txtFilter = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.btnAdd2DomainasNoun = new System.Windows.Forms.Button();
			this.btnStopCapture = new System.Windows.Forms.Button();
			this.btnAdd2DomainasVerb = new System.Windows.Forms.Button();
			this.btnAdd2DomainasAdj = new System.Windows.Forms.Button();
			this.btnAdd2DomainasAdverb = new System.Windows.Forms.Button();
			this.btnAddwMeaning = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnAddPhrase = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmbParentType
			// 
			this.cmbParentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbParentType.Items.AddRange(new object[] {
															   "Session",
															   "Product",
															   "Organization",
															   "User"});
			this.cmbParentType.Location = new System.Drawing.Point(416, 32);
			this.cmbParentType.Name = "cmbParentType";
			this.cmbParentType.Size = new System.Drawing.Size(256, 21);
			this.cmbParentType.TabIndex = 4;
			this.cmbParentType.SelectedIndexChanged += new System.EventHandler(this.cmbParentType_SelectedIndexChanged);
			// 
			// lvKeywords
			// 
			this.lvKeywords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader_1,
																						 this.columnHeader2,
																						 this.columnHeader3,
																						 this.columnHeader4});
			this.lvKeywords.ContextMenu = this.contextMenu1;
			this.lvKeywords.FullRowSelect = true;
			this.lvKeywords.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvKeywords.HideSelection = false;
			this.lvKeywords.Location = new System.Drawing.Point(24, 96);
			this.lvKeywords.Name = "lvKeywords";
			this.lvKeywords.Size = new System.Drawing.Size(240, 284);
			this.lvKeywords.SmallImageList = this.imageList;
			this.lvKeywords.TabIndex = 1;
			this.lvKeywords.View = System.Windows.Forms.View.Details;
			this.lvKeywords.ItemActivate += new System.EventHandler(this.lvKeywords_ItemActivate);
			this.lvKeywords.SelectedIndexChanged += new System.EventHandler(this.lvKeywords_SelectedIndexChanged);
			// 
			// columnHeader_1
			// 
			this.columnHeader_1.Text = "";
			this.columnHeader_1.Width = 24;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "#";
			this.columnHeader2.Width = 30;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Keyword/Phrase";
			this.columnHeader3.Width = 164;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Meaning";
			this.columnHeader4.Width = 164;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1,
																						 this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Add Words to Stop List";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "Add Words to Domain";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvTargetDomains
			// 
			this.lvTargetDomains.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader1});
			this.lvTargetDomains.FullRowSelect = true;
			this.lvTargetDomains.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvTargetDomains.HideSelection = false;
			this.lvTargetDomains.Location = new System.Drawing.Point(488, 96);
			this.lvTargetDomains.MultiSelect = false;
			this.lvTargetDomains.Name = "lvTargetDomains";
			this.lvTargetDomains.Size = new System.Drawing.Size(200, 284);
			this.lvTargetDomains.TabIndex = 3;
			this.lvTargetDomains.View = System.Windows.Forms.View.Details;
			this.lvTargetDomains.SelectedIndexChanged += new System.EventHandler(this.lvTargetDomains_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Subject Matter Domain";
			this.columnHeader1.Width = 175;
			// 
			// txtFilter
			// 
			this.txtFilter.Location = new System.Drawing.Point(216, 72);
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(48, 20);
			this.txtFilter.TabIndex = 0;
			this.txtFilter.Text = "";
			this.txtFilter.TextChanged += new System.EventHandler(this.text_Changed);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(80, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Filter Keyword(s) By:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(488, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Target:";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(544, 389);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 23);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Close";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(416, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(168, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "Keyword/Phrase Scope:";
			// 
			// btnAdd2DomainasNoun
			// 
			this.btnAdd2DomainasNoun.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd2DomainasNoun.Location = new System.Drawing.Point(323, 216);
			this.btnAdd2DomainasNoun.Name = "btnAdd2DomainasNoun";
			this.btnAdd2DomainasNoun.Size = new System.Drawing.Size(104, 23);
			this.btnAdd2DomainasNoun.TabIndex = 12;
			this.btnAdd2DomainasNoun.Text = "Add as Noun >>";
			this.btnAdd2DomainasNoun.Click += new System.EventHandler(this.btnAdd2DomainasNoun_Click);
			// 
			// btnStopCapture
			// 
			this.btnStopCapture.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStopCapture.Location = new System.Drawing.Point(72, 389);
			this.btnStopCapture.Name = "btnStopCapture";
			this.btnStopCapture.Size = new System.Drawing.Size(120, 23);
			this.btnStopCapture.TabIndex = 13;
			this.btnStopCapture.Text = "Stop Capture";
			this.btnStopCapture.Click += new System.EventHandler(this.btnStopCapture_Click);
			// 
			// btnAdd2DomainasVerb
			// 
			this.btnAdd2DomainasVerb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd2DomainasVerb.Location = new System.Drawing.Point(323, 248);
			this.btnAdd2DomainasVerb.Name = "btnAdd2DomainasVerb";
			this.btnAdd2DomainasVerb.Size = new System.Drawing.Size(104, 23);
			this.btnAdd2DomainasVerb.TabIndex = 14;
			this.btnAdd2DomainasVerb.Text = "Add as Verb >>";
			this.btnAdd2DomainasVerb.Click += new System.EventHandler(this.btnAdd2DomainasVerb_Click);
			// 
			// btnAdd2DomainasAdj
			// 
			this.btnAdd2DomainasAdj.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd2DomainasAdj.Location = new System.Drawing.Point(323, 280);
			this.btnAdd2DomainasAdj.Name = "btnAdd2DomainasAdj";
			this.btnAdd2DomainasAdj.Size = new System.Drawing.Size(104, 23);
			this.btnAdd2DomainasAdj.TabIndex = 15;
			this.btnAdd2DomainasAdj.Text = "Add as Adj. >>";
			this.btnAdd2DomainasAdj.Click += new System.EventHandler(this.btnAdd2DomainasAdj_Click);
			// 
			// btnAdd2DomainasAdverb
			// 
			this.btnAdd2DomainasAdverb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd2DomainasAdverb.Location = new System.Drawing.Point(323, 312);
			this.btnAdd2DomainasAdverb.Name = "btnAdd2DomainasAdverb";
			this.btnAdd2DomainasAdverb.Size = new System.Drawing.Size(104, 23);
			this.btnAdd2DomainasAdverb.TabIndex = 16;
			this.btnAdd2DomainasAdverb.Text = "Add as Adv. >>";
			this.btnAdd2DomainasAdverb.Click += new System.EventHandler(this.btnAdd2DomainasAdverb_Click);
			// 
			// btnAddwMeaning
			// 
			this.btnAddwMeaning.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddwMeaning.Location = new System.Drawing.Point(323, 136);
			this.btnAddwMeaning.Name = "btnAddwMeaning";
			this.btnAddwMeaning.Size = new System.Drawing.Size(104, 23);
			this.btnAddwMeaning.TabIndex = 17;
			this.btnAddwMeaning.Text = "Add >>";
			this.btnAddwMeaning.Click += new System.EventHandler(this.btnAddwMeaning_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(307, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(136, 64);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "With Meaning";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btnAddPhrase);
			this.groupBox2.Location = new System.Drawing.Point(307, 192);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(136, 192);
			this.groupBox2.TabIndex = 19;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Without Meaning";
			// 
			// btnAddPhrase
			// 
			this.btnAddPhrase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddPhrase.Location = new System.Drawing.Point(17, 152);
			this.btnAddPhrase.Name = "btnAddPhrase";
			this.btnAddPhrase.Size = new System.Drawing.Size(104, 23);
			this.btnAddPhrase.TabIndex = 20;
			this.btnAddPhrase.Text = "Add as Phrase >>";
			this.btnAddPhrase.Click += new System.EventHandler(this.btnAddPhrase_Click);
			// 
			// KeywordManageForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(714, 447);
			this.Controls.Add(this.btnAddwMeaning);
			this.Controls.Add(this.btnAdd2DomainasAdverb);
			this.Controls.Add(this.btnAdd2DomainasAdj);
			this.Controls.Add(this.btnAdd2DomainasVerb);
			this.Controls.Add(this.btnStopCapture);
			this.Controls.Add(this.btnAdd2DomainasNoun);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtFilter);
			this.Controls.Add(this.lvTargetDomains);
			this.Controls.Add(this.lvKeywords);
			this.Controls.Add(this.cmbParentType);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KeywordManageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Keyword/Phrase Migration";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.MigrationForm_Load);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region region: new controls

		private void cmbParentType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			updateKeywordList();
			// Needed for the no-scope case, where updateKeywordList returns before it reaches
			// updateKeywordsFiltered and so never refreshes the buttons itself.
			UpdateButtonStatus();
		}

		private void lvKeywords_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtonStatus();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			DoMigrate2Domain();
		}
		#endregion

		private void text_Changed(object sender, System.EventArgs e) {
			updateKeywordsFiltered();
		}

		/// <summary>
		/// Sends the selected keywords from the current scope to the stop list, then reloads that
		/// scope so the list reflects the change.
		/// </summary>
		private void migrateWords2StopListList() {
			//
			//  get selected keywords
			//
			ArrayList arl_words = new ArrayList();
			// Sub-item 2 is the keyword text, in the row layout that updateKeywordsFiltered
			// builds. The context-menu entry is not disabled when nothing is selected, so an empty
			// array can be sent.
			foreach( ListViewItem lvItem in lvKeywords.SelectedItems ) {
				// get keyword column item and add to array
				string wordText = lvItem.SubItems[ 2 ].Text;	
				arl_words.Add( wordText );
			}
			string[] keyword_list = (string[])arl_words.ToArray(typeof( string ));
			// The whole batch goes out in one service call, scoped by the current session id.
			service.add_keywords_to_stop_list( iManager.ServiceProvider.SessionInfo.SessionID , keyword_list );
			updateKeywordList();
		}
		private void menuItem1_Click(object sender, System.EventArgs e) {
			migrateWords2StopListList();
		}

		/// <summary>
		/// Moves the selected keywords to the one selected target domain, then reloads the keyword
		/// list. Every add button and the domain menu item end here; the part of speech is not
		/// passed on.
		/// </summary>
		private void DoMigrate2Domain() {
			//
			//  get the list of selected keywords
			//
			ArrayList arl_selected = new ArrayList();
			// Requires a selected domain; UpdateButtonStatus disables the callers when there is
			// none. Sub-item 1 holds the domain id that loadDomainList stores after the name.
			int targetDomainId = Convert.ToInt32( lvTargetDomains.SelectedItems[ 0 ].SubItems[ 1 ].Text );
			// Reads the same keyword sub-item as the stop-list path. The domain id was already
			// read above, before this loop starts.
			foreach( ListViewItem lvItem in lvKeywords.SelectedItems ) {
				// get keyword column item and add to array
				string keywordText = lvItem.SubItems[ 2 ].Text;	
				arl_selected.Add( keywordText );
			}
			string[] keyword_strings = (string[])arl_selected.ToArray(typeof( string ));
			// Only the keyword strings and the domain id are sent. A meaning entered through
			// ItemActivate is not included.
			service.migrate_keywords_with_meaning(
				iManager.ServiceProvider.SessionInfo.SessionID , 
				keyword_strings , targetDomainId );
			// The reload rebuilds every row, which clears the keyword selection and disables the
			// add buttons again.
			updateKeywordList();
		}
		private void menuItem2_Click(object sender, System.EventArgs e) {
			DoMigrate2Domain();
		}
		/// <summary>
		/// Adding to a domain needs both a keyword and a domain selected; stopping capture needs
		/// only a keyword.
		/// </summary>
		private void UpdateButtonStatus() {
			// Each of the add buttons, and the domain menu item below, uses the same two-selection
			// rule.
			btnAdd2DomainasNoun.Enabled = lvKeywords.SelectedItems.Count > 0 && lvTargetDomains.SelectedItems.Count > 0;
			btnAdd2DomainasVerb.Enabled = lvKeywords.SelectedItems.Count > 0 && lvTargetDomains.SelectedItems.Count > 0;
			btnAdd2DomainasAdj.Enabled = lvKeywords.SelectedItems.Count > 0 && lvTargetDomains.SelectedItems.Count > 0;
			btnAdd2DomainasAdverb.Enabled = lvKeywords.SelectedItems.Count > 0 && lvTargetDomains.SelectedItems.Count > 0;
			btnAddPhrase.Enabled = lvKeywords.SelectedItems.Count > 0 && lvTargetDomains.SelectedItems.Count > 0;
			btnAddwMeaning.Enabled = lvKeywords.SelectedItems.Count > 0 && lvTargetDomains.SelectedItems.Count > 0;
			// Index 1 is "Add Words to Domain". The stop-list entry at index 0 is never enabled or
			// disabled here.
			contextMenu1.MenuItems[1].Enabled = lvKeywords.SelectedItems.Count > 0 && lvTargetDomains.SelectedItems.Count > 0;
			btnStopCapture.Enabled = lvKeywords.SelectedItems.Count > 0;
		}	

		private void loadDomainList() {
			// The returned list holds parallel ids and names collections. Row i pairs names[i]
			// with ids[i].
			DomainList dl = service.get_org_domains(iManager.ServiceProvider.SessionInfo.SessionID);
			ArrayList al_lvItems = new ArrayList();
			// A null id list is treated as no domains, leaving the target list empty. names is
			// indexed in step with ids.
			if (dl.ids == null) dl.ids = new ArrayList();
			for( int i = 0 ; i < dl.ids.Count ; i ++ ) {
				string[] lvdata = { 
									  dl.names[ i ].ToString() , 
									  dl.ids[ i ].ToString() , 
								  };				
				// An image index of -1 leaves the domain row without an icon.
				ListViewItem lvItem = new ListViewItem( lvdata , -1 );
				al_lvItems.Add( lvItem );
			}
			// The old rows are cleared first, so a second load replaces the list instead of adding
			// duplicates. Any previous domain selection is lost.
			lvTargetDomains.Items.Clear();					
			lvTargetDomains.Items.AddRange( (ListViewItem[])al_lvItems.ToArray( typeof( ListViewItem ) ) );
		}

			
		/// <summary>
		/// The cached list is cleared before the early return, so with no scope chosen the filter
		/// shows nothing.
		/// </summary>
		private void updateKeywordList() {
			int selectedIndex = cmbParentType.SelectedIndex;
			// The cache is emptied before the service is queried, so a scope with no keywords, or
			// the User scope, shows an empty list rather than the rows from the previous scope.
			this.arl_keywords.Clear();
			keyId[] keywords = new keyId[ 0 ];

			if( selectedIndex < 0 ) {
				return;
			}

			// Index 3 (User) has no branch and yields an empty list.
			if( selectedIndex == 0 ) {
				// session
				keywords = service.get_session_keywords( iManager.ServiceProvider.SessionInfo.SessionID );
			} else if( selectedIndex == 1 ) {
				// product
				keywords = service.get_product_keywords( iManager.ServiceProvider.SessionInfo.SessionID );
			} else if( selectedIndex == 2 ) {
				// organization
				keywords = service.get_org_keywords( iManager.ServiceProvider.SessionInfo.SessionID );
			}

			// The cache keeps the raw keyId objects, so the filter can rebuild rows without
			// another service call.
			foreach( keyId kId in keywords ) {
				this.arl_keywords.Add( kId );
			}

			updateKeywordsFiltered();
		}


		/// <summary>
		/// updates the keyword list with the words that match the filter text
		/// </summary>
		private void updateKeywordsFiltered() {
			// All rows are rebuilt from the cache on every filter keystroke and every reload.
			ArrayList arl_lvItems = new ArrayList();
			string[] lvdata;
			foreach( keyId kId in this.arl_keywords  ) {
				// The row layout is icon (empty), frequency, keyword text, meaning (empty).
				// Because rows are rebuilt from the cache, a meaning set by ItemActivate is gone
				// after the next filter change or reload.
				lvdata = new string[] { 
										  "" , 
										  kId.keyword_freq.ToString() , 
										  kId.keyword_text , 
										  ""
									  };
				// Both sides are lowered before the search. For example, the filter "Ab" matches
				// "cable", because "cable".IndexOf("ab") is 1. An empty filter keeps every
				// keyword.
				if( txtFilter.Text.Length == 0 || 
					kId.keyword_text.ToLower().IndexOf( txtFilter.Text.ToLower() ) >= 0
				) {
					arl_lvItems.Add( new ListViewItem( lvdata , -1 ) );
				}
			}
			lvKeywords.Items.Clear();					
			lvKeywords.Items.AddRange( (ListViewItem[])arl_lvItems.ToArray( typeof( ListViewItem ) ) );
			// Rebuilding the items drops the selection, so the buttons are refreshed here.
			UpdateButtonStatus();
		}
		/// <summary>
		/// Domains load before the keyword list; setting SelectedIndex already triggers one keyword
		/// load, and the call below repeats it.
		/// </summary>
		private void MigrationForm_Load(object sender, System.EventArgs e)
		{
			cmbParentType.SelectedIndex = 0;
			// This does not refresh the buttons. No domain is selected after a load, so the add
			// buttons stay disabled until the user picks one.
			loadDomainList();
			updateKeywordList();
		}

		private void lvTargetDomains_SelectedIndexChanged(object sender, System.EventArgs e) {
			UpdateButtonStatus();
		}

		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			migrateWords2StopListList();
		}

		private void btnAdd2DomainasNoun_Click(object sender, System.EventArgs e)
		{
			DoMigrate2Domain();
		}

		private void btnStopCapture_Click(object sender, System.EventArgs e)
		{
			migrateWords2StopListList();
		}

		private void lvKeywords_ItemActivate(object sender, System.EventArgs e)
		{
			// ItemActivate fires only with an item selected, so index 0 exists.
			ListViewItem lvItem = lvKeywords.SelectedItems[0];
			// A new manager comes from the factory here, rather than the iManager passed to the
			// constructor.
			IEltarioServiceManager sm = CoreClassFactory.CreateServiceManager();
			EltarioServiceProvider sp = sm.ServiceProvider;


			// The cast assumes this provider returns an IUIControllerService. A null result would
			// fail on the next line.
			IUIControllerService uiService = (IUIControllerService)sp.GetService(typeof(IUIControllerService));
			// The editor opens modally with the keyword text and a new EditSensesForm, and it
			// returns the chosen meaning.
			string meaning = uiService.EditSensesWithModalUI(lvItem.SubItems[2].Text, new EditSensesForm());
			string keywordText = lvItem.SubItems[2].Text; 
			bool hasMeaning = meaning != null && meaning.Length > 0;
			bool isDifferent = meaning != keywordText;
			// If the result is null, empty, or exactly the keyword text, the row is left as it is.
			// For example, "bank" returned for "bank" changes nothing, while "bank (river)" fills
			// the meaning column.
			if(hasMeaning){
				if(isDifferent){
					lvItem.SubItems[MeaningColumnIndex].Text = meaning;
					// Image 0 from imageList marks rows that have a meaning. Rows built by
					// updateKeywordsFiltered start with no image.
					lvItem.ImageIndex = 0;
				}
			}
		}

		/// <summary>
		/// Like every add button, this ends in DoMigrate2Domain. The row's meaning text is not
		/// passed on.
		/// </summary>
		private void btnAddwMeaning_Click(object sender, System.EventArgs e)
		{
			DoMigrate2Domain();
		}

		private void btnAdd2DomainasVerb_Click(object sender, System.EventArgs e)
		{
			DoMigrate2Domain();
		}

		private void btnAdd2DomainasAdj_Click(object sender, System.EventArgs e)
		{
			DoMigrate2Domain();			
		}

		private void btnAdd2DomainasAdverb_Click(object sender, System.EventArgs e)
		{
			DoMigrate2Domain();			
		}

		private void btnAddPhrase_Click(object sender, System.EventArgs e)
		{
			DoMigrate2Domain();			
		}

	}
}
