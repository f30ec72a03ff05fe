/*
 * Shows one U20 object's archives as a tree, with its charger signatures, its current-user
 * changes, and a scrollable preview of the audit pages for the selected archive. ShowInfos stores
 * the object in CurU20 and rebuilds every part; the button handlers do nothing until it has been
 * given one. Selecting a node renders the audit image once and caches it on that archive. Load
 * copies the selected archive's method into CurU20, sets idxCurArch and raises OnLoadArch.
 * Init_tvArchiveImages should run before ShowInfos, so that the image indexes set on nodes refer
 * to real icons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Reflection;//GetType
using System.Diagnostics;//Process.Start
using System.Net.Sockets;
using System.Net.NetworkInformation;

using System.IO;//File.Exists


namespace Quavivan
{
	#region  左侧-审批
	/// <summary>
	/// Summary description for ArchSignUserUC.
	/// </summary>
	public class ArchSignUserUC : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Backing delegate for OnLoadArch; btnLoadArch_Click invokes it directly after a null
        /// check.
        /// </summary>
        Common.MyHandler _LoadArch;
        public event Common.MyHandler OnLoadArch
        {
            add { _LoadArch += value; }
            remove { _LoadArch -= value; }
        }
        //
        private Common.Data.U20 CurU20;
        private System.Windows.Forms.Panel pnlAudits;
        private System.Windows.Forms.PictureBox pbAudits;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.GroupBox gbArchives;
        private System.Windows.Forms.TreeView tvArchive;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnLoadArch;
        private System.Windows.Forms.GroupBox gbChargerSign;
        private System.Windows.Forms.ListView lvSignRecs;
        private System.Windows.Forms.ColumnHeader clmCharger;
        private System.Windows.Forms.ColumnHeader clmDate2;
        private System.Windows.Forms.GroupBox gbCurrentUser;
        private System.Windows.Forms.ListView lvChgUserRecs;
        private System.Windows.Forms.ColumnHeader clmCurUser;
        private System.Windows.Forms.ColumnHeader clmDate;
        private System.Windows.Forms.ColumnHeader clmModifyer;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbSampleUserV;
        private System.Windows.Forms.Label lbSampleUser;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnSign;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		//
		public ArchSignUserUC()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            //
            pnlAudits.MouseWheel += new MouseEventHandler(pnlAudits_MouseWheel);

            // Texts are copied from Txts once, at construction, replacing the designer's
            // placeholder texts, so Txts must already hold its final values.
            gbArchives.Text = Common.Txts.OffMain.Archive;
            btnLoadArch.Text = Common.Txts.Common.Load;

            gbChargerSign.Text = Common.Txts.OffMain.Charger + Common.Txts.OffMain.Sign;
            btnSign.Text = Common.Txts.OffMain.Sign;
            clmCharger.Text = Common.Txts.OffMain.Charger;

            lbSampleUser.Text = Common.Txts.OffMain.SampleUser + ":";
            gbCurrentUser.Text = Common.Txts.OffMain.CurrentUser + ":";
            // This replaces the designer text of btnModify, which reads LoadArch.
            btnModify.Text = Common.Txts.OnMain.Modify ;
            clmCurUser.Text = Common.Txts.OffMain.CurrentUser;
            // One text serves both date columns.
            clmDate.Text = clmDate2.Text = Common.Txts.OffMain.Date;
            clmModifyer.Text = Common.Txts.OffMain.Modifyer;
        }
        /// <summary>
        /// Builds a new image list on each call; until the first call the tree has no ImageList, so
        /// node image indexes show no icon.
        /// </summary>
        public void Init_tvArchiveImages()
        {
            ImageList imgs = new ImageList();
            imgs.Images.Add(Common.Imgs.User.Admin);
            imgs.Images.Add(Common.Imgs.User.Assist);
            imgs.Images.Add(Common.Imgs.User.User);
            imgs.Images.Add(Common.Imgs.User.Guest);
            //
            imgs.Images.Add(Common.Imgs.User.Admin2);
            imgs.Images.Add(Common.Imgs.User.Assist2);
            imgs.Images.Add(Common.Imgs.User.User2);
            imgs.Images.Add(Common.Imgs.User.Guest2);
            //
            tvArchive.ImageList = imgs;
        }
        //
        private void pnlAudits_MouseEnter(object sender, EventArgs e) { pnlAudits.Focus(); }
        /// <summary>
        /// Wired up in the constructor. The MouseEnter handler focuses the panel so that it
        /// receives wheel messages at all.
        /// </summary>
        private void pnlAudits_MouseWheel(object sender, MouseEventArgs e)
        {
            Panel p = sender as Panel;
            // Only a downward wheel turn (negative Delta) is consumed here, and only when the
            // scrollbar is shown; every other case is left to the panel's default wheel handling.
            if (!(p.VerticalScroll.Visible && e.Delta < 0)) return;
            // Adds 10 on top of the panel's own wheel scroll, stopping where the last screenful
            // shows (assigning past Maximum throws).
            p.VerticalScroll.Value = Math.Min(p.VerticalScroll.Value + 10, p.VerticalScroll.Maximum - p.VerticalScroll.LargeChange + 1);
            // Repaints after the scroll position was changed directly.
            p.Invalidate();
        }
        //
        private void btnLoadArch_Click(object sender, System.EventArgs e)
        {
            // Without a record from ShowInfos, the click does nothing.
            if (CurU20 == null) return;
            if (tvArchive.SelectedNode == null)
            {
                U2000.gbl.MsgEx(Common.Txts.Common.Load + Common.Txts.OffMain.Archive, Common.Txts.OffMain.ChooseArchNode);
                return;
            }
            //
            TreeNode node = tvArchive.SelectedNode;
            // Nodes are created only by ShowArchives, which always stores the archive in Tag.
            Common.Data.Archive ar = node.Tag as Common.Data.Archive;
            CurU20.method.From(ar.method);
            CurU20.idxCurArch = CurU20.archives.IndexOf(ar);
            // This is reached only when the node's archive is not in the current record's list. By
            // then the method settings have already been copied.
            if (CurU20.idxCurArch < 0) throw new Exception("错误存档节点");
            // Listeners get the record with idxCurArch pointing at the archive that was just
            // loaded.
            if (_LoadArch != null) _LoadArch(CurU20);
 
        }
        private void tvArchive_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Selecting a node drives the preview; ShowArchives also calls ShowArchive directly
            // for the current archive.
            ShowArchive(tvArchive.SelectedNode);
        }
        //

        public void ShowInfos(Common.Data.U20 u20)
        {
            // Every list and label is cleared before the null check, so passing null leaves the
            // panel empty.
            CurU20 = u20;
            lvSignRecs.Items.Clear();
            lvChgUserRecs.Items.Clear();
            gbCurrentUser.Text = Common.Txts.OffMain.CurrentUser + ":";
            lbSampleUserV.Text = null;

            tvArchive.Nodes.Clear();
            pbAudits.Image = null;
            if (u20 == null) return;
            // These calls read CurU20, which is why it is assigned before the null check.
            ShowArchives();
            ShowSignRecs();
            ShowModifyRecs();
            // Set last because the calls before it may replace parts of the panel's text.
            lbSampleUserV.Text = CurU20.U2000_sample.ToString();
        }
        private void ShowArchives()
        {
            // Stays null when idxCurArch matches no placed node, and then the preview is left
            // empty.
            TreeNode nCur = null;
            int i = 0;
            // Example: archives [R, A with pname R, B with pname X], no node named X, idxCurArch
            // 1. R becomes the root, A goes under R and gets ImgIndex + 4, and B is skipped.
            while (i < CurU20.archives.Count)
            {
                Common.Data.Archive ar = CurU20.archives[i];
                //
                TreeNode node = null;
                // The first archive that is added becomes the single root. Every later archive is
                // placed under the node whose Name equals its pname, so a parent must appear in
                // the list before its children.
                if (tvArchive.Nodes.Count == 0)
                    node = tvArchive.Nodes.Add(ar.name, ar.text);
                else
                {
                    TreeNode n = FindNode(tvArchive.Nodes, ar.pname);
                    if (n != null) node = n.Nodes.Add(ar.name, ar.text);
                }
                // An archive whose parent node is not found gets no node, but its list index still
                // advances so the comparison with idxCurArch stays aligned with the archive list.
                if (node == null) { i++; continue; }
                //
                node.Tag = ar;
                int imgIdx = ar.ImgIndex;
                if (i == CurU20.idxCurArch)
                {
                    nCur = node;
                    // The image list holds four icons and then their alternate forms in the same
                    // order, so adding 4 picks the alternate icon for the current archive.
                    imgIdx += 4;
                }
                node.ImageIndex = node.SelectedImageIndex = imgIdx;
                i++;
            }
            // Every branch is shown open, so the current archive's node is visible without clicks.
            tvArchive.ExpandAll();
            // Previews the current archive, or clears the preview when nCur is null.
            ShowArchive(nCur);
        }
        /// <summary>
        /// Searches every direct child first and only then descends into subtrees, so the nearest
        /// match to the top wins when names repeat.
        /// </summary>
        private TreeNode FindNode(TreeNodeCollection nodes, string name)
        {
            foreach (TreeNode nChild in nodes)
            {
                if (nChild.Name == name) return nChild;
            }
            //
            foreach (TreeNode nChild in nodes)
            {
                // The recursion stops at the first subtree that yields a match.
                TreeNode ret = FindNode(nChild.Nodes, name);
                if (ret != null) return ret;
            }
            return null;
        }
        private void ShowArchive(TreeNode node)
        {
            // A null node clears the preview.
            if (node == null) { pbAudits.Image = null; return; }
            //
            TreeNode n = node;
            Common.Data.Archive current = n.Tag as Common.Data.Archive;
            // A cached image is shown as it is, without re-rendering.
            if (current != null && current.image != null)
            {
                pbAudits.Image = current.image;
                return;
            }
            // The list runs from the chosen node up to the root, so the chosen archive's pages
            // come first and its ancestors' pages follow.
            List<Common.Data.Archive> archives = new List<Common.Data.Archive>();//从叶到根的多级archive
            while (n != null)
            {
                // Each ancestor's Tag is also an archive, since every node is built from one.
                archives.Add(n.Tag as Common.Data.Archive);
                n = n.Parent;
            }
            // The rendered image is stored on the archive, so choosing the same node again reuses
            // it rather than rendering again. The check above depends on this.
            pbAudits.Image =
                current.image = CreateAuditsImage(CurU20.method.ReportEdit, archives);
        }
        private Bitmap CreateAuditsImage(Common.MethodUC.ReportEdit rptEdit, List<Common.Data.Archive> archives)
        {
            int i = 0;
            // Each archive on the path is prepared with the method's report settings before
            // anything is drawn.
            while (i < archives.Count) { archives[i].Init(rptEdit); i++; }//初始化实例图表控件
            //
            Rectangle rcMargin = new Rectangle();
            // GetPageRect fills rcMargin through ref, and the page width becomes the canvas width.
            Rectangle rcPage = Common.Data.MyPrinter.GetPageRect(rptEdit.Page, ref rcMargin);
            //
            Bitmap imgLong = new Bitmap(rcPage.Width, 20000);//足够大
            Graphics g = Graphics.FromImage(imgLong);
            // Printing starts 10 pixels down, and Print advances ytop by each page's height, so
            // after the loop ytop marks the bottom of the last page.
            float ytop = rcMargin.Y = 10;
            i = 0; while (i < archives.Count) { archives[i].Print(g, rcMargin, ref ytop); i++; }
            rcMargin.Height = imgLong.Height;
            g.Dispose();

            // Trims the canvas to the printed content plus 10 pixels. With a 10 pixel start and
            // two pages of 1000 pixels each, ytop is 2010 and the result is 2020 pixels high.
            Bitmap bmp = new Bitmap(imgLong.Width, 10 + (int)ytop);
            g = Graphics.FromImage(bmp);
            g.DrawImage(imgLong, 0, 0);
            g.Dispose();
            // Only the trimmed copy survives; it is returned and cached on the archive, so it must
            // not be disposed here.
            imgLong.Dispose();
            return bmp;
        }
        //
        private void btnSign_Click(object sender, System.EventArgs e)
        {
            // Does nothing before ShowInfos has supplied a record.
            if( CurU20 == null ) return;
            // The list is redrawn only when signing succeeds.
            if (!CurU20.ChargerSign()) return;
            ShowSignRecs();
        }
        private void ShowSignRecs()
        {
            lvSignRecs.Items.Clear();
            foreach (Common.Data.UserLabelTime rec in CurU20.U2000_chargers)
            {
                string charger = rec.ToString();
                // Date and time use the long formats of the current culture, joined by a space.
                string date = rec.time.ToLongDateString() + " " + rec.time.ToLongTimeString();
                ListViewItem item = new ListViewItem(new string[] { charger, date});
                // Inserting at position 0 reverses the stored order, so the newest entry appears
                // at the top when records are stored oldest first.
                lvSignRecs.Items.Insert(0, item);
            }
        }
        /// <summary> 切换用户 </summary>
        private ChangeUserFm dlgChangeUser;//changeuser
        private void btnModify_Click(object sender, System.EventArgs e)
        {
            if( CurU20 == null ) return;
            // Created lazily on the first click.
            if( dlgChangeUser == null ) dlgChangeUser = new ChangeUserFm();
            // The dialog is created once and reused on later clicks. The list is refreshed only
            // after the operator confirms with OK.
            if (dlgChangeUser.ShowDialog(CurU20, CurU20.login) != DialogResult.OK) return;

            // The change list is rebuilt from the record before it is displayed again.
            CurU20.refresh_U2000_currents();
            ShowModifyRecs();
        }
        private void ShowModifyRecs()
        {
            lvChgUserRecs.Items.Clear();
            foreach (string rec in CurU20.U2000_currents)
            {
                //CurUser字符串的属性以|分隔
                string[] recs = rec.Split('|');
                // Only entries with exactly three fields separated by | are shown, one field for
                // each column; other entries are skipped silently.
                if (recs.Length != 3) continue;
                //
                ListViewItem item = new ListViewItem(recs);
                lvChgUserRecs.Items.Insert(0, item);
            }
            //
            gbCurrentUser.Text = Common.Txts.OffMain.CurrentUser + ": " + CurU20.Current.Text;
        }
        
		//
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
        {
            this.pnlAudits = new System.Windows.Forms.Panel();
            this.pbAudits = new System.Windows.Forms.PictureBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbArchives = new System.Windows.Forms.GroupBox();
            this.tvArchive = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnLoadArch = new System.Windows.Forms.Button();
            this.gbChargerSign = new System.Windows.Forms.GroupBox();
            this.lvSignRecs = new System.Windows.Forms.ListView();
            this.clmCharger = new System.Windows.Forms.ColumnHeader();
            this.clmDate2 = new System.Windows.Forms.ColumnHeader();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSign = new System.Windows.Forms.Button();
            this.gbCurrentUser = new System.Windows.Forms.GroupBox();
            this.lvChgUserRecs = new System.Windows.Forms.ListView();
            this.clmCurUser = new System.Windows.Forms.ColumnHeader();
            this.clmDate = new System.Windows.Forms.ColumnHeader();
            this.clmModifyer = new System.Windows.Forms.ColumnHeader();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnModify = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbSampleUserV = new System.Windows.Forms.Label();
            this.lbSampleUser = new System.Windows.Forms.Label();
            this.pnlAudits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAudits)).BeginInit();
            this.panel1.SuspendLayout();
            this.gbArchives.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbChargerSign.SuspendLayout();
            this.panel3.SuspendLayout();
            this.gbCurrentUser.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAudits
            // 
            this.pnlAudits.AutoScroll = true;
            this.pnlAudits.Controls.Add(this.pbAudits);
            this.pnlAudits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAudits.Location = new System.Drawing.Point(408, 0);
            this.pnlAudits.Name = "pnlAudits";
            this.pnlAudits.Size = new System.Drawing.Size(351, 601);
            this.pnlAudits.TabIndex = 5;
            this.pnlAudits.MouseEnter += new System.EventHandler(this.pnlAudits_MouseEnter);
            // 
            // pbAudits
            // 
            this.pbAudits.BackColor = System.Drawing.Color.White;
            this.pbAudits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbAudits.Location = new System.Drawing.Point(0, 0);
            this.pbAudits.Name = "pbAudits";
            this.pbAudits.Size = new System.Drawing.Size(245, 177);
            this.pbAudits.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbAudits.TabIndex = 0;
            this.pbAudits.TabStop = false;
            this.pbAudits.MouseEnter += new System.EventHandler(this.pnlAudits_MouseEnter);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter1.Location = new System.Drawing.Point(400, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(8, 601);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbArchives);
            this.panel1.Controls.Add(this.gbChargerSign);
            this.panel1.Controls.Add(this.gbCurrentUser);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.panel1.Size = new System.Drawing.Size(400, 601);
            this.panel1.TabIndex = 6;
            // 
            // gbArchives
            // 
            this.gbArchives.Controls.Add(this.tvArchive);
            this.gbArchives.Controls.Add(this.panel2);
            this.gbArchives.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbArchives.Location = new System.Drawing.Point(0, 0);
            this.gbArchives.Name = "gbArchives";
            this.gbArchives.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.gbArchives.Size = new System.Drawing.Size(396, 307);
            this.gbArchives.TabIndex = 5;
            this.gbArchives.TabStop = false;
            this.gbArchives.Text = "Archives";
            // 
            // tvArchive
            // 
            this.tvArchive.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvArchive.Location = new System.Drawing.Point(6, 45);
            this.tvArchive.Margin = new System.Windows.Forms.Padding(0);
            this.tvArchive.Name = "tvArchive";
            this.tvArchive.Size = new System.Drawing.Size(384, 256);
            this.tvArchive.TabIndex = 0;
            this.tvArchive.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvArchive_AfterSelect);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnLoadArch);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(6, 15);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(384, 30);
            this.panel2.TabIndex = 2;
            // 
            // btnLoadArch
            // 
            this.btnLoadArch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadArch.Location = new System.Drawing.Point(265, 0);
            this.btnLoadArch.Name = "btnLoadArch";
            this.btnLoadArch.Size = new System.Drawing.Size(80, 26);
            this.btnLoadArch.TabIndex = 1;
            this.btnLoadArch.Text = "LoadArch";
            this.btnLoadArch.UseVisualStyleBackColor = true;
            this.btnLoadArch.Click += new System.EventHandler(this.btnLoadArch_Click);
            // 
            // gbChargerSign
            // 
            this.gbChargerSign.Controls.Add(this.lvSignRecs);
            this.gbChargerSign.Controls.Add(this.panel3);
            this.gbChargerSign.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbChargerSign.Location = new System.Drawing.Point(0, 307);
            this.gbChargerSign.Name = "gbChargerSign";
            this.gbChargerSign.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.gbChargerSign.Size = new System.Drawing.Size(396, 133);
            this.gbChargerSign.TabIndex = 7;
            this.gbChargerSign.TabStop = false;
            this.gbChargerSign.Text = "ChargerSign";
            // 
            // lvSignRecs
            // 
            this.lvSignRecs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmCharger,
            this.clmDate2});
            this.lvSignRecs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSignRecs.GridLines = true;
            this.lvSignRecs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvSignRecs.Location = new System.Drawing.Point(6, 45);
            this.lvSignRecs.Name = "lvSignRecs";
            this.lvSignRecs.Size = new System.Drawing.Size(384, 82);
            this.lvSignRecs.TabIndex = 5;
            this.lvSignRecs.UseCompatibleStateImageBehavior = false;
            this.lvSignRecs.View = System.Windows.Forms.View.Details;
            // 
            // clmCharger
            // 
            this.clmCharger.Text = "Charger";
            this.clmCharger.Width = 160;
            // 
            // clmDate2
            // 
            this.clmDate2.Text = "Date";
            this.clmDate2.Width = 180;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnSign);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(6, 15);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(384, 30);
            this.panel3.TabIndex = 6;
            // 
            // btnSign
            // 
            this.btnSign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSign.Location = new System.Drawing.Point(265, 0);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(80, 26);
            this.btnSign.TabIndex = 1;
            this.btnSign.Text = "Sign";
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // gbCurrentUser
            // 
            this.gbCurrentUser.Controls.Add(this.lvChgUserRecs);
            this.gbCurrentUser.Controls.Add(this.panel5);
            this.gbCurrentUser.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbCurrentUser.Location = new System.Drawing.Point(0, 440);
            this.gbCurrentUser.Name = "gbCurrentUser";
            this.gbCurrentUser.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.gbCurrentUser.Size = new System.Drawing.Size(396, 133);
            this.gbCurrentUser.TabIndex = 6;
            this.gbCurrentUser.TabStop = false;
            this.gbCurrentUser.Text = "CurrentUser";
            // 
            // lvChgUserRecs
            // 
            this.lvChgUserRecs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmCurUser,
            this.clmDate,
            this.clmModifyer});
            this.lvChgUserRecs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvChgUserRecs.GridLines = true;
            this.lvChgUserRecs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvChgUserRecs.Location = new System.Drawing.Point(6, 45);
            this.lvChgUserRecs.Name = "lvChgUserRecs";
            this.lvChgUserRecs.Size = new System.Drawing.Size(384, 82);
            this.lvChgUserRecs.TabIndex = 4;
            this.lvChgUserRecs.UseCompatibleStateImageBehavior = false;
            this.lvChgUserRecs.View = System.Windows.Forms.View.Details;
            // 
            // clmCurUser
            // 
            this.clmCurUser.Text = "CurUser";
            this.clmCurUser.Width = 100;
            // 
            // clmDate
            // 
            this.clmDate.Text = "Date";
            this.clmDate.Width = 160;
            // 
            // clmModifyer
            // 
            this.clmModifyer.Text = "Modifyer";
            this.clmModifyer.Width = 100;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnModify);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(6, 15);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(384, 30);
            this.panel5.TabIndex = 5;
            // 
            // btnModify
            // 
            this.btnModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnModify.Location = new System.Drawing.Point(265, 0);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(80, 26);
            this.btnModify.TabIndex = 1;
            this.btnModify.Text = "LoadArch";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lbSampleUserV);
            this.panel4.Controls.Add(this.lbSampleUser);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 573);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(396, 28);
            this.panel4.TabIndex = 3;
            // 
            // lbSampleUserV
            // 
            this.lbSampleUserV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSampleUserV.Location = new System.Drawing.Point(97, 9);
            this.lbSampleUserV.Name = "lbSampleUserV";
            this.lbSampleUserV.Size = new System.Drawing.Size(281, 14);
            this.lbSampleUserV.TabIndex = 3;
            this.lbSampleUserV.Text = "SampleUserV";
            // 
            // lbSampleUser
            // 
            this.lbSampleUser.AutoSize = true;
            this.lbSampleUser.Location = new System.Drawing.Point(16, 9);
            this.lbSampleUser.Name = "lbSampleUser";
            this.lbSampleUser.Size = new System.Drawing.Size(70, 14);
            this.lbSampleUser.TabIndex = 2;
            this.lbSampleUser.Text = "SampleUser";
            // 
            // ArchSignUserUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlAudits);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ArchSignUserUC";
            this.Size = new System.Drawing.Size(759, 601);
            this.pnlAudits.ResumeLayout(false);
            this.pnlAudits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAudits)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbArchives.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.gbChargerSign.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.gbCurrentUser.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
    #endregion

}
