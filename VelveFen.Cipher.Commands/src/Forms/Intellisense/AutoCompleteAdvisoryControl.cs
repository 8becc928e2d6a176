namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using VelveFen.Cipher.Core.Intellisense;
    using VelveFen.Equations;
    using Crownwood.Magic.Controls;

	/// <summary>
	/// Five part-of-speech tabs, each with its own list view; the tabs stay hidden until ShowTab is
	/// set. The noun tab also holds a WebBrowser that replaces the list when results contain math.
	/// </summary>
	public class AutoCompleteAdvisoryControl : System.Windows.Forms.UserControl
	{
        public event EventHandler AutoCompleteSelected;

        /// <summary>
        /// Number of part-of-speech lists holding at least one item, from 0 to 5.
        /// </summary>
        public int activeCategoryCount{
            get{
                int count = 0; 
                
                count += lvNouns.Items.Count>0?1:0;
                count += lvVerbs.Items.Count > 0 ? 1 : 0;
                count += lvAdjectives.Items.Count > 0 ? 1 : 0;
                count += lvAdverbs.Items.Count > 0 ? 1 : 0;
                count += lvPhrases.Items.Count > 0 ? 1 : 0;

                return count;
            }
        }

        /// <summary>
        /// Moves forward in the order Noun, Verb, Adjective, Adverb, Phrase, skipping empty lists.
        /// Only Noun, Verb and Adjective have forward branches. From any other tab, or when no
        /// later list has items, the tab stays put and false is returned.
        /// </summary>
        public bool nextPOS()
        {
            if (tcAutoCompleteAdvisory.SelectedTab == tpNoun)
            {
                if (lvVerbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpVerb;
                    return true;
                }
                else if (lvAdjectives.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdj;
                    return true;
                }
                else if (lvAdverbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdv;
                    return true;
                }
                else if (lvPhrases.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpPhrase;
                    return true;
                }
            }
               
            if(tcAutoCompleteAdvisory.SelectedTab == tpVerb)
            {
                if (lvAdjectives.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdj;
                    return true;
                }
                else if (lvAdverbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdv;
                    return true;
                }
                else if (lvPhrases.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpPhrase;
                    return true;
                }
            }


            if(tcAutoCompleteAdvisory.SelectedTab == tpAdj)
            {
                if (lvAdverbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdv;
                    return true;
                }
                else if (lvPhrases.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpPhrase;
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Mirror of nextPOS, moving backward. Only Phrase, Adverb, Adjective and Verb have
        /// branches, so from Noun it always returns false.
        /// </summary>
        public bool previousPOS()
        {
            if (tcAutoCompleteAdvisory.SelectedTab == tpPhrase)
            {
                if (lvAdverbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdv;
                    return true;
                }
                else if (lvAdjectives.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdj;
                    return true;
                }
                else if (lvVerbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpVerb;
                    return true;
                }
                else if (lvNouns.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpNoun;
                    return true;
                }
            }

            if (tcAutoCompleteAdvisory.SelectedTab == tpAdv)
            {
                if (lvAdjectives.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdj;
                    return true;
                }
                else if (lvVerbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpVerb;
                    return true;
                }
                else if (lvNouns.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpNoun;
                    return true;
                }
            }


            if (tcAutoCompleteAdvisory.SelectedTab == tpAdj)
            {
                if (lvVerbs.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpVerb;
                    return true;
                }
                else if (lvNouns.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpNoun;
                    return true;
                }
            }

            if (tcAutoCompleteAdvisory.SelectedTab == tpVerb)
            {
                if (lvNouns.Items.Count > 0)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpNoun;
                    return true;
                }
            }

            return false;
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowTab{
            get{
                return (tcAutoCompleteAdvisory.HideTabsMode == Crownwood.Magic.Controls.TabControl.HideTabsModes.ShowAlways);
            }

            set{
                if(value)
                {
                    tcAutoCompleteAdvisory.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.ShowAlways;

                    // Assigning 0 again would not change the selection. Stepping to 1 and back
                    // makes the control select the first page anew once its tabs are shown.
                    if(tcAutoCompleteAdvisory.SelectedIndex == 0)
                    {
                        tcAutoCompleteAdvisory.SelectedIndex = 1;                    
                        tcAutoCompleteAdvisory.SelectedIndex = 0;
                    }
                }
                else
                {
                    tcAutoCompleteAdvisory.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.HideAlways;
                }
            }
        }
        private int advisoryHeight = 5;

        public int AdvisoryHeight
        {
            get
            {
                return advisoryHeight;
            }
            set
            {
                advisoryHeight = value;
            }
        }

        public void updateLayout(){
        }

        public bool showNuance = true;

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowNuance
        {
            get
            {
                return showNuance;
            }
            set
            {
                // Keeps Remove and Add paired, so a third column is never removed from a list that
                // lacks it or added twice.
                if (showNuance == value)
                {
                    return;
                }

                showNuance = value;

                if (showNuance == false)
                {
                    lvNouns.Columns.Remove(chNouns3);
                    lvVerbs.Columns.Remove(chVerbs3);
                    lvAdjectives.Columns.Remove(chAdjectives3);
                    lvAdverbs.Columns.Remove(chAdverbs3);
                    lvPhrases.Columns.Remove(chPhrases3);
                }
                else
                {
                    lvNouns.Columns.Add(chNouns3);
                    lvVerbs.Columns.Add(chVerbs3);
                    lvAdjectives.Columns.Add(chAdjectives3);
                    lvAdverbs.Columns.Add(chAdverbs3);
                    lvPhrases.Columns.Add(chPhrases3);
                }
            }
        }

        /// <summary>
        /// Returns sub-item 4 (ToUniText) of row lvIndex in the shown tab's list. It returns "" for
        /// an unknown tab or an index past the end; a negative index throws.
        /// </summary>
        public string ConvertUniversalIndex(int lvIndex){

            ListView lv = null;

            if(tcAutoCompleteAdvisory.SelectedTab == tpNoun){
                lv = lvNouns;
            } 
            else if(tcAutoCompleteAdvisory.SelectedTab == tpVerb){
                lv = lvVerbs;
            } 
            else if(tcAutoCompleteAdvisory.SelectedTab == tpAdj){
                lv = lvAdjectives;
            } 
            else if(tcAutoCompleteAdvisory.SelectedTab == tpAdv){
                lv = lvAdverbs;
            } 
            else if(tcAutoCompleteAdvisory.SelectedTab == tpPhrase){
                lv = lvPhrases;
            } 
            else {
                return "";
            }

            if (lv.Items.Count > lvIndex)
            {
                ListViewItem item = lv.Items[lvIndex];
                return item.SubItems[4].Text;
            }
            else
            {
                return "";
            }

        }


        public int SelectedTabPOSCount{

            get{
                if(tcAutoCompleteAdvisory.SelectedTab == tpNoun){
                    return lvNouns.Items.Count;
                }
                else if(tcAutoCompleteAdvisory.SelectedTab == tpVerb){
                    return lvVerbs.Items.Count;
                }
                else if(tcAutoCompleteAdvisory.SelectedTab == tpAdj){
                    return lvAdjectives.Items.Count;
                }
                else if(tcAutoCompleteAdvisory.SelectedTab == tpAdv){
                    return lvAdverbs.Items.Count;
                }
                else if(tcAutoCompleteAdvisory.SelectedTab == tpPhrase){
                    return lvPhrases.Items.Count;
                }
                else{
                    return 0;
                }
            }
        }

        private int selectedIntellisenseIndex = -1;

        /// <summary>
        /// Titles are saved before any count is appended, so ModifyTabItemTitle can rebuild them
        /// without counts piling up.
        /// </summary>
        public AutoCompleteAdvisoryControl()
        {
            this.InitializeComponent();
            
            TabOriginalText_Noun = tpNoun.Title;
            TabOriginalText_Verb = tpVerb.Title;
            TabOriginalText_Phrase = tpPhrase.Title;
            TabOriginalText_Adjective = tpAdj.Title;
            TabOriginalText_Adverb = tpAdv.Title;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Let the base class do its thing
            base.Dispose(disposing);
        }

        //****************************************
        //
        // Title text for each Tabpage handling
        //
        private string TabOriginalText_Noun;
        private string TabOriginalText_Verb;
        private string TabOriginalText_Adjective;
        private string TabOriginalText_Adverb;
        private string TabOriginalText_Phrase;

        private void ModifyTabItemTitle()
        {
            // For example, "Noun" with three items shows "Noun (3)".
            tpNoun.Title = TabOriginalText_Noun + " ("+lvNouns.Items.Count+")";
            tpVerb.Title = TabOriginalText_Verb + " (" + lvVerbs.Items.Count + ")";
            tpAdj.Title = TabOriginalText_Adjective + " (" + lvAdjectives.Items.Count + ")";
            tpAdv.Title = TabOriginalText_Adverb + " (" + lvAdverbs.Items.Count + ")";
            tpPhrase.Title = TabOriginalText_Phrase + " (" + lvPhrases.Items.Count + ")";
        }

        IIntellisenseManager intellisenseManager;

        public void setManager(IIntellisenseManager iManager)
        {
            intellisenseManager = iManager;
        }

        private AutoCompleteResultSet results;

        private System.ComponentModel.IContainer components = null;
        private Crownwood.Magic.Controls.TabControl tcAutoCompleteAdvisory;
        private Crownwood.Magic.Controls.TabPage tpNoun;
        private Crownwood.Magic.Controls.TabPage tpVerb;
        private Crownwood.Magic.Controls.TabPage tpAdj;
        private Crownwood.Magic.Controls.TabPage tpAdv;
        private Crownwood.Magic.Controls.TabPage tpPhrase;
        private System.Windows.Forms.ListView lvNouns;
        private System.Windows.Forms.ListView lvVerbs;
        private System.Windows.Forms.ListView lvAdjectives;
        private System.Windows.Forms.ListView lvAdverbs;
        private System.Windows.Forms.ListView lvPhrases;
        private System.Windows.Forms.ColumnHeader chNouns1;
        private System.Windows.Forms.ColumnHeader chNouns2;
        private System.Windows.Forms.ColumnHeader chNouns3;
        private System.Windows.Forms.ColumnHeader chVerbs1;
        private System.Windows.Forms.ColumnHeader chVerbs2;
        private System.Windows.Forms.ColumnHeader chVerbs3;
        private System.Windows.Forms.ColumnHeader chAdjectives1;
        private System.Windows.Forms.ColumnHeader chAdjectives2;
        private System.Windows.Forms.ColumnHeader chAdjectives3;
        private System.Windows.Forms.ColumnHeader chAdverbs1;
        private System.Windows.Forms.ColumnHeader chAdverbs2;
        private System.Windows.Forms.ColumnHeader chAdverbs3;
        private System.Windows.Forms.ColumnHeader chPhrases1;
        private System.Windows.Forms.ColumnHeader chPhrases2;
        private System.Windows.Forms.ColumnHeader chPhrases3;
        private System.Windows.Forms.WebBrowser nBrowser;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkHelp;

        #region Forms Designer generated code
		private void InitializeComponent()
		{
            this.tcAutoCompleteAdvisory = new Crownwood.Magic.Controls.TabControl();
            this.tpNoun = new Crownwood.Magic.Controls.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lvNouns = new System.Windows.Forms.ListView();
            this.chNouns1 = new System.Windows.Forms.ColumnHeader();
            this.chNouns2 = new System.Windows.Forms.ColumnHeader();
            this.chNouns3 = new System.Windows.Forms.ColumnHeader();
            this.nBrowser = new System.Windows.Forms.WebBrowser();
            this.tpVerb = new Crownwood.Magic.Controls.TabPage();
            this.lvVerbs = new System.Windows.Forms.ListView();
            this.chVerbs1 = new System.Windows.Forms.ColumnHeader();
            this.chVerbs2 = new System.Windows.Forms.ColumnHeader();
            this.chVerbs3 = new System.Windows.Forms.ColumnHeader();
            this.tpAdj = new Crownwood.Magic.Controls.TabPage();
            this.lvAdjectives = new System.Windows.Forms.ListView();
            this.chAdjectives1 = new System.Windows.Forms.ColumnHeader();
            this.chAdjectives2 = new System.Windows.Forms.ColumnHeader();
            this.chAdjectives3 = new System.Windows.Forms.ColumnHeader();
            this.tpAdv = new Crownwood.Magic.Controls.TabPage();
            this.lvAdverbs = new System.Windows.Forms.ListView();
            this.chAdverbs1 = new System.Windows.Forms.ColumnHeader();
            this.chAdverbs2 = new System.Windows.Forms.ColumnHeader();
            this.chAdverbs3 = new System.Windows.Forms.ColumnHeader();
            this.tpPhrase = new Crownwood.Magic.Controls.TabPage();
            this.lvPhrases = new System.Windows.Forms.ListView();
            this.chPhrases1 = new System.Windows.Forms.ColumnHeader();
            this.chPhrases2 = new System.Windows.Forms.ColumnHeader();
            this.chPhrases3 = new System.Windows.Forms.ColumnHeader();
            this.linkHelp = new System.Windows.Forms.LinkLabel();
            this.tpNoun.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tpVerb.SuspendLayout();
            this.tpAdj.SuspendLayout();
            this.tpAdv.SuspendLayout();
            this.tpPhrase.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcAutoCompleteAdvisory
            // 
            this.tcAutoCompleteAdvisory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcAutoCompleteAdvisory.ForeColor = System.Drawing.Color.Black;
            this.tcAutoCompleteAdvisory.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.HideAlways;
            this.tcAutoCompleteAdvisory.Location = new System.Drawing.Point(0, 0);
            this.tcAutoCompleteAdvisory.Name = "tcAutoCompleteAdvisory";
            this.tcAutoCompleteAdvisory.SelectedIndex = 0;
            this.tcAutoCompleteAdvisory.SelectedTab = this.tpNoun;
            this.tcAutoCompleteAdvisory.Size = new System.Drawing.Size(472, 140);
            this.tcAutoCompleteAdvisory.TabIndex = 0;
            this.tcAutoCompleteAdvisory.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
            this.tpNoun,
            this.tpVerb,
            this.tpAdj,
            this.tpAdv,
            this.tpPhrase});
            this.tcAutoCompleteAdvisory.TextColor = System.Drawing.Color.Black;
            this.tcAutoCompleteAdvisory.TextInactiveColor = System.Drawing.Color.Black;
            this.tcAutoCompleteAdvisory.SelectionChanged += new System.EventHandler(this.tcAutoCompleteAdvisory_SelectionChanged);
            // 
            // tpNoun
            // 
            this.tpNoun.Controls.Add(this.panel1);
            this.tpNoun.Controls.Add(this.lvNouns);
            this.tpNoun.Controls.Add(this.nBrowser);
            this.tpNoun.Location = new System.Drawing.Point(0, 0);
            this.tpNoun.Name = "tpNoun";
            this.tpNoun.Size = new System.Drawing.Size(472, 140);
            this.tpNoun.TabIndex = 3;
            this.tpNoun.Title = "Noun";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.Controls.Add(this.linkHelp);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(472, 21);
            this.panel1.TabIndex = 2;
            // 
            // lvNouns
            // 
            this.lvNouns.BackColor = System.Drawing.SystemColors.Window;
            this.lvNouns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvNouns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNouns1,
            this.chNouns2,
            this.chNouns3});
            this.lvNouns.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lvNouns.Font = new System.Drawing.Font("Georgia", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvNouns.FullRowSelect = true;
            this.lvNouns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvNouns.Location = new System.Drawing.Point(0, 26);
            this.lvNouns.MultiSelect = false;
            this.lvNouns.Name = "lvNouns";
            this.lvNouns.Scrollable = false;
            this.lvNouns.Size = new System.Drawing.Size(472, 114);
            this.lvNouns.TabIndex = 0;
            this.lvNouns.UseCompatibleStateImageBehavior = false;
            this.lvNouns.View = System.Windows.Forms.View.Details;
            this.lvNouns.SelectedIndexChanged += new System.EventHandler(this.onNounSelected);
            this.lvNouns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvNouns_MouseDown);
            // 
            // chNouns1
            // 
            this.chNouns1.Text = "";
            this.chNouns1.Width = 20;
            // 
            // chNouns2
            // 
            this.chNouns2.Text = "";
            this.chNouns2.Width = 122;
            // 
            // chNouns3
            // 
            this.chNouns3.Text = "";
            this.chNouns3.Width = 300;
            // 
            // nBrowser
            // 
            this.nBrowser.Location = new System.Drawing.Point(13, 80);
            this.nBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.nBrowser.Name = "nBrowser";
            this.nBrowser.Size = new System.Drawing.Size(444, 83);
            this.nBrowser.TabIndex = 1;
            this.nBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.nBrowser_DocumentCompleted);
            // 
            // tpVerb
            // 
            this.tpVerb.Controls.Add(this.lvVerbs);
            this.tpVerb.Location = new System.Drawing.Point(0, 0);
            this.tpVerb.Name = "tpVerb";
            this.tpVerb.Selected = false;
            this.tpVerb.Size = new System.Drawing.Size(472, 140);
            this.tpVerb.TabIndex = 4;
            this.tpVerb.Title = "Verb";
            // 
            // lvVerbs
            // 
            this.lvVerbs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvVerbs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVerbs1,
            this.chVerbs2,
            this.chVerbs3});
            this.lvVerbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVerbs.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvVerbs.FullRowSelect = true;
            this.lvVerbs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvVerbs.Location = new System.Drawing.Point(0, 0);
            this.lvVerbs.MultiSelect = false;
            this.lvVerbs.Name = "lvVerbs";
            this.lvVerbs.Scrollable = false;
            this.lvVerbs.Size = new System.Drawing.Size(472, 140);
            this.lvVerbs.TabIndex = 0;
            this.lvVerbs.UseCompatibleStateImageBehavior = false;
            this.lvVerbs.View = System.Windows.Forms.View.Details;
            this.lvVerbs.SelectedIndexChanged += new System.EventHandler(this.onVerbSelected);
            // 
            // chVerbs1
            // 
            this.chVerbs1.Text = "";
            this.chVerbs1.Width = 20;
            // 
            // chVerbs2
            // 
            this.chVerbs2.Text = "Text";
            this.chVerbs2.Width = 122;
            // 
            // chVerbs3
            // 
            this.chVerbs3.Text = "Nuance";
            this.chVerbs3.Width = 300;
            // 
            // tpAdj
            // 
            this.tpAdj.Controls.Add(this.lvAdjectives);
            this.tpAdj.Location = new System.Drawing.Point(0, 0);
            this.tpAdj.Name = "tpAdj";
            this.tpAdj.Selected = false;
            this.tpAdj.Size = new System.Drawing.Size(472, 140);
            this.tpAdj.TabIndex = 5;
            this.tpAdj.Title = "Adjective";
            // 
            // lvAdjectives
            // 
            this.lvAdjectives.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvAdjectives.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAdjectives1,
            this.chAdjectives2,
            this.chAdjectives3});
            this.lvAdjectives.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAdjectives.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvAdjectives.FullRowSelect = true;
            this.lvAdjectives.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvAdjectives.Location = new System.Drawing.Point(0, 0);
            this.lvAdjectives.MultiSelect = false;
            this.lvAdjectives.Name = "lvAdjectives";
            this.lvAdjectives.Scrollable = false;
            this.lvAdjectives.Size = new System.Drawing.Size(472, 140);
            this.lvAdjectives.TabIndex = 1;
            this.lvAdjectives.UseCompatibleStateImageBehavior = false;
            this.lvAdjectives.View = System.Windows.Forms.View.Details;
            this.lvAdjectives.SelectedIndexChanged += new System.EventHandler(this.onAdjSelected);
            // 
            // chAdjectives1
            // 
            this.chAdjectives1.Text = "";
            this.chAdjectives1.Width = 20;
            // 
            // chAdjectives2
            // 
            this.chAdjectives2.Text = "Text";
            this.chAdjectives2.Width = 122;
            // 
            // chAdjectives3
            // 
            this.chAdjectives3.Text = "Nuance";
            this.chAdjectives3.Width = 300;
            // 
            // tpAdv
            // 
            this.tpAdv.Controls.Add(this.lvAdverbs);
            this.tpAdv.Location = new System.Drawing.Point(0, 0);
            this.tpAdv.Name = "tpAdv";
            this.tpAdv.Selected = false;
            this.tpAdv.Size = new System.Drawing.Size(472, 140);
            this.tpAdv.TabIndex = 6;
            this.tpAdv.Title = "Adverb";
            // 
            // lvAdverbs
            // 
            this.lvAdverbs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvAdverbs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAdverbs1,
            this.chAdverbs2,
            this.chAdverbs3});
            this.lvAdverbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAdverbs.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvAdverbs.FullRowSelect = true;
            this.lvAdverbs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvAdverbs.Location = new System.Drawing.Point(0, 0);
            this.lvAdverbs.MultiSelect = false;
            this.lvAdverbs.Name = "lvAdverbs";
            this.lvAdverbs.Scrollable = false;
            this.lvAdverbs.Size = new System.Drawing.Size(472, 140);
            this.lvAdverbs.TabIndex = 1;
            this.lvAdverbs.UseCompatibleStateImageBehavior = false;
            this.lvAdverbs.View = System.Windows.Forms.View.Details;
            this.lvAdverbs.SelectedIndexChanged += new System.EventHandler(this.onAdvSelected);
            // 
            // chAdverbs1
            // 
            this.chAdverbs1.Text = "";
            this.chAdverbs1.Width = 20;
            // 
            // chAdverbs2
            // 
            this.chAdverbs2.Text = "Text";
            this.chAdverbs2.Width = 122;
            // 
            // chAdverbs3
            // 
            this.chAdverbs3.Text = "Nuance";
            this.chAdverbs3.Width = 300;
            // 
            // tpPhrase
            // 
            this.tpPhrase.Controls.Add(this.lvPhrases);
            this.tpPhrase.Location = new System.Drawing.Point(0, 0);
            this.tpPhrase.Name = "tpPhrase";
            this.tpPhrase.Selected = false;
            this.tpPhrase.Size = new System.Drawing.Size(472, 140);
            this.tpPhrase.TabIndex = 7;
            this.tpPhrase.Title = "Phrase";
            // 
            // lvPhrases
            // 
            this.lvPhrases.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPhrases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPhrases1,
            this.chPhrases2,
            this.chPhrases3});
            this.lvPhrases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPhrases.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvPhrases.FullRowSelect = true;
            this.lvPhrases.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvPhrases.Location = new System.Drawing.Point(0, 0);
            this.lvPhrases.MultiSelect = false;
            this.lvPhrases.Name = "lvPhrases";
            this.lvPhrases.Scrollable = false;
            this.lvPhrases.Size = new System.Drawing.Size(472, 140);
            this.lvPhrases.TabIndex = 0;
            this.lvPhrases.UseCompatibleStateImageBehavior = false;
            this.lvPhrases.View = System.Windows.Forms.View.Details;
            // 
            // chPhrases1
            // 
            this.chPhrases1.Text = "";
            this.chPhrases1.Width = 20;
            // 
            // chPhrases2
            // 
            this.chPhrases2.Text = "Text";
            this.chPhrases2.Width = 122;
            // 
            // chPhrases3
            // 
            this.chPhrases3.Text = "Nuance";
            this.chPhrases3.Width = 300;
            // 
            // linkHelp
            // 
            this.linkHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.linkHelp.Font = new System.Drawing.Font("Segoe Print", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkHelp.LinkColor = System.Drawing.Color.Black;
            this.linkHelp.Location = new System.Drawing.Point(404, 0);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(68, 21);
            this.linkHelp.TabIndex = 4;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Help (F1)";
            this.linkHelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // AutoCompleteAdvisoryControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tcAutoCompleteAdvisory);
            this.Name = "AutoCompleteAdvisoryControl";
            this.Size = new System.Drawing.Size(472, 140);
            this.Enter += new System.EventHandler(this.AutoCompleteAdvisoryControl_Enter);
            this.Resize += new System.EventHandler(this.AutoCompleteAdvisoryControl_Resize);
            this.tpNoun.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tpVerb.ResumeLayout(false);
            this.tpAdj.ResumeLayout(false);
            this.tpAdv.ResumeLayout(false);
            this.tpPhrase.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

        void nBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.ToString() != "about:blank")
                e.Cancel = true;
        }

        private void onNounSelected(object sender, System.EventArgs e)
        {

            onSelected(lvNouns);
        }

        private void onVerbSelected(object sender, System.EventArgs e)
        {
            onSelected(lvVerbs);
        }

        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared, which is why the guard is
        /// needed. The index is stored before the event is raised so handlers can read
        /// SelectedIntellisenseIndex. waitForAutoComplete and releaseAutoComplete bracket the
        /// handlers.
        /// </summary>
        private void onSelected(ListView lv)
        {

            if (lv.SelectedItems.Count == 0
                || lv.Items.Count == 0)
            {
                return;
            }

            ListViewItem item = lv.SelectedItems[0];
            // Sub-item 3 holds acResult.Index as text, written by LoadListView.
            int index = Convert.ToInt32(item.SubItems[3].Text);

            selectedIntellisenseIndex = index;
            intellisenseManager.waitForAutoComplete();
            if (AutoCompleteSelected != null)
            {
                AutoCompleteSelected(this, EventArgs.Empty);
            }

            intellisenseManager.releaseAutoComplete();

        }

        /// <summary>
        /// -1 until a row has been chosen.
        /// </summary>
        public int SelectedIntellisenseIndex
        {
            get
            {
                return selectedIntellisenseIndex;
            }
        }

        private void onAdjSelected(object sender, System.EventArgs e)
        {
            onSelected(lvAdjectives);
        }

        private void onAdvSelected(object sender, System.EventArgs e)
        {
            onSelected(lvAdverbs);
        }

        private void AutoCompleteAdvisoryControl_Resize(object sender, EventArgs e)
        {
        }

        private void AutoCompleteAdvisoryControl_Enter(object sender, EventArgs e)
        {

        }

        private void tcAutoCompleteAdvisory_SelectionChanged(object sender, System.EventArgs e)
        {
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AutoCompleteResultSet Results
        {
            get
            {
                return this.results;
            }
            // Setting this reloads the noun list at once. The value must be non-null, and
            // setManager must already have run, because loading reads LicenseKey and SelectorText.
            set
            {
                this.results = value;

                letUserLoadIntellisenseResults();
            }
        }

        public void ShowNouns()
        {
            tcAutoCompleteAdvisory.SelectedTab = tpNoun;
        }

        public void ShowVerbs()
        {
            tcAutoCompleteAdvisory.SelectedTab = tpVerb;
        }

        public void ShowAdjectives()
        {
            tcAutoCompleteAdvisory.SelectedTab = tpAdj;
        }

        public void ShowAdverbs()
        {
            tcAutoCompleteAdvisory.SelectedTab = tpAdv;
        }

        public void ShowPhrases()
        {
            tcAutoCompleteAdvisory.SelectedTab = tpPhrase;
        }

        /// <summary>
        /// Only the noun list is loaded here. The tab is then chosen from the first result's Pos,
        /// which matches at most one of the five names.
        /// </summary>
        private void letUserLoadIntellisenseResults()
        {
            String nounText = "Noun";
            String verbText = "Verb";
            String adjectiveText = "Adjective";
            String adverbText = "Adverb";
            String phraseText = "Phrase";

            LoadListView(nounText, lvNouns);
           
            myListViewBackground lvBg = new myListViewBackground();
            String myAppDataFolder
                = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);


            String solutionFolder = Path.Combine(myAppDataFolder, "PreciseWriter");
            string appFileName = "";
            appFileName = Path.Combine(solutionFolder, "logo.jpg");

            FileStream fs = null;
            try
            {
                // Opening the file first turns a missing or unreadable logo into an exception
                // caught below, so the list simply gets no background.
                fs = File.OpenRead(appFileName);

                lvBg.SetListViewBackgroundImage(lvNouns, appFileName);
                fs.Close();
            }
            catch (Exception ex1)
            {
            }

            ModifyTabItemTitle();

            if (results.Count > 0)
            {
                AutoCompleteResult acResult = results.GetResult(0);
                
                String pos = acResult.Pos;

                if (pos == nounText)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpNoun;
                }

                if (pos == verbText)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpVerb;
                }

                if (pos == adjectiveText)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdj;
                }

                if (pos == adverbText)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpAdv;
                }

                if (pos == phraseText)
                {
                    tcAutoCompleteAdvisory.SelectedTab = tpPhrase;
                }
            }

        }

        /// <summary>
        /// Wraps the text in \[ \] display delimiters unless it starts with a quote followed by
        /// \begin{. For example, "x+1" becomes "\[x+1\]".
        /// </summary>
        private String convertToLatex(String morphSolution)
        {
            if (!morphSolution.StartsWith("'\\begin{"))
            {
                morphSolution = "\\[" + morphSolution + "\\]";
            }

            return morphSolution;
        }

        /// <summary>
        /// When " '" is present and "+ ']" is not, everything up to and including the first " '" is
        /// dropped; for example, "red 'x^2" gives "x^2". Otherwise only the first character is
        /// removed, and an empty string is returned as is.
        /// </summary>
        private String removeWordHead(String morphSolution)
        {
            if (morphSolution.Contains(" '") && morphSolution.Contains("+ ']") == false)
            {
                return morphSolution.Remove(0, morphSolution.IndexOf(" '") + 2);
            }
            else
            {
                if (morphSolution.Length > 0)
                {
                    return morphSolution.Remove(0, 1);
                }
                else
                {
                    return morphSolution;
                }
            }
        }

        private String renderMath(String[] strEquations)
        {
            // The saved-from comment makes the WebBrowser treat the page as coming from that URL's
            // zone rather than the local machine, so the page's script can run. The number in
            // parentheses is the length of the URL that follows.
            String MathJaxScript
                = "<!-- saved from url=(0016)http://localhost --><html>";

            MathJaxScript +="<head><script type=\"text/javascript\" src=\"http://cdn.mathjax.org/mathjax/latest/MathJax.js?config=TeX-AMS-MML_HTMLorMML\"></script></head><body>";

            int iCount = 0;
            foreach (String strEquation in strEquations)
            {
                String renderableEquation = removeWordHead(strEquation);
                renderableEquation = convertToLatex(renderableEquation);

                // Encoding comes after the LaTeX wrapping. As a result, <, > and & inside an
                // equation appear as text, while the \[ \] delimiters pass through unchanged.
                renderableEquation = convertToHtml(renderableEquation);

                MathJaxScript
                    = MathJaxScript + "<p>" + renderableEquation + "</p><br>";

                iCount++;

            }

            MathJaxScript += "</body></html>";

            return MathJaxScript;
        }

        /// <summary>
        /// Cuts from \label{ only when the first following "}" is third from the end, then closes
        /// with $$. For example, "a\label{b}$$" becomes "a$$". Any other shape is returned
        /// unchanged.
        /// </summary>
        private String removeLatexLabel(String strOrg)
        {
            String strAnchor = @"\label{";

            int iRequiredStart = strOrg.IndexOf(strAnchor);

            if (iRequiredStart != -1)
            {
                int closingElementStart = strOrg.IndexOf("}", iRequiredStart);
                if (closingElementStart == (strOrg.Length - 3))
                {
                    String prefix = strOrg.Remove(iRequiredStart);
                    prefix = prefix + @"$$";

                    return prefix;
                }

                return strOrg;

            }

            return strOrg;
        }

        /// <summary>
        /// Returns the text after \label{ up to one character before the next space; for example,
        /// "\label{abc} x" gives "abc". A space must follow the label, or the negative length makes
        /// Substring throw.
        /// </summary>
        private String findURL(String strOrg)
        {
            String strAnchor = @"\label{";

            int iRequiredStart = strOrg.IndexOf(strAnchor);

            if (iRequiredStart != -1)
            {
                int closingElementStart = strOrg.IndexOf(@" ", iRequiredStart);

                int nLabelContent = closingElementStart - 1 - (iRequiredStart + strAnchor.Length);

                return strOrg.Substring(iRequiredStart + strAnchor.Length, nLabelContent);
            }

            return "";
        }

        private String convertToHtml(String s)
        {
            return System.Web.HttpUtility.HtmlEncode(s);

        }

        private void LoadListView(String pos, ListView lv)
        {
            // Any other part of speech hides the list and loads nothing.
            if (pos != "Noun")
            {
                lv.Visible = false;
                return;
            }

            // The help link stays visible only for the "Demonstration" license key.
            if (intellisenseManager.LicenseKey != "Demonstration")
            {
                linkHelp.Visible = false;
            }

            int iResult = 0;
            int index = 1;

            int nMoreInfoHeadSize = 250;
            int nDescriptionSize = 100;
            int nFinalSolution = 0;

            lv.BeginUpdate();
            lv.Items.Clear();

            ArrayList syncList = new ArrayList();
            // The results as given, before a math label is added, for the duplicate check.
            ArrayList shownList = new ArrayList();

            bool mathActive = false;
            String preDefinedList = "";
            int totalNounCount = 1;

            for(int i=iResult;i<results.Count;i++){
                
                AutoCompleteResult acResult = results.GetResult(i);

                String[] strSelectors = intellisenseManager.SelectorText;
                if (acResult.Pos == pos)
                {
                    String selectorText;

                    // index runs from 1 to 4 here, because the loop breaks once it reaches 5.
                    // SelectorText must therefore hold at least four entries.
                    switch(index){
                        case 1:
                            selectorText = strSelectors[0];
                            break;
                        case 2:
                            selectorText = strSelectors[1];
                            break;
                        case 3:
                            selectorText = strSelectors[2];
                            break;
                        case 4:
                            selectorText = strSelectors[3];
                            break;
                        case 5:
                            selectorText = strSelectors[4];
                            break;
                        case 6:
                            selectorText = strSelectors[5];
                            break;
                        default:
                            selectorText = "";
                            break;
                    }

                    String strAdvisory = "";

                    String strResult = acResult.toText;
                    int subPart = strResult.Length - acResult.AutoCompleteStr.Length;
                    // This is the offset of the last space in AutoCompleteStr, applied to toText,
                    // so only the final word remains. For example, AutoCompleteStr "big re" with
                    // toText "big red" gives 3, leaving "red". With no space, toText is kept
                    // whole.
                    subPart = acResult.AutoCompleteStr.LastIndexOf(" ");

                    if (subPart >= 0)
                    {
                        strResult = strResult.Substring(subPart + 1);
                    }

                    // Duplicates are matched on trimmed text before the math label is added. A
                    // repeat adds no row and does not advance index, so it takes no selector
                    // either.
                    if (shownList.IndexOf(strResult.Trim()) < 0)
                    {
                        shownList.Add(strResult.Trim());
                        // A leading quote or " '" marks a math result. The selector goes in as
                        // \text{[...]} just before \end{ so it stays inside the environment. For
                        // example, "'\begin{x}a\end{x}" with selector "s" becomes
                        // "'\begin{x}a\text{[s]} \end{x}". Without \end{ it is appended after a
                        // space.
                        if (strResult.StartsWith(@"'") || strResult.Contains(" "+"'"))
                        {
                            mathActive = true;

                            string strCompleteDefinition = @"\text{["
                                                           + selectorText + "]}";

                            int i_end = strResult.IndexOf(@"\end{");
                            if (i_end != -1)
                            {
                                strResult = strResult.Substring(0, i_end) + strCompleteDefinition
                                            + " " + strResult.Substring(i_end);
                            }
                            else
                            {
                                strResult = strResult + " " + strCompleteDefinition;
                            }
                        }

                        strResult = strResult.Trim();

                        syncList.Add(strResult);

                        strAdvisory = strResult + " ==> " + selectorText;

                        if (strResult != "")
                        {
                            if (totalNounCount <= 3)
                            {
                                preDefinedList = preDefinedList + strAdvisory + '\n';
                                totalNounCount++;
                            }
                        }

                        if (index <= 4)
                        {
                            // Sub-item layout the rest of the class relies on: 0 is blank under
                            // the 20-pixel column, 1 is the shown text, 2 is the indented
                            // selector, 3 is the result Index read back by onSelected, and 4 is
                            // ToUniText read by ConvertUniversalIndex. Only three columns exist,
                            // so sub-items 3 and 4 are stored but not displayed.
                            String[] solutionItem = new String[5] {
                            "", strResult,
                            "           "+selectorText,
                            ""+acResult.Index,acResult.ToUniText};

                            ListViewItem item = new ListViewItem(solutionItem, 0);

                            item.Name = strResult;

                            lv.Items.Add(item);

                            nFinalSolution++;
                        }

                        index++;
                    }
                    else
                    {
                        Graphics g2 = lv.CreateGraphics();
                        try
                        {
                            SizeF sf = g2.MeasureString(strAdvisory, lv.Font);
                            if ((int)sf.Width > nMoreInfoHeadSize)
                            {
                                nMoreInfoHeadSize = (int)sf.Width;
                            }

                            sf = g2.MeasureString(acResult.Description, lv.Font);
                            if ((int)sf.Width > nDescriptionSize)
                            {
                                nDescriptionSize = (int)sf.Width;
                            }
                        }
                        finally
                        {
                            if (g2 != null)
                                ((IDisposable)g2).Dispose();
                        }

                        
                    }
                }

                // Stops after the fourth distinct noun result; later results are not read.
                if (index == 5)
                {
                    break;
                }
            }

            if (mathActive == false)
            {
                if (nFinalSolution > 0)
                {
                    lv.Visible = true;
                    nBrowser.Visible = false;
                }
                else
                {
                    // With no rows and no math, the shared result set is emptied. Results.Count is
                    // then 0, so the tab switch in letUserLoadIntellisenseResults is skipped.
                    results.Clear();
                }
            }

            if (mathActive)
            {
                String[] strJaxInput = (String [])syncList.ToArray(typeof(String));

                String browserDocument = renderMath(strJaxInput);
                // Reassigning DocumentText reloads the page, so it is set only when the rendered
                // document differs.
                if (nBrowser.DocumentText != browserDocument)
                {
                    nBrowser.DocumentText = renderMath(strJaxInput);

                    nBrowser.Show();
                }

                nBrowser.Visible = true;

                nBrowser.ScrollBarsEnabled = false;

                lv.Visible = false;
                
            }

            lv.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);


            // Column 2 is the nuance column. When ShowNuance is false it has been removed, and
            // Columns[2] would not exist.
            if (ShowNuance)
            {
                lv.Columns[2].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            

            lv.EndUpdate();
        }


        /// <summary>
        /// The first match in array order wins, so longer suffixes come first; "historical" gives
        /// "ical", not "al". Returns "" when no suffix fits.
        /// </summary>
        private String findMorphSuffix(String input)
        {
            String[] morphSuffix = new String[] {"esque", "ance", "ence", "ment", "ness"
                                                ,"ship", "sion", "tion", "able", "ible"
                                                ,"ical", "ious", "less", "acy", "dom"
                                                ,"ing" , "ism" , "ist" , "ity", "ate"
                                                ,"ify" , "ize" , "ise" , "ful", "ous"
                                                ,"ish" , "ive" , "er"  , "or" , "ic"
                                                ,"al"  , "fy"  , "en"  , "ty" , "al",
                                                 "y"};

            foreach (String suffix in morphSuffix)
            {
                if (input.EndsWith(suffix))
                {
                    return suffix;
                }
            }

            return "";

        }

        private void lvNouns_MouseDown(Object sender, MouseEventArgs e)
        {

            // Reacts only to a double-click that leaves no row selected. The parent form is hidden
            // first; ParentForm is used directly, so the control must sit on a form.
            if (lvNouns.SelectedItems.Count == 0
                && e.Clicks == 2)
            {
                this.ParentForm.Visible = false;
                String url = "";
                
                // 50 * 3 + 35 + 25 = 210 pixels from the left edge separates the two targets; only
                // X is tested.
                if (e.X < (50 * 3 + 35 + 25))
                {
                    url = "https://social.example/pages/writer-tool";
                }
                else
                {
                    url = "https://www.vendor.example/writer/QuickStartGuide.aspx";
                }

                System.Diagnostics.Process.Start(url);
            }
        }

        /// <summary>
        /// Each DocumentText load builds a new body, so the double-click handler is attached again
        /// every time a document completes.
        /// </summary>
        private void nBrowser_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser myBrowser = (WebBrowser)sender;

            myBrowser.Document.Body.DoubleClick
                += new HtmlElementEventHandler(onNbrowserDoubleClick);
        }


        /// <summary>
        /// Acts on each paragraph whose vertical span contains the click, taking the text from
        /// "http:" after "\label{'" up to the next "}". A paragraph without these markers throws
        /// inside the try and is skipped.
        /// </summary>
        private void onNbrowserDoubleClick(Object sender,HtmlElementEventArgs e)
        {
            if (sender != null)
            {
              HtmlElementCollection allP = nBrowser.Document.GetElementsByTagName("p");

              Point pt = e.ClientMousePosition;

              foreach (HtmlElement p in allP)
              {
                  Rectangle rect = p.OffsetRectangle;

                  int top1 = rect.Y;
                  int bottom1 = rect.Y + rect.Height;

                  if (
                      (pt.Y >= top1 && pt.Y <= bottom1)
                      )
                  {
                      try
                      {
                          int startUrlPart = p.InnerHtml.IndexOf(@"\label{'");
                          startUrlPart = p.InnerHtml.IndexOf(@"http:", startUrlPart);
                          int closing = p.InnerHtml.IndexOf(@"}", startUrlPart);




                          String url
                              = p.InnerHtml.Substring(startUrlPart, closing - startUrlPart);

                          System.Diagnostics.Process.Start(url);
                      }
                      catch (Exception ex1)
                      {
                      }
                  }
              }
            }
         }

        private void onLinkHelpClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("www.vendor.example/index.php/main-documentation");
        }



        private void linkHelp_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("www.vendor.example/index.php/main-documentation");
        }
    }
}
