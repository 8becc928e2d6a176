// Stands in for Crownwood.Magic.Controls.TabControl (the Magic library's tab control, not to be had here):
// the Windows Forms tab control with the members the advisory controls use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    public class TabControl : System.Windows.Forms.TabControl
    {
        public enum HideTabsModes
        {
            ShowAlways,
            HideAlways
        }

        private HideTabsModes hideTabsMode = HideTabsModes.ShowAlways;

        /// <summary>
        /// HideAlways shrinks the tab strip to nothing and ShowAlways gives it back; pages stay selectable from code.
        /// </summary>
        public HideTabsModes HideTabsMode
        {
            get { return hideTabsMode; }
            set
            {
                hideTabsMode = value;
                bool hide = value == HideTabsModes.HideAlways;
                Appearance = hide ? TabAppearance.FlatButtons : TabAppearance.Normal;
                SizeMode = hide ? TabSizeMode.Fixed : TabSizeMode.Normal;
                ItemSize = hide ? new Size(0, 1) : new Size(0, Font.Height + 5);
            }
        }

        public Color TextColor { get; set; }
        public Color TextInactiveColor { get; set; }
        public Color HotTextColor { get; set; }
        public bool BoldSelectedPage { get; set; }
        public bool IDEPixelArea { get; set; }

        public event EventHandler SelectionChanged
        {
            add { SelectedIndexChanged += value; }
            remove { SelectedIndexChanged -= value; }
        }
    }
}
