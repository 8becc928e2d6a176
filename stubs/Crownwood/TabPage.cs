// Stands in for Crownwood.Magic.Controls.TabPage (the Magic library's tab page, not to be had here):
// the Windows Forms tab page, its title being the tab's text.
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    public class TabPage : System.Windows.Forms.TabPage
    {
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Setting true selects this page in its tab control.
        /// </summary>
        public bool Selected
        {
            get { return Parent is TabControl tabs && tabs.SelectedTab == this; }
            set
            {
                if (value && Parent is TabControl tabs)
                    tabs.SelectedTab = this;
            }
        }
    }
}
