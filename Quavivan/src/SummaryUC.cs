/*
 * Shows a summary grid with one row per data file, then three rows for average, standard deviation
 * and relative standard deviation. The first ComCIsCount columns are fixed per-file fields.
 * ShowSummary collects the distinct named peaks of all files and sorts them by retention time, and
 * SetColumns appends one column per compound and visible result item, storing both keys in the
 * column name joined by '\0'. The context menu edits the column lists, restores defaults or swaps
 * the key order, then raises OnClmsChanged; CellPainting splits the same names to draw a merged
 * band over adjacent columns that share the first key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Common.Data;
using U2000.data;
using Common.MethodUC;
using U2000.analysis;
using System.Drawing;

namespace Quavivan {
  public partial class SummaryUC : UserControl {
    /// <summary>
    /// Raised at the end of cms_Click for every menu item, but not when a column dialog is
    /// cancelled.
    /// </summary>
    public event MyHandler OnClmsChanged;
    public void SetCurComCIs(List<gvColumnItem> cis) {
      Gbl.gvApplyCI(this.gv, cis);
      }
    /// <summary>
    /// Keeps only the first ComCIsCount items of the grid's current column list, dropping those of
    /// the appended result columns; e.g. 5 fixed plus 6 result items gives RemoveRange(5, 6),
    /// leaving 5.
    /// </summary>
    public List<gvColumnItem> CurComCIs {
      get {
        List<gvColumnItem> cis= Gbl.gvRetCurrentCI(this.gv);
        cis.RemoveRange(this.ComCIsCount, cis.Count - this.ComCIsCount);
        return cis;
        }
      }
    /// <summary>
    /// 0 means compound groups with result items under them, 1 means the reverse; the getter reads
    /// only miCmpdResult.
    /// </summary>
    public int ViewStyle {
      get {
        return miCmpdResult.Checked?0:1;
        }
      set {
        miCmpdResult.Checked = value == 0;
        miResultCmpd.Checked = value == 1;
        }
      }
    /// <summary>
    /// Result column items shared with the column dialog and SetColumns; ShowSummary fills it with
    /// clones of DefaultRltCIs when it is empty.
    /// </summary>
    public List<gvColumnItem> CurRltCIs=new List<gvColumnItem>();
    /// <summary>
    /// Number of fixed columns taken from the list Gbl.InitGv leaves in gv.Tag; dynamic columns
    /// always start at this index.
    /// </summary>
    readonly int ComCIsCount;
    public List<gvColumnItem> DefaultRltCIs;
    /// <summary>
    /// Grid passed to the result column dialog and to each item's LinkColumn.
    /// </summary>
    public DataGridView LinkCombView;
    public SummaryUC() {
      InitializeComponent();
      Gbl.InitGv(this.gv);
      // Must run after Gbl.InitGv, since gv.Tag is read as the fixed column list here and later by
      // the default-columns menu item.
      ComCIsCount = (this.gv.Tag as List<gvColumnItem>).Count;
      this.clmFileName.HeaderText = Txts.OffMain.FileName;
      this.clmRptTitle.HeaderText = Txts.ReportEdit.RptTitle;
      // The unit goes on a second header line; the noise and drift units are replaced in
      // ShowSummary by the files' detector unit.
      this.clmInjVolumn.HeaderText = Txts.OffMain.InjVol + "\n[uL]";
      this.clmNoise.HeaderText = Txts.ItgResult.Noise + "\n[mV]";
      this.clmDrift.HeaderText = Txts.ItgResult.Drift + "\n[mV/hr]";
      this.miComClmSet.Text = Txts.OffMain.ComClmSet;
      this.miRltClmSet.Text = Txts.OffMain.RltClmSet;
      this.miDefaultClms.Text = Txts.Common.DefaultClms;
      this.miCmpdResult.Text = Txts.OffMain.Cmpd_Result;
      this.miResultCmpd.Text = Txts.OffMain.Result_Cmpd;
      }
    GvColumnsFm dlgColumns;
    /// <summary>
    /// One handler for all menu items, picked by sender. The grid's result columns are not rebuilt
    /// here; they change only on the next ShowSummary call.
    /// </summary>
    private void cms_Click(object sender, EventArgs e) {
      if (sender == this.miComClmSet) {
        if (this.dlgColumns == null) this.dlgColumns = new GvColumnsFm();
        List<gvColumnItem> cis = this.CurComCIs;
        if (this.dlgColumns.ShowDialog(cis, new DataGridView[] {this.gv}) != DialogResult.OK) return;
        Gbl.gvApplyCI(this.gv, cis);
        }
      if (sender == this.miRltClmSet) {
        if (this.dlgColumns == null) this.dlgColumns = new GvColumnsFm();
        // The dialog edits CurRltCIs in place, so its changes take effect without copying back.
        if (this.dlgColumns.ShowDialog(this.CurRltCIs, new DataGridView[] {this.LinkCombView}) != DialogResult.OK) return;
        }
      if (sender == this.miDefaultClms) {
        this.SetCurComCIs(gv.Tag as List<gvColumnItem>);
        this.CurRltCIs.Clear();
        // Clones are added so later edits to CurRltCIs leave DefaultRltCIs unchanged.
        for (int i = 0; i < this.DefaultRltCIs.Count; i++) this.CurRltCIs.Add(this.DefaultRltCIs[i].Clone());
        }
      if (sender == this.miCmpdResult) {
        this.miCmpdResult.Checked = true;
        this.miResultCmpd.Checked = false;
        }
      if (sender == this.miResultCmpd) {
        this.miCmpdResult.Checked = false;
        this.miResultCmpd.Checked = true;
        }
      if (OnClmsChanged != null) OnClmsChanged();
      }
    /// <summary>
    /// Snapshot of the menu's key order taken by the last ShowSummary, used to split column names
    /// consistently.
    /// </summary>
    public bool CmpdRlt { get; private set; } = false;
    /// <summary>
    /// Builds columns and rows from u20s; cur only supplies custom calculation headers through
    /// AmtCusHeader.
    /// </summary>
    public void ShowSummary(U20[] u20s, U20 cur) {
      List<CmpdName> cmpds = new List<CmpdName>();
      for (int k = 0; k < u20s.Length; k++) {
        U20 u20 = u20s[k];
        // A compound is kept once, with the retention time of its first occurrence; unnamed peaks
        // are skipped.
        for (int i = 0; i < u20.RltPeaks.Count; i++) {
          using (U2000.analysis.peak pk = u20.RltPeaks[i] as U2000.analysis.peak) {
            if (!string.IsNullOrEmpty(pk.name)) {
              bool bExists = false;
              for (int j = 0; j < cmpds.Count; j++) {
                if (cmpds[j].name == pk.name) {
                  bExists = true;
                  break;
                  }
                }
              if (!bExists) cmpds.Add(new CmpdName(pk.name, pk.pkRT_sec));
              }
            }

          }
        }
      // Orders compounds by ascending retention time via CmpdName.CompareTo, which fixes the
      // column order.
      cmpds.Sort();
      if (CurRltCIs.Count == 0) {
        for (int i = 0; i < this.DefaultRltCIs.Count; i++) this.CurRltCIs.Add(this.DefaultRltCIs[i].Clone());
        }
      this.CmpdRlt = this.miCmpdResult.Checked;
      this.SetColumns(this.CmpdRlt, cmpds, this.CurRltCIs, u20s, cur);
      string unit = null;
      string unitAmt = null;
      string unitDrift = null;
      for (int k = 0; k < u20s.Length; k++) {
        U20 u20 = u20s[k];
        // The first non-empty unit is kept; any later unit differing ignoring case turns it into
        // "?". With no files unit stays null and the headers get no unit line.
        if (string.IsNullOrEmpty(unit)) unit = u20.detector_unit; else if (u20.detector_unit.ToLower() != unit.ToLower()) { unit = "?"; break; }
        }
      if (unit != null) unitAmt = "\n[" + unit + "]";
      this.clmNoise.HeaderText = Txts.ItgResult.Noise + unitAmt;
      if (unit != null) unitDrift = "\n[" + unit + "/hr]";
      this.clmDrift.HeaderText = Txts.ItgResult.Drift + unitDrift;
      // Three extra rows follow the data rows for average, SD and RSD.
      this.gv.RowCount = u20s.Length+3;
      Gbl.gvSetRowNos(this.gv);
      for (int i = 0; i < u20s.Length; i++) {//数据行
        U20 u20 = u20s[i];
        DataGridViewCellCollection cells = this.gv.Rows[i].Cells;
        DataGridViewCell cell = cells[this.clmFileName.Name];
        cell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        cell.Value = u20.PrefixName + u20.name;
        cell = cells[this.clmRptTitle.Name];
        cell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        cell.Value = u20.experiment_title;
        cells[this.clmInjVolumn.Name].Value = u20.sample_injection_volume;
        cells[this.clmNoise.Name].Value = u20.Noise;
        cells[this.clmDrift.Name].Value = u20.Drift;
        for (int j = this.ComCIsCount; j < this.gv.ColumnCount; j++) {
          DataGridViewColumn clm = this.gv.Columns[j];
          string clmName = clm.Name;
          // The name holds two keys joined by '\0'; which part is the compound depends on the
          // order chosen in SetColumns. If the file lacks the compound the cell stays empty.
          string[] ss = clmName.Split('\0');
          string cmpdName = this.CmpdRlt ? ss[0] : ss[1];
          string clmCmpd = this.CmpdRlt ? ss[1] : ss[0];
          peak pk = u20.RetPeak(cmpdName);
          if (pk == null) continue;
          cells[clmName].Value = ItgResultUC.pk_result(pk, false, clmCmpd, clm.HeaderText);
          }
        }
      // The statistic rows are cleared first because rows can carry values from an earlier call.
      for (int j = 0; j < 3; j++) {
        DataGridViewRow row = this.gv.Rows[u20s.Length+j];
        row.HeaderCell.Value = "";
        for (int k = 0; k < row.Cells.Count; k++) row.Cells[k].Value = null;
        }
      //求平均值
      string clmCmn = this.clmFileName.Name;
      // The row labels go into the file name column, or into the report title column when the file
      // name is hidden.
      if (!this.clmFileName.Visible) clmCmn = this.clmRptTitle.Name;
      DataGridViewCellCollection cellsAvg = this.gv.Rows[u20s.Length].Cells;
      cellsAvg[clmCmn].Value = Txts.OffMain.Average;
      cellsAvg[clmCmn].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
      DataGridViewCellCollection cellsSD = this.gv.Rows[u20s.Length+1].Cells;
      cellsSD[clmCmn].Value = Txts.OffMain.SD;
      cellsSD[clmCmn].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
      DataGridViewCellCollection cellsRSD = this.gv.Rows[u20s.Length+2].Cells;
      cellsRSD[clmCmn].Value = Txts.OffMain.RSD;
      cellsRSD[clmCmn].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
      for (int j = 0; j < this.gv.ColumnCount; j++) {
        float value = 0;
        int count = 0;
        for (int i = 0; i < u20s.Length; i++) {
          object obj = this.gv.Rows[i].Cells[j].Value;
          // Only float cells that are not NaN count, so text results and empty cells are ignored.
          if (obj is float && !float.IsNaN((float)obj)) {
            value += (float)obj;
            count++;
            }
          }
        // At least two values are needed because the sample SD divides by count - 1.
        if (count < 2) continue;
        float average = value / count;
        if (float.IsNaN(average)) continue;
        cellsAvg[j].Value = average;
        //求样本差
        value = 0;
        // RowCount - 3 equals u20s.Length, so only data rows are read. Example: values 2 and 4
        // give average 3, squared deviations 1 + 1 = 2, SD sqrt(2 / 1) ≈ 1.414 and RSD ≈ 47.14%.
        for (int i = 0; i < this.gv.RowCount - 3; i++) {
          object obj = this.gv.Rows[i].Cells[j].Value;
          if (obj is float && !float.IsNaN((float)obj)) {
            float x = (float)obj - average;
            value += x * x;
            }
          }
        float sd = (float)Math.Sqrt(value / (count - 1));
        if (float.IsNaN(sd)) continue;
        cellsSD[j].Value = sd;
        // RSD is skipped when the average is zero to avoid dividing by it.
        if (average != 0) cellsRSD[j].Value = 100 * sd / average;
        }
      }
    /// <summary>
    /// Drops all dynamic columns by truncating to the fixed columns, then adds one column per
    /// compound and visible item, named compound\0item when cmpd_result is true and item\0compound
    /// otherwise.
    /// </summary>
    void SetColumns(bool cmpd_result,List<CmpdName> cns, List<gvColumnItem> cis, U20[] u20s, U20 cur) {
      this.gv.ColumnCount = this.ComCIsCount;
      if (cmpd_result) {
        for (int i = 0; i < cns.Count; i++) {
          for (int j = 0; j < cis.Count; j++) {
            gvColumnItem ci = cis[j];
            if (!ci.visible) continue;
            // Linked before the header and the cell style are read from the item.
            ci.LinkColumn(this.LinkCombView);
            string clmHeader=AmtCusHeader(ci,u20s,cur);
            int k = this.gv.Columns.Add(cns[i].name + "\0" + ci.clm_name, clmHeader);
            DataGridViewColumn column = this.gv.Columns[k];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Width = System.Convert.ToInt32(ci.width);
            column.DefaultCellStyle.ApplyStyle(ci.clm.DefaultCellStyle);
            column.DefaultCellStyle.Format = ci.format;
            }
          }
        // combH is the height of the merged top band: 55 × 0.35 rounds to 19 here, and 55 × 0.62
        // to 34 in the other order.
        this.combH = System.Convert.ToInt32(this.gv.ColumnHeadersHeight * 0.35f);
        }
      else {
        for (int i = 0; i < cis.Count; i++) {
          for (int j = 0; j < cns.Count; j++) {
            gvColumnItem ci = cis[i];
            if (!ci.visible) continue;
            ci.LinkColumn(this.LinkCombView);
            string clmHeader=AmtCusHeader(ci,u20s,cur);
            int k = this.gv.Columns.Add(ci.clm_name + "\0" + cns[j].name, clmHeader);
            DataGridViewColumn column = this.gv.Columns[k];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Width = System.Convert.ToInt32(ci.width);
            column.DefaultCellStyle.ApplyStyle(ci.clm.DefaultCellStyle);
            column.DefaultCellStyle.Format = ci.format;
            }
          }
        this.combH = System.Convert.ToInt32(this.gv.ColumnHeadersHeight * 0.62f);
        }
      }
    /// <summary>
    /// Amount columns get a unit from the files' AmountUnit, compared case-sensitively, with "?" on
    /// a mismatch and "-" when none is set.
    /// </summary>
    public static string AmtCusHeader(gvColumnItem ci, U20[] u20s, U20 cur) {
      if (ci.clm_name == "clmAmount") {
        string unit = "";
        for (int i = 0; i < u20s.Length; i++) {
          U20 u20 = u20s[i];
          if (string.IsNullOrEmpty(unit)) unit = u20.AmountUnit; else if (unit != u20.AmountUnit) { unit = "?"; break; }
          }
        if (string.IsNullOrEmpty(unit)) unit = "-";
        return Txts.ItgResult.Amount + "\n[" + unit + "]";
        }
      else if (ci.clm_name.StartsWith("clmCustom") && cur != null) {
        List<CusCalcu> cusCalcus = cur.method.Calculate.D.CusCalcus;
        // Only the last character is used as a one-based index, e.g. "clmCustom3" reads
        // CusCalcus[2]; without cur the item's own header is used.
        string str = ci.clm_name.Substring(ci.clm_name.Length - 1);
        return cusCalcus[int.Parse(str) - 1].header;
        }
      else return ci.clm.HeaderText;
      }

    /// <summary>
    /// Each header draws its band text centered over the whole run of columns, so any width change
    /// requires repainting every dynamic header.
    /// </summary>
    private void gv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
      for (int i = this.ComCIsCount; i < this.gv.ColumnCount; i++) this.gv.InvalidateCell(this.gv.Columns[i].HeaderCell);
      }
    StringFormat sfComb;
    int combH = 0;
    private void gv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
      if (this.sfComb == null) {
        this.sfComb = new StringFormat();
        this.sfComb.Alignment = this.sfComb.LineAlignment = StringAlignment.Center;
        }
      int idx = e.ColumnIndex;
      // Only header cells (row -1) of dynamic columns are custom painted; all other cells use
      // default painting.
      if (0 <= idx && e.RowIndex == -1 && this.gv.Columns[idx].Name.Contains("\0")) {
        Graphics g = e.Graphics;
        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
        e.PaintBackground(e.ClipBounds, false);
        //format cell with combine header
        string[] cn = this.gv.Columns[idx].Name.Split('\0');
        string combHeader = cn[0];
        int x0 = e.CellBounds.Left;
        while (--idx >= 0 && this.gv.Columns[idx].Name.Contains("\0") && this.gv.Columns[idx].Name.Split('\0')[0] == combHeader) x0 -= this.gv.Columns[idx].Width;
        int x1 = e.CellBounds.Right;
        idx = e.ColumnIndex;
        while (++idx < this.gv.ColumnCount && this.gv.Columns[idx].Name.Contains("\0") && this.gv.Columns[idx].Name.Split('\0')[0] == combHeader) x1 += this.gv.Columns[idx].Width;
        Rectangle rect = e.CellBounds;
        rect.X = x0;
        rect.Width = x1 - x0;
        rect.Height = this.combH;
        g.DrawLine(Pens.Gray, rect.Left, rect.Top, rect.Left, e.CellBounds.Bottom);
        string str = this.miCmpdResult.Checked ? combHeader : (string)e.Value;
        rect.Y += 1;
        g.DrawString(str, this.Font, Brushes.Black, rect, this.sfComb);
        rect = e.CellBounds;
        // The lower half starts at absolute Y combH + 1, which relies on the header row starting
        // at the grid's top edge.
        rect.Y = this.combH + 1;
        rect.Height -= this.combH;
        g.DrawLine(Pens.Gray, rect.Left, rect.Top, rect.Right, rect.Top);
        str = this.miCmpdResult.Checked ? (string)e.Value : cn[1];
        g.DrawString(str, this.Font, Brushes.Black, rect, this.sfComb);
        e.Handled = true;
        }
      }
    }

  /// <summary>
  /// Distinct compound with the retention time used to sort columns; CompareTo orders by retainT
  /// ascending.
  /// </summary>
  class CmpdName : IComparable {
    public string name = null;
    public float retainT = 0;
    public CmpdName(string name, float retainT) {
      this.name = name;
      this.retainT = retainT;
      }
    public int CompareTo(object obj) {
      CmpdName pk = obj as CmpdName;
      return this.retainT.CompareTo(pk.retainT);
      }
    }
  }
