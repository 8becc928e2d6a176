/*
 * A UserControl wrapping an owner-drawn, variable-height ListBox whose rows word-wrap to the
 * list's width, each shown with a two-character prefix chosen by its index. MeasureItem and
 * DrawItem both work on the text from getIndexText, so the height measured for a row fits what is
 * painted there. Row heights are fixed when items are added, so a resize copies the items out and
 * adds them back to remeasure them at the new width, holding back the selection event while it
 * does so. Callers reach the inner list through Items, SelectedIndex and SelectedItem, and get its
 * SelectedIndexChanged relayed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace VelveFen.Cipher.Commands.Forms.Intellisense {
	[DefaultEvent( "SelectedIndexChanged" )]
	public class WordWrappingListBox : System.Windows.Forms.UserControl {
		public event EventHandler SelectedIndexChanged;		
		#region region: controls
		private System.Windows.Forms.ListBox listBox1;
		private System.ComponentModel.Container components;
		#endregion region: controls
		#region region: initialize
		public WordWrappingListBox() {
			InitializeComponent();			
		}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.listBox1.IntegralHeight = false;
			this.listBox1.ItemHeight = 26;
			this.listBox1.Location = new System.Drawing.Point(0, 0);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(150, 150);
			this.listBox1.TabIndex = 0;
			this.listBox1.Resize += new System.EventHandler(this.listBox1_Resize);
			this.listBox1.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBox1_MeasureItem);
			this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// WordWrappingListBox
			// 
			this.Controls.Add(this.listBox1);
			this.Name = "WordWrappingListBox";
			this.ResumeLayout(false);

		}
		#endregion
		#endregion region: initialize
		#region region: rendering
		/// <summary>
		/// Indices 0 to 4 get fixed prefixes and every later index gets two spaces, so each prefix
		/// is two characters. For example, index 1 with item "abc" gives "8 abc".
		/// </summary>
		private string getIndexText( int index ) {
			object itemText = listBox1.Items[index];
			string indexText = "";
			switch( index ) {
				case 0:
					indexText = "7 ";
					break;
				case 1:
					indexText = "8 ";
					break;
				case 2:
					indexText = "9 ";
					break;
				case 3:
					indexText = "0 ";
					break;
				case 4:
					indexText = "- ";
					break;
				default:
					indexText = "  ";
					break;
			}
			return indexText + itemText;
		}

		/// <summary>
		/// Height is measured on the same prefixed text DrawItem paints, wrapped to the list's
		/// client width that DrawItem's bounds have, so long entries get taller rows.
		/// </summary>
		private void listBox1_MeasureItem( object sender, System.Windows.Forms.MeasureItemEventArgs e ) {
			// Skips out-of-range indices, such as -1 on an empty list, which would otherwise throw
			// in getIndexText.
			if( e.Index < 0 || e.Index >= listBox1.Items.Count ) {
				return;
			}

			Graphics g = this.CreateGraphics();			
			SizeF measuredSizeRtf = g.MeasureString( getIndexText( e.Index ), this.Font, listBox1.ClientSize.Width );
			int itemWidth = (int)measuredSizeRtf.Width;
			// Sizes are truncated to whole pixels. For example, a measured height of 41.7 gives a
			// row of 41 + 5 = 46. The extra pixels hold the separator DrawItem draws 2 px above
			// each row's bottom.
			int itemHeight = (int)(measuredSizeRtf.Height)+5;// add 5 for borders
			e.ItemWidth = itemWidth;
			e.ItemHeight = itemHeight;						
			g.Dispose();			
		}

		private void listBox1_SelectedIndexChanged( object sender, System.EventArgs e ) {
			// Repaints the list and its children after every selection change before notifying
			// subscribers.
			listBox1.Invalidate( true );
			if( SelectedIndexChanged != null ) {
				SelectedIndexChanged( sender, e );
			}
		} 
		private void listBox1_DrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e ) {
			// These hints are set before the index guard, so they apply even when nothing is
			// drawn.
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
		
			if( e.Index < 0 || e.Index >= listBox1.Items.Count ) {
				return;
			}
			
			// Each row is painted with the list's BackColor whatever its state, since e.State is
			// never read.
			Brush backBrush = new SolidBrush( listBox1.BackColor );
			e.Graphics.FillRectangle(backBrush, e.Bounds );
			backBrush.Dispose();

			string printResult = getIndexText( e.Index );
			Brush foreBrush = new SolidBrush( this.ForeColor );
			e.Graphics.DrawString( printResult, this.Font, foreBrush, e.Bounds, StringFormat.GenericDefault );			
			foreBrush.Dispose();
			Pen aPen = new Pen( Color.Gray, 1.5f );
			
			// The separator spans the control's full width and sits 2 px above the row bottom,
			// inside the margin added in MeasureItem.
			Point point1 = new Point( 0, e.Bounds.Bottom - 2 );
			Point point2 = new Point( this.Width , e.Bounds.Bottom - 2 );
			e.Graphics.DrawLine( aPen, point1, point2 );
			aPen.Dispose();
			
		}
		#endregion region: rendering
		#region: resize
		/// <summary>
		/// With OwnerDrawVariable, row heights are measured only when items are added, so items are
		/// re-added after a resize to rewrap at the new width. The selection is put back without
		/// raising SelectedIndexChanged, since it does not change.
		/// </summary>
		private void listBox1_Resize(object sender, System.EventArgs e) {
			object[] itemArray = new object[listBox1.Items.Count];
			listBox1.Items.CopyTo( itemArray, 0 );
			int selectedIndex = listBox1.SelectedIndex;
			// Detached so that clearing, re-adding and restoring SelectedIndex do not raise
			// SelectedIndexChanged for an unchanged selection.
			listBox1.SelectedIndexChanged -= new System.EventHandler(this.listBox1_SelectedIndexChanged);
			listBox1.BeginUpdate();
			listBox1.Items.Clear();
			listBox1.Items.AddRange( itemArray );
			// When nothing was selected this is -1, which leaves the rebuilt list with no
			// selection.
			listBox1.SelectedIndex = selectedIndex;
			listBox1.EndUpdate();
			listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
		}
		#endregion

		#region region: public interface
		/// <summary>
		/// Returns the inner collection itself, so items added through it go straight through
		/// MeasureItem.
		/// </summary>
		public ListBox.ObjectCollection Items { 
			get { 
				return listBox1.Items;
			}
		}
		public int SelectedIndex {
			get { 
				return listBox1.SelectedIndex;
			}
		}
		public Object SelectedItem  {
			get { 
				return listBox1.SelectedItem;
			}
		}
		#endregion region: public interface
	}


}
