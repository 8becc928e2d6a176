/*
 * Extender component that adds an EnableItemTips property to ListBox and ComboBox controls and
 * shows a tooltip with an item's full text when it is wider than its row. Enabling a control
 * records it in _hookedControls and either subscribes to ListBox MouseMove or creates a
 * ComboListWatcher for a ComboBox. Each mouse move is turned into a TrackRequest by measuring the
 * item text against the item rectangle, and that request starts, moves or stops a single
 * TrackingToolTipWindow shared by all hooked controls. Values set between BeginInit and EndInit
 * are queued and applied at EndInit.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Collections.Specialized;
using ComboListHooks;
using VelveFen.Cipher.Core.Win32;

namespace VelveFen.Cipher.Core.Controls
{
    /// <summary>
    /// Component that adds tool tips to ListBox and ComboBox controls
    /// which display the text for for clipped items.
    /// </summary>
    [Designer(typeof(ListControlToolTip.ListControlToolTipDesigner))]
    [ProvideProperty("EnableItemTips", typeof(Control))]
    public class ListControlToolTip : Component, IExtenderProvider,
        System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Horizontal shift in pixels added to the tooltip position for CheckedListBox items.
        /// </summary>
        private const int OffsetPixels = 20;

        /// <summary>
        /// Set of enabled controls, each mapped to itself; membership is the value
        /// GetEnableItemTips reports.
        /// </summary>
        private IDictionary _hookedControls = new HybridDictionary();
        /// <summary>
        /// Maps each hooked ComboBox to its ComboListWatcher so the handlers can be detached later.
        /// </summary>
        private IDictionary _hookedWindows = new HybridDictionary();
        /// <summary>
        /// Created on the first hooked control and shared by every control afterwards.
        /// </summary>
        private TrackingToolTipWindow _toolTipWnd;
        private bool _batchInitialization = false;
        /// <summary>
        /// Values set during batch initialization, keyed by control; a later set of the same
        /// control overwrites the earlier value.
        /// </summary>
        private IDictionary _toInitialize = new HybridDictionary();

        public ListControlToolTip()
        {
        }

        public ListControlToolTip(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Extends only ListBox, ComboBox and their subclasses, so the designer offers
        /// EnableItemTips on just those controls.
        /// </summary>
        bool IExtenderProvider.CanExtend(Object extendee)
        {
            Type extendType = extendee.GetType();
            if (typeof(ListBox).IsAssignableFrom(extendType) ||
                typeof(ComboBox).IsAssignableFrom(extendType))
            {
                return true;
            }
            return false;
        }

        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
            _batchInitialization = true;
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
            // The flag is cleared first so the queued values are applied directly by
            // SetHooksOnControl rather than being queued again.
            _batchInitialization = false;
            // Initialize manually set properties now
            // if extender defaults were applied
            foreach (Control control in _toInitialize.Keys)
            {
                SetHooksOnControl(control, (bool)_toInitialize[control]);
            }
        }

        /// <summary>
        /// Handles hover events from a ComboListWatcher; the args carry the list handle, the item
        /// index (-1 off an item) and the item rectangle in list client coordinates.
        /// </summary>
        private void OnComboMouseOver(object sender, ComboItemHoverArgs args)
        {
            // A Simple combo never raises DropDown, so its list's track rectangle is registered
            // here on the first hover.
            if (args.ComboBox.DropDownStyle == ComboBoxStyle.Simple &&
                !_toolTipWnd.ContainsTrackRectangle(args.ListHandle))
            {
                _toolTipWnd.AddTrackRectangle(args.ListHandle, args.ItemRectangle);
            }

            // We need to know if item at mouse is clipped
            TrackRequest data = GetComboBoxTrackData(args);

            // Track shows or moves the tooltip over a clipped item; Deactivate, returned for
            // unclipped items and for positions off any item, hides it.
            if (data.Action == TrackAction.Track)
            {
                // Start tooltip
                if (!_toolTipWnd.IsActive(args.ListHandle))
                {
                    // Activate runs only when the tooltip is not already active for this list;
                    // Track then runs on every move to update text and position.
                    _toolTipWnd.Activate(args.ListHandle, data.Text,
                            data.TrackRectangle.Location);
                    if (args.ComboBox.DropDownStyle == ComboBoxStyle.Simple)
                    {
                        // For the always-visible list of a Simple combo, mouse capture keeps moves
                        // reaching the list after the pointer leaves it, so the tooltip can be
                        // hidden.
                        Win32.Win32.SetCapture(args.ListHandle);
                    }
                }
                _toolTipWnd.Track(args.ListHandle, data.Text,
                    data.TrackRectangle.Location);
            }
            else if (data.Action == TrackAction.Deactivate)
            {
                // Stop tooltip
                _toolTipWnd.Deactivate(args.ListHandle);
                if (args.ComboBox.DropDownStyle == ComboBoxStyle.Simple)
                {
                    Win32.Win32.ReleaseCapture();
                }
            }
        }

        /// <summary>
        /// For drop-down styles the list's track rectangle exists only while the list is open:
        /// added on DropDown, removed on CloseUp.
        /// </summary>
        private void OnComboCloseUp(object sender, ComboListDropArgs e)
        {
            _toolTipWnd.RemoveTrackRectangle(e.ListWindow);
        }

        private void OnComboDropDown(object sender, ComboListDropArgs e)
        {
            _toolTipWnd.AddTrackRectangle(e.ListWindow, e.ListBounds);
        }

        /// <summary>
        /// ListBox counterpart of OnComboMouseOver; the ListBox's own MouseMove supplies client
        /// coordinates, so no subclassing is needed.
        /// </summary>
        private void OnMouseMove(Object sender, MouseEventArgs args)
        {
            ListBox listBox = sender as ListBox;
            TrackRequest data = GetListBoxTrackData(listBox, args);

            if (data.Action == TrackAction.Track)
            {
                // Capture is held while an item tip is shown so that leaving the list still
                // produces a move that leads to Deactivate.
                listBox.Capture = true;
                Point offset = data.TrackRectangle.Location;
                // For a CheckedListBox the tip is shifted right by OffsetPixels; an item at screen
                // (100, 200) puts the tip at (120, 200).
                if (listBox is CheckedListBox)
                {
                    offset = data.TrackRectangle.Location;
                    offset.X += OffsetPixels;
                }

                if (!_toolTipWnd.IsActive(listBox.Handle))
                {
                    _toolTipWnd.Activate(listBox.Handle, data.Text, offset);
                }
                _toolTipWnd.Track(listBox.Handle, data.Text, offset);
            }
            else if (data.Action == TrackAction.Deactivate)
            {
                _toolTipWnd.Deactivate(listBox.Handle);
                listBox.Capture = false;
            }
        }

        /// <summary>
        /// Determines if clipped items in the list will have tool tips displayed.
        /// <param name="control">Control to get value from. Must be a
        /// ListBox or ComboBox.</param>
        /// </summary>
        /// <returns>True if item tips are enabled for the control; otherwise, false.</returns>
        [Description("Determines if clipped items in the list will have tool tips displayed.")]
        [DefaultValue(false)]
        public bool GetEnableItemTips(Control control)
        {
            // Reflects only applied values: a control queued during batch initialization reports
            // false until EndInit runs.
            bool val = false;
            if (control != null)
            {
                val = _hookedControls.Contains(control);
            }
            return val;
        }

        /// <summary>
        /// Sets the value of the property for the specified control.
        /// <param name="control">Control to set value on. Must be a
        /// ListBox or ComboBox.</param>
        /// <param name="enable">New value of the property.</param>
        /// </summary>
        public void SetEnableItemTips(Control control, bool enable)
        {
            // A null control is ignored rather than rejected; any non-null control other than a
            // ListBox or ComboBox throws.
            if (control == null)
            {
                return;
            }

            ComboBox comboBox = control as ComboBox;
            ListBox listBox = control as ListBox;
            if (comboBox != null || listBox != null)
            {
                // Manually setting properties on the collection defers initialization until
                // the ISupportInitialize.EndInit method is called. This deferment is necessary
                // because the parent control of a ListBox or ComboBox may not be instantiated
                // when the ListBox or ComboBox is added to the extender's properties.
                if (_batchInitialization)
                {
                    // Queued instead of applied; EndInit later passes the value to
                    // SetHooksOnControl.
                    _toInitialize[control] = enable;
                    return;
                }

                SetHooksOnControl(control, enable);
                return;
            }
            else
            {
                throw new ArgumentException("control must be a ListBox or ComboBox instance.",
                    "control");
            }
        }

        /// <summary>
        /// Walks up the parent chain to the containing Form, or to the topmost parent if there is
        /// none, and creates the shared tooltip window from its handle.
        /// </summary>
        private void SetToolTipHandler(Control control)
        {
            if (_toolTipWnd == null)
            {
                Control parentControl = control;
                // The loop stops at the first Form, so a form nested inside another control still
                // serves as the owner.
                while (parentControl.Parent != null && !(parentControl is Form))
                {
                    parentControl = parentControl.Parent;
                }
                _toolTipWnd = new TrackingToolTipWindow(parentControl.Handle);
            }
        }

        /// <summary>
        /// Dispatches to the hook or unhook method by control type; other types are ignored.
        /// </summary>
        private void SetHooksOnControl(Control control, bool hookEvents)
        {
            ComboBox comboBox = control as ComboBox;
            ListBox listBox = control as ListBox;

            if (comboBox == null && listBox == null)
            {
                return;
            }

            if (hookEvents)
            {
                if (comboBox != null)
                {
                    this.HookComboBoxEvents(comboBox);
                }
                else
                {
                    this.HookListBoxEvents(listBox);
                }
            }
            else
            {
                if (comboBox != null)
                {
                    this.UnhookComboBoxEvents(comboBox);
                }
                else
                {
                    this.UnhookListBoxEvents(listBox);
                }
            }
        }

        private void HookListBoxEvents(ListBox listBox)
        {
            if (listBox == null)
            {
                return;
            }

            // Hooking is idempotent: a control already in _hookedControls is not subscribed a
            // second time.
            if (!_hookedControls.Contains(listBox))
            {
                SetToolTipHandler(listBox);

                _hookedControls[listBox] = listBox;
                listBox.MouseMove += new MouseEventHandler(this.OnMouseMove);

                // The list box's bounds are registered once with the tooltip window when it is
                // hooked.
                _toolTipWnd.AddTrackRectangle(listBox.Handle, listBox.Bounds);
            }
        }

        private void HookComboBoxEvents(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            if (!_hookedControls.Contains(comboBox))
            {
                SetToolTipHandler(comboBox);

                _hookedControls[comboBox] = comboBox;
                // At design time the control is only recorded, so the property reads true, but no
                // window hooks are installed.
                if (!this.DesignMode)
                {
                    HookComboBoxToMessageNotifier(comboBox);
                }
            }
        }

        private void UnhookListBoxEvents(ListBox listBox)
        {
            if (listBox == null)
            {
                return;
            }

            if (!_hookedControls.Contains(listBox))
            {
                return;
            }

            listBox.MouseMove -= new MouseEventHandler(this.OnMouseMove);

            _toolTipWnd.RemoveTrackRectangle(listBox.Handle);

            _hookedControls.Remove(listBox);
        }

        private void UnhookComboBoxEvents(ComboBox comboBox)
        {
            // Unhooking an unhooked combo is a no-op; the design-mode check mirrors
            // HookComboBoxEvents, where no watcher was created.
            if (_hookedControls.Contains(comboBox))
            {
                if (!this.DesignMode)
                {
                    UnhookComboBoxFromMessageNotifier(comboBox);
                }
                _hookedControls.Remove(comboBox);
            }
        }

        private void HookComboBoxToMessageNotifier(ComboBox comboBox)
        {
            // The watcher starts listening in its constructor; it is kept in _hookedWindows so it
            // can be found on unhook.
            ComboListWatcher notifier = new ComboListWatcher(comboBox);
            notifier.ComboItemMouseOver += new ComboItemHoverHandler(this.OnComboMouseOver);

            // Drop-down styles get their track rectangle from DropDown and CloseUp; a Simple combo
            // registers its own bounds here instead.
            if (comboBox.DropDownStyle != ComboBoxStyle.Simple)
            {
                notifier.CloseUp += new ComboListEventHandler(this.OnComboCloseUp);
                notifier.DropDown += new ComboListEventHandler(this.OnComboDropDown);
            }
            else
            {
                _toolTipWnd.AddTrackRectangle(comboBox.Handle, comboBox.Bounds);
            }
            _hookedWindows[comboBox] = notifier;
        }

        private void UnhookComboBoxFromMessageNotifier(ComboBox comboBox)
        {
            // The watcher stored at hook time is looked up by combo; all three handlers are
            // detached, including the two a Simple combo never attached.
            ComboListWatcher notifier = _hookedWindows[comboBox] as ComboListWatcher;
            notifier.ComboItemMouseOver -= new ComboItemHoverHandler(this.OnComboMouseOver);
            notifier.CloseUp -= new ComboListEventHandler(this.OnComboCloseUp);
            notifier.DropDown -= new ComboListEventHandler(this.OnComboDropDown);
            _hookedWindows.Remove(comboBox);
        }

        /// <summary>
        /// Outcome of one hit-test: the action to take and, for Track, the item text and its
        /// rectangle in screen coordinates.
        /// </summary>
        private struct TrackRequest
        {
            public string Text;
            public Rectangle TrackRectangle;
            public TrackAction Action;
            
            /// <summary>
            /// Constructor for non-tracking actions; text is empty and the rectangle is
            /// Rectangle.Empty.
            /// </summary>
            public TrackRequest(TrackAction action)
            {
                this.TrackRectangle = Rectangle.Empty;
                this.Action = action;
                this.Text = string.Empty;
            }

            /// <summary>
            /// Constructor used only for clipped items, so it always sets the action to Track.
            /// </summary>
            public TrackRequest(string text, Rectangle trackRect)
            {
                this.Action = TrackAction.Track;
                this.Text = text;
                this.TrackRectangle = trackRect;
            }
        }

        private enum TrackAction
        {
            Track,
            NoAction,
            Deactivate
        }

        /// <summary>
        /// Determines if the item under the mouse in a ComboBox list is clipped,
        /// and returns structure specifying the action to take.
        /// </summary>
        private TrackRequest GetComboBoxTrackData(ComboItemHoverArgs args)
        {
            // Starts as Deactivate and is replaced only when an item is under the mouse and its
            // text is clipped.
            TrackRequest toolTipData = new TrackRequest(TrackAction.Deactivate);
            bool clipped = false;
            string text = string.Empty;
            Rectangle toolTipRect = Rectangle.Empty;

            // A negative index, which ComboListWatcher sends when the mouse is not on an item,
            // keeps the Deactivate result.
            if (args.ItemIndex >= 0)
            {
                SizeF strSize = new SizeF();
                using (Graphics g = args.ComboBox.CreateGraphics())
                {
                    ComboBox comboBox = args.ComboBox;
                    text = comboBox.GetItemText(comboBox.Items[args.ItemIndex]);
                    strSize = g.MeasureString(text, comboBox.Font);
                    // The measured width is rounded up before comparing; text measuring 100.2
                    // pixels against a 100-pixel item becomes 101 and counts as clipped.
                    clipped = (Math.Ceiling(strSize.Width) > args.ItemRectangle.Width);
                    if (clipped)
                    {
                        Point pos = args.ItemRectangle.Location;
                        // The item location is converted from list client to screen coordinates in
                        // place; the size stays that of the item.
                        Win32.Win32.ClientToScreen(args.ListHandle, ref pos);
                        toolTipRect = args.ItemRectangle;
                        toolTipRect.Location = pos;
                        toolTipData = new TrackRequest(text, toolTipRect);
                    }
                }
            }

            return toolTipData;
        }

        /// <summary>
        /// Determines if the item under the mouse in a ListBox is clipped,
        /// tracks mouse movement, and returns structure specifying the action to take.
        /// </summary>
        private TrackRequest GetListBoxTrackData(ListBox listBox, MouseEventArgs args)
        {
            // Same clipping test as GetComboBoxTrackData, but the index comes from the list box's
            // own hit-test and the rectangle from GetItemRectangle.
            TrackRequest toolTipData = new TrackRequest(TrackAction.Deactivate);
            bool clipped = false;
            string text = string.Empty;
            Rectangle toolTipRect = Rectangle.Empty;

            // IndexFromPoint returns -1 when no item is under the point, which leaves the
            // Deactivate result.
            int index = listBox.IndexFromPoint(args.X, args.Y);
            if (index != -1)
            {
                text = listBox.GetItemText(listBox.Items[index]);
                Rectangle listRect = listBox.GetItemRectangle(index);
                SizeF strSize = new SizeF();
                using (Graphics g = listBox.CreateGraphics())
                {
                    strSize = g.MeasureString(text, listBox.Font);
                    clipped = (Math.Ceiling(strSize.Width) > listRect.Width);
                    if (clipped)
                    {
                        // Converts the whole item rectangle from list box client coordinates to
                        // screen coordinates for the tooltip.
                        toolTipRect = listBox.RectangleToScreen(listRect);
                        toolTipData = new TrackRequest(text, toolTipRect);
                    }
                }
            }

            return toolTipData;
        }

        /// <summary>
        /// Designer class for ListControlToolTip.
        /// </summary>
        internal sealed class ListControlToolTipDesigner : System.ComponentModel.Design.ComponentDesigner
        {
            /// <summary>
            /// Two verbs that enable or disable item tips for every list and combo box in the
            /// design container.
            /// </summary>
            private DesignerVerbCollection _verbs = new DesignerVerbCollection();

            public ListControlToolTipDesigner()
            {
                _verbs.Add(new DesignerVerb("Enable All", this.OnEnable));
                _verbs.Add(new DesignerVerb("Disable All", this.OnDisable));
            }

            /// <summary>
            /// When the component is added to a design surface, item tips are switched on for every
            /// existing ListBox and ComboBox.
            /// </summary>
            public override void Initialize(IComponent component)
            {
                base.Initialize(component);
                this.ToggleAllComponents(true);
            }

            public override DesignerVerbCollection Verbs
            {
                get { return _verbs; }
            }

            private void OnEnable(object sender, EventArgs args)
            {
                this.ToggleAllComponents(true);
            }

            private void OnDisable(object sender, EventArgs args)
            {
                this.ToggleAllComponents(false);
            }

            /// <summary>
            /// Without a designer host there is nothing to enumerate, so the call does nothing.
            /// </summary>
            private void ToggleAllComponents(bool enable)
            {
                IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
                if (host == null)
                {
                    return;
                }

                ListControlToolTip control;
                foreach (IComponent com in host.Container.Components)
                {
                    // Matches ListBox, ComboBox and subclasses, the same test CanExtend uses, so
                    // SetEnableItemTips does not throw for these components.
                    if (typeof(ListBox).IsAssignableFrom(com.GetType()) ||
                        typeof(ComboBox).IsAssignableFrom(com.GetType()))
                    {
                        control = this.Component as ListControlToolTip;
                        if (control != null)
                        {
                            control.SetEnableItemTips(com as Control, enable);
                        }
                    }
                }
            }
        }
    }
}
