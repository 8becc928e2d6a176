/*
 * Sample window with an owner-drawn, variable-height list of numbered strings that wrap to the
 * list's width. MeasureItem wraps each numbered string at the list's client width to get its
 * height. DrawItem paints the background, the text and a gray separator into those bounds. Resize
 * re-adds every item so the heights are measured again for the new width. A selection change
 * invalidates the whole list, so the old and new selected rows both repaint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using Timer = System.Timers.Timer;


namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox listBox1;

        private System.ComponentModel.Container components;

        public Form1()
        {
            this.InitializeComponent();
            // Starts with no item selected.
            this.listBox1.SelectedIndex = -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            listBox1 = new System.Windows.Forms.ListBox();
            SuspendLayout();
            // 
            // listBox1
            // 
            listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            listBox1.IntegralHeight = false;
            listBox1.ItemHeight = 200;
            listBox1.Items.AddRange(new object[] {
            @"Thrombotic thrombocytopenic purpura (TTP) is a rare blood condition that is characterized by the formation of small clots (thrombi) in the circulation.",
            "testing 1",
            "A senior Republican Senator vowed on Sunday to hold hearings on US Marines' role in the deaths of up to two dozen Iraqi civilians last November as a leading Democratic war critic alleged a military cover-up",
            "Oracle Corporation is a big company.",
            "testing 5"});
            listBox1.Location = new System.Drawing.Point(0, 0);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(292, 273);
            listBox1.TabIndex = 0;
            listBox1.Resize += new System.EventHandler(listBox1_Resize);
            listBox1.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(listBox1_MeasureItem);
            listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(listBox1_DrawItem);
            listBox1.SelectedIndexChanged += new System.EventHandler(listBox1_SelectedIndexChanged);
            // 
            // Form1
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(292, 273);
            Controls.Add(this.listBox1);
            Name = "Form1";
            Text = "Form1";
            ResumeLayout(false);

        }

        /// <summary>
        /// Numbers items from 1: index 1, "testing 1", gives "2. testing 1". Measuring and drawing
        /// both use it, so the measured height fits the drawn text.
        /// </summary>
        private string brokenItemText(int itemIndex)
        {
            object objItem;
            objItem = listBox1.Items[itemIndex];
            return (itemIndex + 1).ToString() + ". " + objItem.ToString();
        }

        /// <summary>
        /// Height comes from wrapping the text at the list's client width, which DrawItem's bounds
        /// have, plus 5 pixels that leave room for the separator line.
        /// </summary>
        private void listBox1_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            if (e.Index >= listBox1.Items.Count)
                return;

            // Measures with the form's Font, the same font DrawItem draws with.
            Graphics graphics = this.CreateGraphics();
            SizeF size = graphics.MeasureString(brokenItemText(e.Index), this.Font, listBox1.ClientSize.Width);
            e.ItemWidth = (int)size.Width;	// Sets the width of the item
            e.ItemHeight = (int)size.Height + 5;	// Sets the height of the item
            graphics.Dispose();
        }

        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            listBox1.Invalidate(true);
        }

        private void listBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (e.Index < 0)
                return;
            if (e.Index >= listBox1.Items.Count)
                return;

            // Selection picks the highlight colours for both the background and the text.
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            Brush backgroundBrush = new System.Drawing.SolidBrush(selected ? SystemColors.Highlight : listBox1.BackColor);
            e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
            backgroundBrush.Dispose();


            Brush textBrush = new System.Drawing.SolidBrush(selected ? SystemColors.HighlightText : this.ForeColor);
            e.Graphics.DrawString(brokenItemText(e.Index), this.Font, textBrush, e.Bounds, StringFormat.GenericDefault);
            textBrush.Dispose();

            Pen borderPen = new Pen(Color.Gray, 1.5f);

            // The separator sits 2 pixels above the item's bottom, inside the 5 extra pixels
            // MeasureItem added, and spans from 0 to the form's full Width.
            var strt = new Point(0, e.Bounds.Bottom - 2);
            var stp = new Point(Width, e.Bounds.Bottom - 2);
            e.Graphics.DrawLine(borderPen, strt, stp);
            borderPen.Dispose();

        }

        /// <summary>
        /// OwnerDrawVariable heights are measured only when items are added, so re-adding every
        /// item makes them wrap to the new width. BeginUpdate and EndUpdate keep this to one
        /// repaint, and the selection is put back after.
        /// </summary>
        private void listBox1_Resize(object sender, System.EventArgs e)
        {
            object[] objs = new object[listBox1.Items.Count];
            listBox1.Items.CopyTo(objs, 0);
            // Saved because Clear drops the selection, and it is put back after the items are
            // added again.
            int selectedIndex = listBox1.SelectedIndex;
            this.listBox1.BeginUpdate();
            this.listBox1.Items.Clear();
            this.listBox1.Items.AddRange(objs);
            this.listBox1.SelectedIndex = selectedIndex;
            this.listBox1.EndUpdate();
        }

    }
}
