/*
 * A WinForms control for a set of compounds loaded from and saved to .SST files. The left grid
 * lists the compounds, and the right grid shows the selected compound in two parts: six fixed rows
 * of limits and statistics, then one row per U20 file. ShowSST stores the files, builds the right
 * grid's columns, runs the calculation, fills both grids and refreshes the detail for the current
 * selection. Editing a limit cell stores an SstResult, recalculates only that compound with the
 * stored files and redraws. Menu actions that change the compound list or the columns raise
 * OnClmsChanged for the host to handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.Data;
using U2000;
using CmnTxt = Common.Txts.Common;
using CmpdTxt = Common.Txts.Compounds;
using MyTxt = Common.Txts.OffMain;

namespace Quavivan {
	public class EvaluateUC : UserControl {
		/// <summary>
		/// Cloned into sstCmpds.ResultCIs when that list is empty (ShowSST) or on miDefaultClms, so
		/// it must be assigned before either runs.
		/// </summary>
		public List<gvColumnItem> DefaultRltCIs;
		public DataGridView LinkCombView;
		OpenFileDialog ofdSST;
		SaveFileDialog sfdSST;
		GvColumnsFm dlgColumns;
		/// <summary>
		/// Kept by ShowSST so gvCmpd_CellEndEdit can recalculate with the same files without being
		/// called again.
		/// </summary>
		U20[] u20s;
		U20 cur;
		public String SstFile = "";
		public SstCmpds sstCmpds = new SstCmpds();
		/// <summary>
		/// The compound in the one selected left-grid row; null when zero or several rows are
		/// selected.
		/// </summary>
		SstCmpd sstCmpd;

		public event MyHandler OnClmsChanged, OnUpdateCmpds;

		/// <summary>
		/// Reads into a new SstCmpds so the current set is replaced only on success; on failure the
		/// list is cleared and the label shows an empty path. The grids are not redrawn here.
		/// </summary>
		public void OpenSST(String file) {
			SstCmpds sc=new SstCmpds();
			if(gbl.Load(sc.Read, file)) sstCmpds=sc;
			else { file=""; sstCmpds.Cmpds.Clear(); }
			lbSST.Text=CmnTxt.File+": "+(SstFile=file);
		}

		public EvaluateUC() {
			InitializeComponent();
			DataGridView[] gvs = { gvCmpds, gvCmpd };
			Gbl.InitGv(gvs);
			miNew    .Text = CmnTxt.New;
			miOpen   .Text = CmnTxt.Open;
			miSave   .Text = CmnTxt.Save;
			miSaveas .Text = CmnTxt.Saveas;
			miUpdateCmpds.Text = MyTxt.UpdateCmpds;
			miColumnSet.Text = CmnTxt.ColumnSet;
			miDefaultClms.Text = CmnTxt.DefaultClms;
			miClearParas.Text = MyTxt.ClearParas;

			clmCmpdName.HeaderText=CmpdTxt.CmpdName;
			clmFileName.HeaderText=MyTxt.FileName;
			// Rows 0 to 2 take user-entered limits and rows 3 to 5 show computed values, which is
			// why only the first three rows are left editable. ShowSST appends file rows from
			// index 6.
			gvCmpd.RowCount=6;
			for(int i=0; i<gvCmpd.RowCount; i++) {
				DataGridViewCell cell=gvCmpd.Rows[i].Cells[clmFileName.Name];
				switch(i) {
				case 0: cell.Value=MyTxt.UpperLimit; break;
				case 1: cell.Value=MyTxt.LowerLimit; break;
				case 2: cell.Value="RSD% :"; break;
				case 3: cell.Value=MyTxt.Average; break;
				case 4: cell.Value="RSD[%]"; break;
				case 5: cell.Value=MyTxt.ParaResult; break;
				}
				cell.Style.Alignment=DataGridViewContentAlignment.MiddleRight;
				gvCmpd.Rows[i].ReadOnly=i>2;
			}
		}

		/// <summary>
		/// The branches are not one else-if chain: New and Open fail the miSave test and so fall
		/// into the final else, which raises OnClmsChanged for them. Save and Save As do not raise
		/// it.
		/// </summary>
		void miCmpds_Click(Object sender, EventArgs e) {
			if(sender==miNew) {
				SstFile="";
				sstCmpds.Cmpds.Clear();
				lbSST.Text=CmnTxt.File+": ";
			}
			if(sender==miOpen) {
				if(ofdSST==null) {
					ofdSST=new OpenFileDialog();
					ofdSST.Title=CmnTxt.Open+MyTxt.Evaluate+CmnTxt.File;
					ofdSST.Filter="(*.SST)|*.SST";
					ofdSST.InitialDirectory=Application.StartupPath+"\\Data\\";
				}
				if(ofdSST.ShowDialog()!=DialogResult.OK) return;
				ofdSST.InitialDirectory=Path.GetDirectoryName(ofdSST.FileName);
				SstCmpds sc=new SstCmpds();
				// Loading into a separate set leaves the current one untouched if the read fails.
				if(!gbl.Load(sc.Read, ofdSST.FileName, ofdSST.Title)) return;

				lbSST.Text=CmnTxt.File+": "+(SstFile=ofdSST.FileName);
				sstCmpds=sc;
			}
			if(sender==miSave) {
				// With no file name yet, Save behaves as Save As.
				if(String.IsNullOrEmpty(SstFile)) miCmpds_Click(miSaveas, null);
				else {
					// The saved list is rebuilt from the row Tags, so the file keeps the left
					// grid's row order.
					sstCmpds.Cmpds.Clear();
					for(int i=0; i<gvCmpds.RowCount; i++) {
						sstCmpds.Cmpds.Add(gvCmpds.Rows[i].Tag as SstCmpd);
					}
					gbl.Save(sstCmpds.Write, SstFile);
				}
			}
			else if(sender==miSaveas) {
				if(sfdSST==null) {
					sfdSST=new SaveFileDialog();
					sfdSST.Title=CmnTxt.Save+MyTxt.Evaluate+CmnTxt.File;
					sfdSST.Filter="(*.SST)|*.SST";
					sfdSST.InitialDirectory=Application.StartupPath+"\\Data\\";
				}
				if(sfdSST.ShowDialog()!=DialogResult.OK) return;
				sfdSST.InitialDirectory=Path.GetDirectoryName(sfdSST.FileName);
				sstCmpds.Cmpds.Clear();
				for(int i=0; i<gvCmpds.RowCount; i++) {
					sstCmpds.Cmpds.Add(gvCmpds.Rows[i].Tag as SstCmpd);
				}
				// If writing fails, SstFile and the label keep the previous file.
				if(!gbl.Save(sstCmpds.Write, sfdSST.FileName)) return;

				SstFile=sfdSST.FileName;
				lbSST.Text=CmnTxt.File+": "+SstFile;
			}
			else {
				if(sender==miUpdateCmpds) {
					// With no subscriber the names stay empty, so the compound list is cleared and
					// stays empty. A subscriber must return a String[], or the cast throws.
					String[] names = { };
					if(OnUpdateCmpds!=null) names=(String[])OnUpdateCmpds();
					sstCmpds.Cmpds.Clear();
					for(int i=0; i<names.Length; i++) {
						sstCmpds.AppendCompound(names[i]);
					}
				}

				if(OnClmsChanged!=null) OnClmsChanged();
			}
		}

		void miCmpd_Click(Object sender, EventArgs e) {
			if(sender==miColumnSet) {
				if(dlgColumns==null) dlgColumns=new GvColumnsFm();
				// A cancelled column dialog returns before OnClmsChanged is raised.
				if(dlgColumns.ShowDialog(sstCmpds.ResultCIs, LinkCombView)!=DialogResult.OK) return;
			}
			if(sender==miDefaultClms) {
				sstCmpds.ResultCIs.Clear();
				for(int i=0; i<DefaultRltCIs.Count; i++) {
					sstCmpds.ResultCIs.Add(DefaultRltCIs[i].Clone());
				}
			}
			if(sender==miClearParas) {
				if(sstCmpd==null) return;
				sstCmpd.results.Clear();
				sstCmpd.result=0;
			}

			if(OnClmsChanged!=null) OnClmsChanged();
		}

		public void ShowSST(U20[] u20s, U20 cur) {
			this.u20s=u20s;
			this.cur=cur;
			// Defaults are applied only to an empty list, so user-chosen columns survive later
			// calls.
			if(sstCmpds.ResultCIs.Count==0) {
				for(int i=0; i<DefaultRltCIs.Count; i++) {
					sstCmpds.ResultCIs.Add(DefaultRltCIs[i].Clone());
				}
			}
			// Columns must exist before the rows are filled and before show_sstCmpd looks columns
			// up by name.
			SetColumns(sstCmpds.ResultCIs, u20s, cur);
			sstCmpds.Calculate(u20s, cur);

			gvCmpds.RowCount=sstCmpds.Cmpds.Count;
			for(int i=0; i<sstCmpds.Cmpds.Count; i++) {
				DataGridViewCellCollection cells = gvCmpds.Rows[i].Cells;
				SstCmpd c=sstCmpds.Cmpds[i];
				cells[clmCmpdRlt.Name].Value=c.Mark;
				cells[clmCmpdName.Name].Value=c.Name;
				gvCmpds.Rows[i].Tag=c;
			}
			Gbl.gvSetRowNos(gvCmpds);

			// With three files the grid has nine rows, and rows 6, 7 and 8 get headers 1, 2 and 3.
			gvCmpd.RowCount=6+u20s.Length;
			for(int i=0; i<u20s.Length; i++) {
				U20 u20=u20s[i];
				DataGridViewRow dgvr=gvCmpd.Rows[6+i];
				DataGridViewCell cell=dgvr.Cells[clmFileName.Name];
				dgvr.HeaderCell.Value=(i+1).ToString();
				cell.Value=u20.PrefixName+u20.name;
				cell.Style.Alignment=DataGridViewContentAlignment.MiddleLeft;
				dgvr.ReadOnly=true;
			}
			gvCmpds_SelectionChanged(null, null);
		}

		/// <summary>
		/// Trims the grid back to the two designer columns, then adds one column per visible item.
		/// ValueType Single makes edited cells hold Single values, which gvCmpd_CellEndEdit tests
		/// with "is Single".
		/// </summary>
		void SetColumns(List<gvColumnItem> cis, U20[] u20s, U20 cur) {
			gvCmpd.ColumnCount=2;
			for(int i=0; i<cis.Count; i++) {
				gvColumnItem it=cis[i];
				if(!it.visible) continue;
				it.LinkColumn(LinkCombView);
				String header=SummaryUC.AmtCusHeader(it, u20s, cur);
				int index=gvCmpd.Columns.Add(it.clm_name, header);
				DataGridViewColumn clm=gvCmpd.Columns[index];
				clm.SortMode=DataGridViewColumnSortMode.NotSortable;
				clm.Width=Convert.ToInt32(it.width);
				clm.DefaultCellStyle.ApplyStyle(it.clm.DefaultCellStyle);
				clm.DefaultCellStyle.Format=it.format;
				clm.ValueType=typeof(Single);
			}
		}

		/// <summary>
		/// Blanks every cell except the file name column, including the pass/fail marks in column
		/// 0. Each result is then written into the column whose Name equals its ClmName.
		/// </summary>
		void show_sstCmpd() {
			gvCmpd.CancelEdit();
			for(int i=0; i<gvCmpd.RowCount; i++) {
				for(int j=0; j<gvCmpd.ColumnCount; j++) {
					if(j!=clmFileName.Index) gvCmpd.Rows[i].Cells[j].Value=null;
				}
			}

			if(sstCmpd==null) return;
			for(int i=0; i<sstCmpd.results.Count; i++) {
				SstResult sr=sstCmpd.results[i];
				for(int j=0; j<gvCmpd.ColumnCount; j++) {
					if(gvCmpd.Columns[j].Name!=sr.ClmName) continue;

					gvCmpd.Rows[0].Cells[j].Value=vfloat(sr.upperL);
					gvCmpd.Rows[1].Cells[j].Value=vfloat(sr.lowerL);
					gvCmpd.Rows[2].Cells[j].Value=vfloat(sr.rsdperL);
					DataGridViewCell cell=gvCmpd.Rows[3].Cells[j];
					cell.Value=vfloat(sr.mean);
					cell.Style.SelectionForeColor 
					= cell.Style.ForeColor
					= sr.UpLowColor;

					cell=gvCmpd.Rows[4].Cells[j];
					cell.Value=vfloat(sr.rsdper);
					cell.Style.SelectionForeColor 
					= cell.Style.ForeColor
					= sr.RsdPerColor;

					gvCmpd.Rows[5].Cells[j].Value=sr.Mark;
					gvCmpd.Rows[5].Cells[j].Style.Alignment=DataGridViewContentAlignment.MiddleCenter;

					// values[k] belongs to the file at row 6+k. For example, with lowerL 90 and
					// upperL 110, a value of 112 is red and 100 is black. A NaN limit never makes
					// the value red, because comparisons with NaN are false.
					for(int k=0; k<sr.values.Count; k++) {
						float val=sr.values[k];
						cell=gvCmpd.Rows[6+k].Cells[j];
						cell.Value=vfloat(val);
						cell.Style.ForeColor=cell.Style.SelectionForeColor
						=(val<sr.lowerL || sr.upperL<val)?Color.Red:Color.Black;
					}
				}
			}
			// Scanning starts at column 2 to skip the mark and file name columns. One red cell
			// gives the row "×"; otherwise a row with at least one value gets "√".
			for (int i=0, count=gvCmpd.RowCount-6; i<count; i++) { DataGridViewRow dgvr=gvCmpd.Rows[6+i];
				bool pass=true;
				bool hasValue=false;
				for(int j=2; j<gvCmpd.ColumnCount; j++) {
					DataGridViewCell cell=dgvr.Cells[j];
					Object v=cell.Value;
					if(v==null) continue;

					// A row with no values gets no mark at all.
					hasValue=true;
					if(cell.Style.ForeColor==Color.Red) {
						pass=false;
						break;
					}
				}
				if(hasValue) dgvr.Cells[0].Value=pass?"√":"×";
			}
		}

		/// <summary>
		/// NaN maps to null so missing numbers show as blank cells.
		/// </summary>
		Object vfloat(float f) { if(Single.IsNaN(f)) return null; else return f; }
		void gvCmpds_SelectionChanged(object sender, EventArgs e) {
			sstCmpd=null;
			if(gvCmpds.SelectedRows.Count==1) sstCmpd=gvCmpds.SelectedRows[0].Tag as SstCmpd;
			show_sstCmpd();
		}

		void gvCmpd_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Only the right border of the mark cell in the six fixed rows is dropped.
			if( e.ColumnIndex==clmChromRlt.Index 
			&& 0<=e.RowIndex && e.RowIndex<6 ) e.AdvancedBorderStyle.Right=DataGridViewAdvancedCellBorderStyle.None;
		}

		/// <summary>
		/// Rebuilds the edited column's limits from rows 0 to 2, treating any non-Single cell, such
		/// as a cleared one, as NaN. A new result is stored only if valid, and an existing one is
		/// removed once it becomes invalid.
		/// </summary>
		void gvCmpd_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if(sstCmpd==null) return;
			String clm=gvCmpd.Columns[e.ColumnIndex].Name;
			SstResult sr=sstCmpd.RetResult(clm);
			bool old=true;
			if(sr==null) { sr=new SstResult();
				sr.ClmName=clm;
				old=false;
			}
			Object upper=gvCmpd.Rows[0].Cells[e.ColumnIndex].Value;
			Object lower=gvCmpd.Rows[1].Cells[e.ColumnIndex].Value;
			Object rsdper=gvCmpd.Rows[2].Cells[e.ColumnIndex].Value;
			if(upper is Single) sr.upperL=(Single)upper;
			else sr.upperL=Single.NaN;
			if(lower is Single) sr.lowerL=(Single)lower;
			else sr.lowerL=Single.NaN;
			if(rsdper is Single) sr.rsdperL=(Single)rsdper;
			else sr.rsdperL=Single.NaN;

			if(sr.IsValid && !old) sstCmpd.results.Add(sr);
			if(!sr.IsValid && old) sstCmpd.results.Remove(sr);
	
			// Only the selected compound is recalculated, using the u20s and cur saved by ShowSST.
			// Afterwards its mark in the left grid is updated to match.
			sstCmpd.Calculate(sstCmpds.ResultCIs, u20s, cur);
			for(int i=0; i<gvCmpds.RowCount; i++) {
				if(gvCmpds.Rows[i].Tag==sstCmpd) {
					DataGridViewCellCollection cells=gvCmpds.Rows[i].Cells;
					cells[clmCmpdRlt.Name].Value=sstCmpd.Mark;
				}
			}
			show_sstCmpd();
		}


		/// <summary>
		/// Built once and cached, so every call returns the same list instance and a caller's
		/// changes to it persist.
		/// </summary>
		public List<gvColumnItem> RetCommonCIs() {
			if(cmnCIs!=null) return cmnCIs;

			cmnCIs=new List<gvColumnItem>();
			gvColumnItem it;

			it=new gvColumnItem();
			it.clm_name="no";
			cmnCIs.Add(it);

			it=new gvColumnItem();
			it.clm_name=clmChromRlt.Name;
			it.header=clmChromRlt.HeaderText;
			it.align=Gbl.conv(clmChromRlt.DefaultCellStyle.Alignment);
			cmnCIs.Add(it);

			it=new gvColumnItem();
			it.clm_name=clmFileName.Name;
			it.header=clmFileName.HeaderText;
			it.align=Gbl.conv(clmFileName.DefaultCellStyle.Alignment);
			cmnCIs.Add(it);

			return cmnCIs;
		}
		List<gvColumnItem> cmnCIs;

		IContainer components = null;
		DataGridView gvCmpds;
		ContextMenuStrip cmsCmpds;
		ToolStripMenuItem miNew;
		ToolStripMenuItem miOpen;
		ToolStripMenuItem miSave;
		ToolStripMenuItem miSaveas;
		ToolStripSeparator toolStripSeparator1;
		ToolStripMenuItem miUpdateCmpds;
		ContextMenuStrip cmsCmpd;
		ToolStripMenuItem miColumnSet;
		ToolStripSeparator toolStripSeparator2;
		ToolStripMenuItem miClearParas;
		ToolStripMenuItem miDefaultClms;
		Label lbSST;
		public DataGridView gvCmpd;
		DataGridViewTextBoxColumn clmCmpdRlt;
		DataGridViewTextBoxColumn clmCmpdName;
		DataGridViewTextBoxColumn clmChromRlt;
		DataGridViewTextBoxColumn clmFileName;

		protected override void Dispose(bool disposing) {
			if(disposing && components!=null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The column order here gives clmChromRlt index 0 and clmFileName index 1, which
		/// SetColumns (ColumnCount=2) and the column-2 scan in show_sstCmpd depend on. gvCmpd is
		/// added first so its Fill dock takes the space left by the Left-docked list and the
		/// Top-docked label.
		/// </summary>
		void InitializeComponent() {
			components=new Container();
			DataGridViewCellStyle styleCmpdsHeader=new DataGridViewCellStyle();
			DataGridViewCellStyle styleCmpdHeader=new DataGridViewCellStyle();
			DataGridViewCellStyle styleChromRlt=new DataGridViewCellStyle();
			DataGridViewCellStyle styleCmpdRlt=new DataGridViewCellStyle();
			gvCmpds=new DataGridView();
			cmsCmpds=new ContextMenuStrip(components);
			miNew=new ToolStripMenuItem();
			miOpen=new ToolStripMenuItem();
			miSave=new ToolStripMenuItem();
			miSaveas=new ToolStripMenuItem();
			toolStripSeparator1=new ToolStripSeparator();
			miUpdateCmpds=new ToolStripMenuItem();
			gvCmpd=new DataGridView();
			cmsCmpd=new ContextMenuStrip(components);
			miColumnSet=new ToolStripMenuItem();
			miDefaultClms=new ToolStripMenuItem();
			toolStripSeparator2=new ToolStripSeparator();
			miClearParas=new ToolStripMenuItem();
			lbSST=new Label();
			clmChromRlt=new DataGridViewTextBoxColumn();
			clmFileName=new DataGridViewTextBoxColumn();
			clmCmpdRlt=new DataGridViewTextBoxColumn();
			clmCmpdName=new DataGridViewTextBoxColumn();
			((ISupportInitialize)gvCmpds).BeginInit();
			cmsCmpds.SuspendLayout();
			((ISupportInitialize)gvCmpd).BeginInit();
			cmsCmpd.SuspendLayout();
			SuspendLayout();

			gvCmpds.AllowUserToAddRows=false;
			gvCmpds.AllowUserToResizeColumns=false;
			gvCmpds.AllowUserToResizeRows=false;
			gvCmpds.BackgroundColor=Color.White;
			gvCmpds.BorderStyle=BorderStyle.None;
			styleCmpdsHeader.Alignment=DataGridViewContentAlignment.MiddleCenter;
			styleCmpdsHeader.BackColor=SystemColors.Control;
			styleCmpdsHeader.Font=new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			styleCmpdsHeader.ForeColor=SystemColors.WindowText;
			styleCmpdsHeader.SelectionBackColor=SystemColors.Highlight;
			styleCmpdsHeader.SelectionForeColor=SystemColors.HighlightText;
			styleCmpdsHeader.WrapMode=DataGridViewTriState.True;
			gvCmpds.ColumnHeadersDefaultCellStyle=styleCmpdsHeader;
			gvCmpds.ColumnHeadersHeight=26;
			gvCmpds.ColumnHeadersHeightSizeMode=DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			gvCmpds.Columns.AddRange(new DataGridViewColumn[] { clmCmpdRlt, clmCmpdName });
			gvCmpds.ContextMenuStrip=cmsCmpds;
			gvCmpds.Dock=DockStyle.Left;
			gvCmpds.Location=new Point(0, 20);
			gvCmpds.MultiSelect=false;
			gvCmpds.Name="gvCmpds";
			gvCmpds.ReadOnly=true;
			gvCmpds.RowHeadersWidth=40;
			gvCmpds.RowHeadersWidthSizeMode=DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			gvCmpds.RowTemplate.Height=23;
			gvCmpds.SelectionMode=DataGridViewSelectionMode.FullRowSelect;
			gvCmpds.Size=new Size(253, 343);
			gvCmpds.TabIndex=0;
			gvCmpds.SelectionChanged+=gvCmpds_SelectionChanged;

			cmsCmpds.Items.AddRange(new ToolStripItem[] { miNew, miOpen, miSave, miSaveas, toolStripSeparator1, miUpdateCmpds });
			cmsCmpds.Name="cmsCmpds";
			cmsCmpds.Size=new Size(161, 120);

			miNew.Name="miNew";
			miNew.Size=new Size(160, 22);
			miNew.Text="New";
			miNew.Click+=miCmpds_Click;

			miOpen.Name="miOpen";
			miOpen.Size=new Size(160, 22);
			miOpen.Text="Open";
			miOpen.Click+=miCmpds_Click;

			miSave.Name="miSave";
			miSave.Size=new Size(160, 22);
			miSave.Text="Save";
			miSave.Click+=miCmpds_Click;

			miSaveas.Name="miSaveas";
			miSaveas.Size=new Size(160, 22);
			miSaveas.Text="Saveas";
			miSaveas.Click+=miCmpds_Click;

			toolStripSeparator1.Name="toolStripSeparator1";
			toolStripSeparator1.Size=new Size(157, 6);

			miUpdateCmpds.Name="miUpdateCmpds";
			miUpdateCmpds.Size=new Size(160, 22);
			miUpdateCmpds.Text="UpdateCmpds";
			miUpdateCmpds.Click+=miCmpds_Click;

			gvCmpd.AllowUserToAddRows=false;
			gvCmpd.AllowUserToDeleteRows=false;
			gvCmpd.AllowUserToResizeRows=false;
			gvCmpd.BackgroundColor=Color.White;
			gvCmpd.BorderStyle=BorderStyle.None;
			styleCmpdHeader.Alignment=DataGridViewContentAlignment.MiddleCenter;
			styleCmpdHeader.BackColor=SystemColors.Control;
			styleCmpdHeader.Font=new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			styleCmpdHeader.ForeColor=SystemColors.WindowText;
			styleCmpdHeader.SelectionBackColor=SystemColors.Highlight;
			styleCmpdHeader.SelectionForeColor=SystemColors.HighlightText;
			styleCmpdHeader.WrapMode=DataGridViewTriState.True;
			gvCmpd.ColumnHeadersDefaultCellStyle=styleCmpdHeader;
			gvCmpd.ColumnHeadersHeightSizeMode=DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			gvCmpd.Columns.AddRange(new DataGridViewColumn[] { clmChromRlt, clmFileName });
			gvCmpd.ContextMenuStrip=cmsCmpd;
			gvCmpd.Dock=DockStyle.Fill;
			gvCmpd.Location=new Point(253, 20);
			gvCmpd.Name="gvCmpd";
			gvCmpd.RowHeadersWidth=40;
			gvCmpd.RowHeadersWidthSizeMode=DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			gvCmpd.RowTemplate.Height=23;
			gvCmpd.Size=new Size(306, 343);
			gvCmpd.TabIndex=0;
			gvCmpd.CellEndEdit+=gvCmpd_CellEndEdit;
			gvCmpd.CellPainting+=gvCmpd_CellPainting;

			cmsCmpd.Items.AddRange(new ToolStripItem[] { miColumnSet, miDefaultClms, toolStripSeparator2, miClearParas });
			cmsCmpd.Name="contextMenuStrip1";
			cmsCmpd.Size=new Size(146, 76);

			miColumnSet.Name="miColumnSet";
			miColumnSet.Size=new Size(145, 22);
			miColumnSet.Text="ColumnSet";
			miColumnSet.Click+=miCmpd_Click;

			miDefaultClms.Name="miDefaultClms";
			miDefaultClms.Size=new Size(145, 22);
			miDefaultClms.Text="DefaultClms";
			miDefaultClms.Click+=miCmpd_Click;

			toolStripSeparator2.Name="toolStripSeparator2";
			toolStripSeparator2.Size=new Size(142, 6);

			miClearParas.Name="miClearParas";
			miClearParas.Size=new Size(145, 22);
			miClearParas.Text="ClearParas";
			miClearParas.Click+=miCmpd_Click;

			lbSST.Dock=DockStyle.Top;
			lbSST.Location=new Point(0, 0);
			lbSST.Name="lbSST";
			lbSST.Size=new Size(559, 20);
			lbSST.TabIndex=2;
			lbSST.TextAlign=ContentAlignment.MiddleLeft;

			styleChromRlt.Alignment=DataGridViewContentAlignment.MiddleCenter;
			clmChromRlt.DefaultCellStyle=styleChromRlt;
			clmChromRlt.HeaderText="";
			clmChromRlt.Name="clmChromRlt";
			clmChromRlt.ReadOnly=true;
			clmChromRlt.Resizable=DataGridViewTriState.False;
			clmChromRlt.SortMode=DataGridViewColumnSortMode.NotSortable;
			clmChromRlt.Width=28;

			clmFileName.HeaderText="FileName";
			clmFileName.Name="clmFileName";
			clmFileName.ReadOnly=true;
			clmFileName.Resizable=DataGridViewTriState.False;
			clmFileName.SortMode=DataGridViewColumnSortMode.NotSortable;
			clmFileName.Width=160;

			styleCmpdRlt.Alignment=DataGridViewContentAlignment.MiddleCenter;
			clmCmpdRlt.DefaultCellStyle=styleCmpdRlt;
			clmCmpdRlt.HeaderText="";
			clmCmpdRlt.Name="clmCmpdRlt";
			clmCmpdRlt.ReadOnly=true;
			clmCmpdRlt.SortMode=DataGridViewColumnSortMode.NotSortable;
			clmCmpdRlt.Width=28;

			clmCmpdName.HeaderText="CmpdName";
			clmCmpdName.Name="clmCmpdName";
			clmCmpdName.ReadOnly=true;
			clmCmpdName.SortMode=DataGridViewColumnSortMode.NotSortable;
			clmCmpdName.Width=160;

			AutoScaleDimensions=new SizeF(7F, 14F);
			AutoScaleMode=AutoScaleMode.Font;
			Controls.Add(gvCmpd);
			Controls.Add(gvCmpds);
			Controls.Add(lbSST);
			Font=new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			Name="SstUC";
			Size=new Size(559, 363);
			((ISupportInitialize)gvCmpds).EndInit();
			cmsCmpds.ResumeLayout(false);
			((ISupportInitialize)gvCmpd).EndInit();
			cmsCmpd.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
