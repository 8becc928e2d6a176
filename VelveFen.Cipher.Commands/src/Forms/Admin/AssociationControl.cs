namespace VelveFen.Cipher.Commands.Forms {
    using System;
    using System.Windows.Forms;
    using VelveFen.Cipher.Core;
    using VelveFen.Cipher.Core.Services;
    using VelveFen.Cipher.Core.WebService;

    /// <summary>
    /// Base list of items to associate with a parent (organization or product). Subclasses return
    /// the items from populate and may offer a new one through handle_new. OK and Cancel set the
    /// host form's DialogResult, which closes it.
    /// </summary>
    public class AssociationControl : System.Windows.Forms.UserControl {
        protected VelveFenWebService m_termService;
        protected IEltarioServiceManager ServiceManager;
        protected int orgid;
        protected ListBox allItemsControl = new ListBox();
        private FlowLayoutPanel buttons = new FlowLayoutPanel();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        private Button btnNew = new Button();

        public AssociationControl(int parent) {
            orgid = parent;
            ServiceManager = CoreClassFactory.CreateServiceManager();
            if(ServiceManager.HasSession)
                m_termService = ServiceManager.ServiceProvider.SessionInfo.WebService;

            btnOK.Text = "OK";
            btnOK.Enabled = false;
            btnOK.Click += delegate { ParentForm.DialogResult = DialogResult.OK; };
            btnCancel.Text = "Cancel";
            btnCancel.Click += delegate { ParentForm.DialogResult = DialogResult.Cancel; };
            btnNew.Text = "New...";
            btnNew.Click += delegate { handle_new(); };
            allItemsControl.Dock = DockStyle.Fill;
            allItemsControl.SelectedIndexChanged += delegate { btnOK.Enabled = allItemsControl.SelectedIndex >= 0; };
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 34;
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK, btnNew });
            this.Controls.Add(allItemsControl);
            this.Controls.Add(buttons);
            this.Load += delegate { if(!DesignMode) populate_contents(); };
        }

        /// <summary>
        /// Refills the list from populate.
        /// </summary>
        protected void populate_contents() {
            allItemsControl.Items.Clear();
            allItemsControl.Items.AddRange(populate());
        }

        protected virtual object[] populate() {
            return new object[] { };
        }

        protected virtual void handle_new() {
        }
    }
}
