/*
 * Binds each loaded plug-in control to instrument 1, instrument 2 or neither, and opens each
 * communication product's connection dialog. Load fills the list from MainFm.Ctrls, shows
 * MainFm.CCIs' zero-based instru plus one, and lists Common.Gbl.ComProtocols in the combo box in
 * order. The instrument buttons change only the list's second column, and MainFm.CCIs changes only
 * in btnOK_Click. Cancel therefore discards the edits, but a connection dialog opened through
 * btnConn acts at once, whatever the dialog's result.
 */
using System;
using System.Windows.Forms;

namespace U2000on
{
    /// <summary>
    /// The instrument configuration dialog: binds the loaded plug-in controls (MainFm.Ctrls) to
    /// instrument 1 or 2 (MainFm.CCIs, which MainFm saves on close) and opens each product's
    /// connection dialog.
    /// </summary>
    public class InsConfigFm : Form
    {
        System.Windows.Forms.ListView lvCtrls;
        System.Windows.Forms.ColumnHeader clmName;
        System.Windows.Forms.ColumnHeader clmInstru;
        System.Windows.Forms.Button btnInstru1;
        System.Windows.Forms.Button btnInstru2;
        System.Windows.Forms.Button btnNone;
        System.Windows.Forms.ComboBox cbProducts;
        System.Windows.Forms.Button btnConn;
        System.Windows.Forms.Button btnOK;
        System.Windows.Forms.Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvCtrls = new System.Windows.Forms.ListView();
            this.clmName = new System.Windows.Forms.ColumnHeader();
            this.clmInstru = new System.Windows.Forms.ColumnHeader();
            this.btnInstru1 = new System.Windows.Forms.Button();
            this.btnInstru2 = new System.Windows.Forms.Button();
            this.btnNone = new System.Windows.Forms.Button();
            this.cbProducts = new System.Windows.Forms.ComboBox();
            this.btnConn = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvCtrls
            // 
            this.lvCtrls.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.clmName, this.clmInstru });
            this.lvCtrls.FullRowSelect = true;
            this.lvCtrls.HideSelection = false;
            this.lvCtrls.Location = new System.Drawing.Point(12, 12);
            this.lvCtrls.Name = "lvCtrls";
            this.lvCtrls.Size = new System.Drawing.Size(420, 300);
            this.lvCtrls.TabIndex = 0;
            this.lvCtrls.UseCompatibleStateImageBehavior = false;
            this.lvCtrls.View = System.Windows.Forms.View.Details;
            // 
            // clmName
            // 
            this.clmName.Text = "Ctrl";
            this.clmName.Width = 330;
            // 
            // clmInstru
            // 
            this.clmInstru.Text = "Instru";
            this.clmInstru.Width = 70;
            // 
            // btnInstru1
            // 
            this.btnInstru1.Location = new System.Drawing.Point(441, 12);
            this.btnInstru1.Name = "btnInstru1";
            this.btnInstru1.Size = new System.Drawing.Size(100, 32);
            this.btnInstru1.TabIndex = 1;
            this.btnInstru1.Text = "Instru1";
            this.btnInstru1.UseVisualStyleBackColor = true;
            this.btnInstru1.Click += new System.EventHandler(this.btnInstru_Click);
            // 
            // btnInstru2
            // 
            this.btnInstru2.Location = new System.Drawing.Point(441, 50);
            this.btnInstru2.Name = "btnInstru2";
            this.btnInstru2.Size = new System.Drawing.Size(100, 32);
            this.btnInstru2.TabIndex = 2;
            this.btnInstru2.Text = "Instru2";
            this.btnInstru2.UseVisualStyleBackColor = true;
            this.btnInstru2.Click += new System.EventHandler(this.btnInstru_Click);
            // 
            // btnNone
            // 
            this.btnNone.Location = new System.Drawing.Point(441, 88);
            this.btnNone.Name = "btnNone";
            this.btnNone.Size = new System.Drawing.Size(100, 32);
            this.btnNone.TabIndex = 3;
            this.btnNone.Text = "None";
            this.btnNone.UseVisualStyleBackColor = true;
            this.btnNone.Click += new System.EventHandler(this.btnInstru_Click);
            // 
            // cbProducts
            // 
            this.cbProducts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProducts.Location = new System.Drawing.Point(12, 323);
            this.cbProducts.Name = "cbProducts";
            this.cbProducts.Size = new System.Drawing.Size(310, 22);
            this.cbProducts.TabIndex = 4;
            // 
            // btnConn
            // 
            this.btnConn.Location = new System.Drawing.Point(332, 318);
            this.btnConn.Name = "btnConn";
            this.btnConn.Size = new System.Drawing.Size(100, 32);
            this.btnConn.TabIndex = 5;
            this.btnConn.Text = "Conn";
            this.btnConn.UseVisualStyleBackColor = true;
            this.btnConn.Click += new System.EventHandler(this.btnConn_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(441, 242);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(441, 280);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // InsConfigFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(553, 360);
            this.Controls.Add(this.lvCtrls);
            this.Controls.Add(this.btnInstru1);
            this.Controls.Add(this.btnInstru2);
            this.Controls.Add(this.btnNone);
            this.Controls.Add(this.cbProducts);
            this.Controls.Add(this.btnConn);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsConfigFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InsConfigFm";
            this.Load += new System.EventHandler(this.InsConfigFm_Load);
            this.ResumeLayout(false);
        }

        public InsConfigFm()
        {
            InitializeComponent();
            this.Icon = Common.Imgs.GetIcon(Common.Imgs.OnMain.InsConfig);
            this.Text = Common.Txts.Common.InsConfig;
            clmName.Text = Common.Txts.OnMain.Hard;
            clmInstru.Text = Common.Txts.OnMain.Instru;
            btnInstru1.Text = Common.Txts.OnMain.Instru + "1";
            btnInstru2.Text = Common.Txts.OnMain.Instru + "2";
            btnNone.Text = Common.Txts.OnMain.NullName;
            btnConn.Text = Common.Txts.OnMain.Hard + "...";
            btnOK.Text = Common.Txts.Common.Ok;
            btnCancel.Text = Common.Txts.Common.Cancel;
        }

        /// <summary>
        /// Lists every loaded control by its key with the instrument it is bound to, and the
        /// products whose connection can be set.
        /// </summary>
        private void InsConfigFm_Load(object sender, EventArgs e)
        {
            lvCtrls.Items.Clear();
            foreach (Common.MethodUC.Ctrl ctrl in MainFm.Ctrls)
            {
                CtrlConfigItem ci = MainFm.CCIs.Find(cci => cci.name == ctrl.file_group_name);
                ListViewItem item = new ListViewItem(ctrl.file_group_name);
                // instru is stored zero-based and shown one-based, so 0 appears as "1"; a control
                // with no entry shows "".
                item.SubItems.Add(ci == null ? "" : (ci.instru + 1).ToString());
                lvCtrls.Items.Add(item);
            }
            cbProducts.Items.Clear();
            foreach (Common.MethodUC.ComProtocol cp in Common.Gbl.ComProtocols)
                cbProducts.Items.Add(cp.file + ": " + cp.iComProtocol.Name);
            // Preselects the first product so Conn works at once; with no products the index stays
            // -1, which btnConn_Click checks for.
            if (cbProducts.Items.Count != 0) cbProducts.SelectedIndex = 0;
        }

        private void btnInstru_Click(object sender, EventArgs e)
        {
            // None writes "", which btnOK_Click reads as "not bound".
            string instru = sender == btnInstru1 ? "1" : sender == btnInstru2 ? "2" : "";
            foreach (ListViewItem item in lvCtrls.SelectedItems) item.SubItems[1].Text = instru;
        }

        private void btnConn_Click(object sender, EventArgs e)
        {
            if (cbProducts.SelectedIndex < 0) return;
            // The combo box was filled in ComProtocols order, so its index selects the matching
            // protocol.
            Common.Gbl.ComProtocols[cbProducts.SelectedIndex].iComProtocol.ConnFm.ShowDialog(this);
        }

        /// <summary>
        /// Bindings of controls not loaded now are kept; the listed ones are bound as shown.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvCtrls.Items)
            {
                // Every entry for the name is dropped first, so each listed control ends with at
                // most one binding; for example a row showing "2" is saved as instru 1.
                MainFm.CCIs.RemoveAll(cci => cci.name == item.Text);
                if (item.SubItems[1].Text != "")
                    MainFm.CCIs.Add(new CtrlConfigItem(item.Text, int.Parse(item.SubItems[1].Text) - 1));
            }
            // Setting DialogResult closes the modal dialog; btnOK has no DialogResult of its own,
            // so this line is what closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
