/*
 * A Windows Forms user control that sorts a term-proof result set into five tabs by part of
 * speech: four ListViews for nouns, verbs, adjectives and adverbs, and a word-wrapping list box
 * for phrases, above which sits a filter box. Setting Results resets the filter, refills every
 * list, puts a count in each tab title and selects the tab of the first result. Picking an entry
 * stores that result's Index, raises TermProofSelected between the manager's waitForTermProof and
 * releaseTermProof calls, then hides the hosting form. setManager must run before any non-empty
 * result set is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Intellisense;
using Crownwood.Magic.Controls;
namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
	public class TermProofAdvisoryControl : UserControl
	{
		/// <summary>
		/// Raised after an entry is picked, while the manager is held by waitForTermProof; handlers
		/// read SelectedIntellisenseIndex.
		/// </summary>
		public event EventHandler TermProofSelected;
		
		private int _advisoryHeight = 5;
		private Crownwood.Magic.Controls.TabPage tpNouns;
		private Crownwood.Magic.Controls.TabPage tpVerbs;
		private Crownwood.Magic.Controls.TabPage tpPhrases;
		private Crownwood.Magic.Controls.TabPage tpAdverbs;
		private Crownwood.Magic.Controls.TabPage tpAdjectives;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader9;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader13;
		private System.ComponentModel.Container components = null;
		
		ListView lvNouns;
		ListView lvVerbs;
		ListView lvAdjectives;
		ListView lvAdverbs;
		WordWrappingListBox lbPhrases;
		
		private IIntellisenseManager intellisenseManager;
		private TermProofResultSet _results;
		/// <summary>
		/// Holds the picked result's Index, not its row position; it stays -1 until the first pick
		/// and is not reset when Results changes.
		/// </summary>
		private int _selectedIndex = -1;

		/// <summary>
		/// These title fields keep the tab titles as they were before updateTabHeadings appended
		/// counts, so the headings can be rebuilt on every refresh.
		/// </summary>
		private string c_POS_noun;
		private string c_POS_verb;
		private string c_POS_adverb;

		private Crownwood.Magic.Controls.TabControl tcTermProofAdvisory;
		
		private string c_POS_adjective;
		private TextBox tbFilter;
		private string c_POS_phrase;
		/// <summary>
		/// Placeholder text the filter box starts with; filterText treats it as no filter.
		/// </summary>
		private string c_filter_default;
		
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader14;
		private ColumnHeader columnHeader19;
		private ColumnHeader columnHeader20;
		private ColumnHeader columnHeader21;
		private ColumnHeader columnHeader22;

		/// <summary>
		/// Gives the filter in lower case and trimmed: "  Run " becomes "run", and the placeholder
		/// becomes "".
		/// </summary>
		private string filterText
		{
			get
			{
				if (tbFilter.Text == c_filter_default)
				{
					return "";
				}

				return tbFilter.Text.ToLower().Trim();
			}
		}

		public int AdvisoryHeight
		{
			get
			{
				return _advisoryHeight;
			}
			set
			{
				_advisoryHeight = value;
			}
		}

		/// <summary>
		/// Setting this clears the filter and rebuilds every list at once.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TermProofResultSet Results
		{
			get {return _results;}
			set 
			{
				_results = value;

				// If the box held other text, this assignment raises TextChanged, which also
				// rebuilds the lists and passes an empty filter to the manager.
				tbFilter.Text = c_filter_default;
				buildResultList();

				if (tbFilter.Focused)
					lbPhrases.Focus();
			}
		}

		public int SelectedIntellisenseIndex
		{
			get {return _selectedIndex;}
		}

		private void buildResultList()
		{			
			// Results are matched on these literals rather than on the tab titles, which
			// updateTabHeadings rewrites to forms like "Noun (3)".
			string POS_noun = "Noun";
			string POS_verb = "Verb";
			string POS_adjective = "Adjective";
			string POS_adverb = "Adverb";
			string POS_phrase = "Phrase";

			getResultsForPOS(POS_noun, lvNouns);
			getResultsForPOS(POS_verb, lvVerbs);
			getResultsForPOS(POS_adjective, lvAdjectives);
			getResultsForPOS(POS_adverb, lvAdverbs);
			getResultsForPOS(POS_phrase, lbPhrases);

			updateTabHeadings();

			// The tab follows the first result of the whole set, even when the filter hides it; if
			// its Pos matches none of the five, the current tab stays.
			if (_results.Count > 0)
			{
				TermProofResult result = _results.GetResult(0);

				if (result.Pos == POS_noun) tcTermProofAdvisory.SelectedTab = tpNouns;
				if (result.Pos == POS_verb) tcTermProofAdvisory.SelectedTab = tpVerbs;
				if (result.Pos == POS_adjective) tcTermProofAdvisory.SelectedTab = tpAdjectives;
				if (result.Pos == POS_adverb) tcTermProofAdvisory.SelectedTab = tpAdverbs;
				if (result.Pos == POS_phrase) tcTermProofAdvisory.SelectedTab = tpPhrases;
			}
		}

		/// <summary>
		/// Fills one ListView with the results of the given part of speech that pass the filter,
		/// then sizes the Action and New Text columns to their widest entries.
		/// </summary>
		private void getResultsForPOS(string pos, ListView lv)
		{
			int iResultIndex = 0;
			int shortNameCount = 1;

			int columnWidth_Action = 10;
			int columnWidth_NewText = 10;

			// Widths start from the header text, measured with the noun list's headers for every
			// list, so a column is never narrower than its heading.
			using (Graphics gfx = lv.CreateGraphics())
			{
				columnWidth_Action = (int) gfx.MeasureString(columnHeader4.Text, lv.Font).Width;
				columnWidth_NewText = (int) gfx.MeasureString(columnHeader5.Text, lv.Font).Width;
			}

			lv.BeginUpdate();
			lv.Items.Clear();

			string filter = filterText;

			for (int i=iResultIndex; i<_results.Count; i++)
			{
				TermProofResult result = _results.GetResult(i);
				// Read for every result, whatever its part of speech, so the manager must be set
				// before Results is given a non-empty set.
				char[] selChars = intellisenseManager.SelectorSymbols;
				if (result.Pos == pos)
				{
					// A case-insensitive substring match on the new text; an empty filter lets
					// everything through.
					if (filter.Length > 0 && result.ToText.ToLower().IndexOf(filter) < 0) continue;
					
					string shortName = null;
					// Only rows that pass the filter are counted, so the first six shown rows get
					// selector symbols 0 to 5 in order and the seventh gets "". SelectorSymbols
					// needs as many symbols as rows shown, up to six.
					switch (shortNameCount)
					{
						case 1: shortName =	selChars[0].ToString(); break;
						case 2: shortName =	selChars[1].ToString(); break;
						case 3: shortName =	selChars[2].ToString(); break;
						case 4: shortName = selChars[3].ToString(); break;
						case 5: shortName = selChars[4].ToString(); break;
						case 6: shortName = selChars[5].ToString(); break;
						default:
							shortName = "";
							break;
					}

					// Only the first three values show under the three columns; the result Index
					// at position 4 is what onTermSelected and ConvertUniversalIndex read back.
					string[] subItems = {
											shortName,
											result.Action,
											result.ToText,
											result.Description,
											result.Index.ToString(),
											result.ToUniText
					};

					ListViewItem newItem = new ListViewItem(subItems);
					lv.Items.Add(newItem);

					shortNameCount++;

					using (Graphics gfx = lv.CreateGraphics())
					{
						SizeF s = gfx.MeasureString(result.Action, lv.Font);
						if (s.Width > columnWidth_Action)
						{
							columnWidth_Action = (int) s.Width;
						}

						s = gfx.MeasureString(result.ToText, lv.Font);
						if (s.Width > columnWidth_NewText)
						{
							columnWidth_NewText = (int) s.Width;
						}
					}
				}
			}
			lv.EndUpdate();

			// Ten pixels of padding are added once filling is done; a longest Action of 80 pixels
			// gives a column of 90.
			lv.Columns[1].Width = columnWidth_Action + 10;
			lv.Columns[2].Width = columnWidth_NewText + 10;
		}

		/// <summary>
		/// Phrases go into the list box as the result objects themselves, without selector symbols,
		/// and the box draws them.
		/// </summary>
		private void getResultsForPOS(string pos, WordWrappingListBox lb)
		{			
			lb.Items.Clear();

			string filter = filterText;

			for (int i=0; i<_results.Count; i++)
			{
				TermProofResult result = _results.GetResult(i);

				if (result.Pos == pos)
				{
					if (filter.Length > 0 && result.ToText.ToLower().IndexOf(filter) < 0) continue;

					lb.Items.Add(result);
				}
			}
		}

		public TermProofAdvisoryControl()
		{
			InitializeComponent();
			
			// Read after InitializeComponent, while the titles and filter text still hold their
			// designer values.
			c_POS_noun = tpNouns.Title;
			c_POS_verb = tpVerbs.Title;
			c_POS_adverb = tpAdverbs.Title;
			c_POS_adjective = tpAdjectives.Title;
			c_POS_phrase = tpPhrases.Title;

			c_filter_default = tbFilter.Text;
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tcTermProofAdvisory = new Crownwood.Magic.Controls.TabControl();
			this.tpNouns = new Crownwood.Magic.Controls.TabPage();
			this.lvNouns = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.tpVerbs = new Crownwood.Magic.Controls.TabPage();
			this.lvVerbs = new System.Windows.Forms.ListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.tpAdjectives = new Crownwood.Magic.Controls.TabPage();
			this.lvAdjectives = new System.Windows.Forms.ListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.tpAdverbs = new Crownwood.Magic.Controls.TabPage();
			this.lvAdverbs = new System.Windows.Forms.ListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.tpPhrases = new Crownwood.Magic.Controls.TabPage();
			this.tbFilter = new System.Windows.Forms.TextBox();
			this.lbPhrases = new WordWrappingListBox();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.tcTermProofAdvisory.SuspendLayout();
			this.tpNouns.SuspendLayout();
			this.tpVerbs.SuspendLayout();
			this.tpAdjectives.SuspendLayout();
			this.tpAdverbs.SuspendLayout();
			this.tpPhrases.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcTermProofAdvisory
			// 
			this.tcTermProofAdvisory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcTermProofAdvisory.BoldSelectedPage = true;
			this.tcTermProofAdvisory.ForeColor = System.Drawing.Color.Black;
			this.tcTermProofAdvisory.HotTextColor = System.Drawing.Color.Black;
			this.tcTermProofAdvisory.IDEPixelArea = true;
			this.tcTermProofAdvisory.Location = new System.Drawing.Point(0, 0);
			this.tcTermProofAdvisory.Name = "tcTermProofAdvisory";
			this.tcTermProofAdvisory.SelectedIndex = 0;
			this.tcTermProofAdvisory.SelectedTab = this.tpNouns;
			this.tcTermProofAdvisory.Size = new System.Drawing.Size(387, 200);
			this.tcTermProofAdvisory.TabIndex = 1;
			this.tcTermProofAdvisory.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
																								  this.tpNouns,
																								  this.tpVerbs,
																								  this.tpAdjectives,
																								  this.tpAdverbs,
																								  this.tpPhrases});
			this.tcTermProofAdvisory.TextColor = System.Drawing.Color.Black;
			this.tcTermProofAdvisory.TextInactiveColor = System.Drawing.Color.Black;
			// 
			// tpNouns
			// 
			this.tpNouns.Controls.Add(this.lvNouns);
			this.tpNouns.Location = new System.Drawing.Point(0, 0);
			this.tpNouns.Name = "tpNoun";
			this.tpNouns.Size = new System.Drawing.Size(387, 175);
			this.tpNouns.TabIndex = 3;
			this.tpNouns.Title = "Noun";
			// 
			// lvNouns
			// 
			this.lvNouns.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvNouns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader3,
																					  this.columnHeader4,
																					  this.columnHeader5});
			this.lvNouns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvNouns.FullRowSelect = true;
			this.lvNouns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvNouns.Location = new System.Drawing.Point(0, 0);
			this.lvNouns.MultiSelect = false;
			this.lvNouns.Name = "lvNouns";
			this.lvNouns.Size = new System.Drawing.Size(387, 175);
			this.lvNouns.TabIndex = 1;
			this.lvNouns.UseCompatibleStateImageBehavior = false;
			this.lvNouns.View = System.Windows.Forms.View.Details;
			this.lvNouns.SelectedIndexChanged += new System.EventHandler(this.lvNouns_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "";
			this.columnHeader3.Width = 20;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Action";
			this.columnHeader4.Width = 103;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "New Text";
			this.columnHeader5.Width = 150;
			// 
			// tpVerbs
			// 
			this.tpVerbs.Controls.Add(this.lvVerbs);
			this.tpVerbs.Location = new System.Drawing.Point(0, 0);
			this.tpVerbs.Name = "tpVerb";
			this.tpVerbs.Selected = false;
			this.tpVerbs.Size = new System.Drawing.Size(387, 175);
			this.tpVerbs.TabIndex = 4;
			this.tpVerbs.Title = "Verb";
			// 
			// lvVerbs
			// 
			this.lvVerbs.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvVerbs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader6,
																					  this.columnHeader7,
																					  this.columnHeader8});
			this.lvVerbs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVerbs.FullRowSelect = true;
			this.lvVerbs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvVerbs.Location = new System.Drawing.Point(0, 0);
			this.lvVerbs.MultiSelect = false;
			this.lvVerbs.Name = "lvVerbs";
			this.lvVerbs.Size = new System.Drawing.Size(387, 175);
			this.lvVerbs.TabIndex = 1;
			this.lvVerbs.UseCompatibleStateImageBehavior = false;
			this.lvVerbs.View = System.Windows.Forms.View.Details;
			this.lvVerbs.SelectedIndexChanged += new System.EventHandler(this.lvVerbs_SelectedIndexChanged);
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "";
			this.columnHeader6.Width = 20;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Action";
			this.columnHeader7.Width = 50;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "New Text";
			this.columnHeader8.Width = 150;
			// 
			// tpAdjectives
			// 
			this.tpAdjectives.Controls.Add(this.lvAdjectives);
			this.tpAdjectives.Location = new System.Drawing.Point(0, 0);
			this.tpAdjectives.Name = "tpAdj";
			this.tpAdjectives.Selected = false;
			this.tpAdjectives.Size = new System.Drawing.Size(387, 175);
			this.tpAdjectives.TabIndex = 5;
			this.tpAdjectives.Title = "Adjective";
			// 
			// lvAdjectives
			// 
			this.lvAdjectives.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvAdjectives.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader9,
																						   this.columnHeader10,
																						   this.columnHeader11});
			this.lvAdjectives.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAdjectives.FullRowSelect = true;
			this.lvAdjectives.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvAdjectives.Location = new System.Drawing.Point(0, 0);
			this.lvAdjectives.MultiSelect = false;
			this.lvAdjectives.Name = "lvAdjectives";
			this.lvAdjectives.Size = new System.Drawing.Size(387, 175);
			this.lvAdjectives.TabIndex = 1;
			this.lvAdjectives.UseCompatibleStateImageBehavior = false;
			this.lvAdjectives.View = System.Windows.Forms.View.Details;
			this.lvAdjectives.SelectedIndexChanged += new System.EventHandler(this.lvAdjectives_SelectedIndexChanged);
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "";
			this.columnHeader9.Width = 20;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Action";
			this.columnHeader10.Width = 50;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "New Text";
			this.columnHeader11.Width = 150;
			// 
			// tpAdverbs
			// 
			this.tpAdverbs.Controls.Add(this.lvAdverbs);
			this.tpAdverbs.Location = new System.Drawing.Point(0, 0);
			this.tpAdverbs.Name = "tpAdv";
			this.tpAdverbs.Selected = false;
			this.tpAdverbs.Size = new System.Drawing.Size(387, 175);
			this.tpAdverbs.TabIndex = 6;
			this.tpAdverbs.Title = "Adverb";
			// 
			// lvAdverbs
			// 
			this.lvAdverbs.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvAdverbs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader12,
																						this.columnHeader13,
																						this.columnHeader14});
			this.lvAdverbs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAdverbs.FullRowSelect = true;
			this.lvAdverbs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvAdverbs.Location = new System.Drawing.Point(0, 0);
			this.lvAdverbs.MultiSelect = false;
			this.lvAdverbs.Name = "lvAdverbs";
			this.lvAdverbs.Size = new System.Drawing.Size(387, 175);
			this.lvAdverbs.TabIndex = 1;
			this.lvAdverbs.UseCompatibleStateImageBehavior = false;
			this.lvAdverbs.View = System.Windows.Forms.View.Details;
			this.lvAdverbs.SelectedIndexChanged += new System.EventHandler(this.lvAdverbs_SelectedIndexChanged);
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "";
			this.columnHeader12.Width = 20;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Action";
			this.columnHeader13.Width = 50;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "New Text";
			this.columnHeader14.Width = 150;
			// 
			// tpPhrases
			// 
			this.tpPhrases.Controls.Add(this.tbFilter);
			this.tpPhrases.Controls.Add(this.lbPhrases);
			this.tpPhrases.Location = new System.Drawing.Point(0, 0);
			this.tpPhrases.Name = "tpPhrase";
			this.tpPhrases.Selected = false;
			this.tpPhrases.Size = new System.Drawing.Size(387, 175);
			this.tpPhrases.TabIndex = 7;
			this.tpPhrases.Title = "Phrase";
			// 
			// tbFilter
			// 
			this.tbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbFilter.ForeColor = System.Drawing.Color.DarkGray;
			this.tbFilter.Location = new System.Drawing.Point(0, 0);
			this.tbFilter.Name = "tbFilter";
			this.tbFilter.Size = new System.Drawing.Size(387, 23);
			this.tbFilter.TabIndex = 2;
			this.tbFilter.Text = "Filter Results ...";
			this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
			this.tbFilter.Enter += new System.EventHandler(this.tbFilter_Enter);
			// 
			// lbPhrases
			// 
			this.lbPhrases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbPhrases.Location = new System.Drawing.Point(0, 24);
			this.lbPhrases.Name = "lbPhrases";
			this.lbPhrases.Size = new System.Drawing.Size(387, 152);
			this.lbPhrases.TabIndex = 1;
			this.lbPhrases.SelectedIndexChanged += new System.EventHandler(this.lbPhrases_SelectedIndexChanged);
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "";
			this.columnHeader19.Width = 20;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "Suggestion";
			this.columnHeader20.Width = 50;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "New Text";
			this.columnHeader21.Width = 150;
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "Old Text";
			this.columnHeader22.Width = 190;
			// 
			// TermProofAdvisoryControl
			// 
			this.Controls.Add(this.tcTermProofAdvisory);
			this.Name = "TermProofAdvisoryControl";
			this.Size = new System.Drawing.Size(387, 200);
			this.tcTermProofAdvisory.ResumeLayout(false);
			this.tpNouns.ResumeLayout(false);
			this.tpVerbs.ResumeLayout(false);
			this.tpAdjectives.ResumeLayout(false);
			this.tpAdverbs.ResumeLayout(false);
			this.tpPhrases.ResumeLayout(false);
			this.tpPhrases.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose(bool disposing )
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

		private void updateTabHeadings()
		{
			// Each title becomes the base name plus the shown row count, so three shown nouns give
			// "Noun (3)".
			tpNouns.Title = c_POS_noun + " (" + lvNouns.Items.Count + ")";
			tpVerbs.Title = c_POS_verb + " (" + lvVerbs.Items.Count + ")";
			tpAdjectives.Title = c_POS_adjective  + " (" + lvAdjectives.Items.Count + ")";
			tpAdverbs.Title = c_POS_adverb + " (" + lvAdverbs.Items.Count + ")";
			tpPhrases.Title = c_POS_phrase  + " (" + lbPhrases.Items.Count + ")";
		}
		/// <summary>
		/// Must be called before results or filter text reach the control, since both paths call
		/// into the manager.
		/// </summary>
		public void setManager(IIntellisenseManager iManager)
		{
			this.intellisenseManager = iManager;
		}

		private void lvNouns_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			onTermSelected(lvNouns);
		}

		private void lbPhrases_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			onTermSelected(lbPhrases);
		}

		private void lvVerbs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			onTermSelected(lvVerbs);		
		}

		private void onTermSelected(ListView sender)
			{
			// SelectedIndexChanged also fires when the selection clears; that case does nothing.
			if (sender.SelectedItems.Count == 0) return;

			ListViewItem selItem = sender.SelectedItems[0];
			
			int resultIndex = Convert.ToInt32(selItem.SubItems[4].Text);

			_selectedIndex = resultIndex;

			// The event is raised while the manager is held and released right after, before the
			// form is hidden.
			intellisenseManager.waitForTermProof();
			if (TermProofSelected != null)
			{
				TermProofSelected(this, EventArgs.Empty);
			}
			intellisenseManager.releaseTermProof();

			// Picking an entry closes the popup by hiding its form.
			FindForm().Visible = false;
		}

		private void onTermSelected(WordWrappingListBox sender)
		{
			if (sender.SelectedItem == null) return;

			// Items were added as TermProofResult objects, so the cast returns the result and its
			// Index.
			TermProofResult result = (TermProofResult) sender.SelectedItem;
			_selectedIndex = Convert.ToInt16(result.Index);

			intellisenseManager.waitForTermProof();
			if (TermProofSelected != null)
			{
				TermProofSelected(this, EventArgs.Empty);
			}
			intellisenseManager.releaseTermProof();

			FindForm().Visible = false;
		}

		private void lvAdjectives_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			onTermSelected(lvAdjectives);
		}

		private void lvAdverbs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			onTermSelected(lvAdverbs);		
		}

		/// <summary>
		/// Every list is refiltered, not just phrases, and the tab may jump to the first result's
		/// part of speech.
		/// </summary>
		private void tbFilter_TextChanged(object sender, System.EventArgs e)
		{
			buildResultList();

			intellisenseManager.SetPhraseFilterText(filterText);
		}

		private void tbFilter_Enter(object sender, System.EventArgs e)
		{
			// Entering the box clears the placeholder, which raises TextChanged with an empty
			// filter.
			tbFilter.Text = "";
		}

		/// <summary>
		/// Maps a row position in the selected tab to the Index of its result, or -1 when the row
		/// does not exist; on the nouns tab 2 gives the third row's stored Index.
		/// </summary>
		public int ConvertUniversalIndex(int lvIndex)
		{			
			ListView lv = null;
			
			if (tcTermProofAdvisory.SelectedTab == tpNouns) lv = lvNouns;
			else if (tcTermProofAdvisory.SelectedTab == tpVerbs) lv = lvVerbs;
			else if (tcTermProofAdvisory.SelectedTab == tpAdjectives) lv = lvAdjectives;
			else if (tcTermProofAdvisory.SelectedTab == tpAdverbs) lv = lvAdverbs;
			else if (tcTermProofAdvisory.SelectedTab == tpPhrases) 
			{
				// Positions past the last phrase give -1.
				if (lvIndex > (lbPhrases.Items.Count - 1)) return -1;

				TermProofResult result = (TermProofResult) lbPhrases.Items[lvIndex];
				return Convert.ToInt16(result.Index);
			}
			else return -1;


			if (lv.Items.Count > lvIndex)
			{
				ListViewItem item = lv.Items[lvIndex];
				return Convert.ToInt32(item.SubItems[4].Text);
			}
			else return -1;
		}

		/// <summary>
		/// Counts the tabs that show at least one row, from 0 to 5.
		/// </summary>
		public int activeCategoryCount
		{
			get
			{
				int count = 0;

				count += (lvNouns.Items.Count > 0) ? 1 : 0;
				count += (lvVerbs.Items.Count > 0) ?  1 : 0;
				count += (lvAdjectives.Items.Count > 0) ?  1: 0;
				count += (lvAdverbs.Items.Count > 0)  ? 1 : 0;
				count += (lbPhrases.Items.Count > 0) ? 1 : 0;

				return count;
			}
		}

		/// <summary>
		/// Moves to the next tab with rows in the order Noun, Verb, Adjective, Adverb, Phrase,
		/// skipping empty ones; on Nouns with no verbs but two adjectives it selects Adjectives.
		/// </summary>
		public bool nextPOS()
		{
			if (this.tcTermProofAdvisory.SelectedTab == tpNouns)
			{
				if (lvVerbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpVerbs; return true;}
				if (lvAdjectives.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdjectives; return true;}
				if (lvAdverbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdverbs; return true;}
				if (lbPhrases.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpPhrases; return true;}
			}
			else if (this.tcTermProofAdvisory.SelectedTab == tpVerbs)
			{
				if (lvAdjectives.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdjectives; return true;}
				if (lvAdverbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdverbs; return true;}
				if (lbPhrases.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpPhrases; return true;}
			}
			else if (this.tcTermProofAdvisory.SelectedTab == tpAdjectives)
			{
				if (lvAdverbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdverbs; return true;}
				if (lbPhrases.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpPhrases; return true;}
			}

			// Also reached from the Adverbs and Phrases tabs, which return false without moving.
			return false;
		}

		/// <summary>
		/// Mirror of nextPOS, walking back toward Nouns and skipping empty tabs.
		/// </summary>
		public bool previousPOS()
		{
			if (this.tcTermProofAdvisory.SelectedTab == tpPhrases)
			{
				if (lvAdverbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdverbs; return true;}
				if (lvAdjectives.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdjectives; return true;}
				if (lvVerbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpVerbs; return true;}
				if (lvNouns.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpNouns; return true;}
			}
			else if (this.tcTermProofAdvisory.SelectedTab == tpAdverbs)
			{
				if (lvAdjectives.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpAdjectives; return true;}
				if (lvVerbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpVerbs; return true;}
				if (lvNouns.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpNouns; return true;}
			}
			else if (this.tcTermProofAdvisory.SelectedTab == tpAdjectives)
			{
				if (lvVerbs.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpVerbs; return true;}
				if (lvNouns.Items.Count > 0) {tcTermProofAdvisory.SelectedTab = tpNouns; return true;}
			}
			else if (this.tcTermProofAdvisory.SelectedTab == tpVerbs && lvNouns.Items.Count > 0) { tcTermProofAdvisory.SelectedTab = tpNouns; return true;}

			// From Nouns, or when no earlier tab has rows, the selection stays and false is
			// returned.
			return false;
		}
	}
}
