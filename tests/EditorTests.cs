using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.ICtrls;
using Common.MethodUC;
using U2000.analysis;
using U2000.calibrate;
using Xunit;

/// <summary>The method editors of Common.MethodUC and the result values they and the programs' result views show.</summary>
public class EditorTests
{
    static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
    static string Choice(string list, int index) { return list.Split(',')[index]; }

    /// <summary>
    /// The cycle every editor shares: it shows the part, Adopt follows the edits, OnCanWrite's no
    /// puts the part back into the panel, text in a number field is refused, and an allowed Adopt
    /// writes the panel into the part and raises OnAdopt.
    /// </summary>
    [Fact]
    public void Editor_ShowsTheParts_RefusesAndAdopts()
    {
        CalculatePart p = new CalculatePart();
        CalculateUC uc = new CalculateUC();
        bool canWrite = false;
        int adopted = 0;
        uc.OnCanWrite += ps => new object[] { canWrite };
        uc.OnAdopt += ps => { adopted++; return null; };
        uc.ShowPart(p);
        DataGridViewCell width0 = Get<DataGridView>(uc, "gvCalcu").Rows[1].Cells[1];
        Assert.Equal(15f, width0.Value);
        uc.RefreshAdopt();
        Assert.False(uc.btnAdopt.Enabled);

        width0.Value = "20";
        uc.RefreshAdopt();
        Assert.True(uc.btnAdopt.Enabled);
        uc.btnAdopt.PerformClick();
        Assert.Equal(15f, p.D.Width0);
        Assert.Equal(15f, width0.Value);
        Assert.False(uc.btnAdopt.Enabled);

        canWrite = true;
        width0.Value = "2O";
        uc.RefreshAdopt();
        uc.btnAdopt.PerformClick();
        Assert.Equal(15f, p.D.Width0);
        Assert.NotEqual("", width0.ErrorText);
        Assert.Equal(0, adopted);

        width0.Value = "20";
        uc.btnAdopt.PerformClick();
        Assert.Equal(20f, p.D.Width0);
        Assert.True(p.AdoptChanged);
        Assert.Equal(1, adopted);
        Assert.False(uc.btnAdopt.Enabled);
    }

    /// <summary>Drop-down items stand for the enums in order; the custom calculations and the names a formula may use.</summary>
    [Fact]
    public void Calculate_ChoicesCustomCalculationsAndNames()
    {
        CalculatePart p = new CalculatePart();
        p.CurNames.Add("苯");
        CalculateUC uc = new CalculateUC();
        uc.ShowPart(p);
        DataGridView gv = Get<DataGridView>(uc, "gvCalcu"), custom = Get<DataGridView>(uc, "gvCustom");
        Assert.Equal(Choice(Txts.Editors.ResultStyles, 0), gv.Rows[13].Cells[1].Value);
        gv.Rows[13].Cells[1].Value = Choice(Txts.Editors.ResultStyles, 2);
        gv.Rows[5].Cells[1].Value = Choice(Txts.Editors.RespStyles, 1);
        gv.Rows[7].Cells[1].Value = true;
        custom.Rows[0].Cells[0].Value = "比值";
        custom.Rows[0].Cells[1].Value = "Ara/苯.Ara";
        Assert.Equal("苯", Get<ListBox>(uc, "lbNames").Items.Cast<object>().Last());
        uc.RefreshAdopt();
        uc.btnAdopt.PerformClick();
        Assert.Equal(ResultStyle.OnlyTargeted, p.D.ResultStyle);
        Assert.Equal(RespStyle.Height, p.D.UncalStyle);
        Assert.True(p.D.UseAmtScale);
        Assert.Equal("比值", p.D.CusCalcus[0].header);
        Assert.Equal("Ara/苯.Ara", p.D.CusCalcus[0].formula);
    }

    /// <summary>
    /// The integration page: global values, time programme and manual commands go into the
    /// Integral, the result columns into the method; the headers a chromatogram gives the
    /// columns are not an edit.
    /// </summary>
    [Fact]
    public void ItgResult_SettingsAndResultColumns()
    {
        ItgResultUC uc = new ItgResultUC();
        ItgResultPart p = new ItgResultPart();
        p.D.ProgParas.Add(new ProgPara { TimeA = 1, TimeB = 2, Lock = true });
        p.D.ManuCommands.Add(new ManuCommand { style = ManualStyle.Split, TimeA = 3, TimeB = 3 });
        p.Result.AddRange(uc.DftResultCIs.Select(ci => ci.Clone()));
        uc.ShowPart(p);
        Assert.Equal(1f, uc.gvItgTimeProg.Rows[0].Cells["clmTimeA"].Value);
        Assert.Equal(true, uc.gvItgTimeProg.Rows[0].Cells["clmLock"].Value);
        Assert.Equal(Choice(Txts.Editors.ManualStyles, 2), uc.gvItgManual.Rows[0].Cells["clmStyle"].Value);
        uc.gvResult.Columns["clmAmount"].HeaderText = "含量\n[ng]";
        uc.RefreshAdopt();
        Assert.False(uc.btnAdopt.Enabled);

        uc.gvItgGlobal.Rows[2].Cells[1].Value = "50";
        uc.gvItgManual.Rows[0].Cells["clmStyle"].Value = Choice(Txts.Editors.ManualStyles, 3);
        uc.gvResult.Columns["clmArea"].Visible = false;
        uc.RefreshAdopt();
        Assert.True(uc.btnAdopt.Enabled);
        uc.btnAdopt.PerformClick();
        Assert.Equal(50f, p.D.MinArea);
        Assert.Equal(ManualStyle.Delete, p.D.ManuCommands[0].style);
        Assert.True(p.D.ProgParas[0].Lock);
        Assert.False(p.Result.Find(ci => ci.clm_name == "clmArea").visible);
        Assert.Equal(uc.DftResultCIs.Find(ci => ci.clm_name == "clmAmount").header, p.Result.Find(ci => ci.clm_name == "clmAmount").header);
    }

    /// <summary>
    /// Compounds and their levels: typed responses become hand-entered injections, the curve is
    /// fitted on Adopt, the internal standard is found by name, and the adopted table shows again
    /// as it was adopted.
    /// </summary>
    [Fact]
    public void Compounds_LevelsCurveAndInternalStandard()
    {
        CompoundsPart p = new CompoundsPart();
        CompoundsUC uc = new CompoundsUC();
        uc.ShowPart(p);
        string linear = Choice(Txts.Editors.CurveFits, 0);
        uc.gvCmpds.Rows.Add("A", "2", "0.1", "IS", "0", linear, false, "", null);
        uc.gvCmpds.Rows.Add("IS", "3", "0.1", "IS", "5", linear, false, "", null);
        uc.gvCmpds.CurrentCell = uc.gvCmpds.Rows[0].Cells[0];
        uc.gvCalibLevels.Rows.Add("1", true, "ng", "100", "10", null, null, null);
        uc.gvCalibLevels.Rows.Add("2", true, "ng", "200", "20", null, null, null);
        uc.RefreshAdopt();
        uc.btnAdopt.PerformClick();

        Compound a = p.D.List[0];
        Assert.Equal(2f, a.PeakRT);
        Assert.Same(p.D.List[1], a.istd);
        Assert.Null(p.D.List[1].istd);
        Assert.Equal(new[] { 100f, 200f }, a.levels.Select(l => l.dots.Single().area));
        Assert.True(a.func.ok);
        Assert.Equal(1.5f, a.func.Calcu_amountF(150)[0], 3);

        uc.gvCmpds.CurrentCell = uc.gvCmpds.Rows[0].Cells[0];
        Assert.Equal(200f, uc.gvCalibLevels.Rows[1].Cells["clmArea"].Value);
        Assert.Equal(2f, (float)uc.gvCalibLevels.Rows[1].Cells["clmCalcuV"].Value, 3);
        uc.RefreshAdopt();
        Assert.False(uc.btnAdopt.Enabled);
    }

    /// <summary>The chromatogram colour and the report's page and audit choice.</summary>
    [Fact]
    public void GraphOptAndReportEdit_WriteTheirControls()
    {
        GraphOpt go = new GraphOpt();
        Color second = go.Colors[1];
        Common.MethodUC.GraphOptUC gu = new Common.MethodUC.GraphOptUC();
        gu.ShowPart(go);
        Get<Panel>(gu, "pnlForeColor").BackColor = Color.Orange;
        gu.RefreshAdopt();
        gu.btnAdopt.PerformClick();
        Assert.Equal(Color.Orange.ToArgb(), go.Colors[0].ToArgb());
        Assert.Equal(second, go.Colors[1]);

        ReportEdit re = new ReportEdit();
        ReportEditUC ru = new ReportEditUC();
        ru.ShowPart(re);
        ru.cbAudit.Checked = true;
        ru.RefreshAdopt();
        Assert.True(ru.btnAdopt.Enabled);
        ru.btnAdopt.PerformClick();
        Assert.True(re.Audit);
    }

    /// <summary>A plug-in's panel on its own tab, with the image of its kind; showing the part shows each control's method.</summary>
    [Fact]
    public void InsConfig_HostsThePluginPanels()
    {
        string dll = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(EditorTests).Assembly.CodeBase).LocalPath), "..", "..", "bin", "Config", "Solvaro.DLL"));
        Gbl.LoadCtrlGroups(dll);
        InsConfigUC uc = new InsConfigUC();
        InsConfigPart p = new InsConfigPart();
        foreach (ICtrl c in Gbl.ComProtocols.Last(cp => cp.file == "Solvaro.DLL").iComProtocol.OnCtrls)
        {
            if (c.Method != null) c.Method.New();
            p.ctrls.Add(new Ctrl(c));
            TabPage page = new TabPage(c.Name);
            page.Controls.Add(c.Display);
            uc.InitImageList();
            page.ImageIndex = c is ISampler ? uc.idxSampler : c is IChannel ? uc.idxDetector : uc.idxManage;
            uc.tcInsConfig.TabPages.Add(page);
        }
        Assert.Equal(6, uc.tcInsConfig.ImageList.Images.Count);
        ICtrl sampler = p.ctrls.Select(c => c.iCtrl).OfType<ISampler>().First();
        TextBox volume = (TextBox)sampler.Display.Controls.Find("tbVolumn", true)[0];
        volume.Text = "99";
        uc.ShowPart(p);
        Assert.Equal("10", volume.Text);
        Assert.Same(sampler.Display, uc.tcInsConfig.TabPages.Cast<TabPage>().First(tp => tp.ImageIndex == uc.idxSampler).Controls[0]);
        uc.RefreshAdopt();
        Assert.False(uc.btnAdopt.Enabled);
    }

    /// <summary>
    /// Each result column's value for the peaks of a processed chromatogram and for a group;
    /// combined takes the shares over all runs, a custom column its calculation's value.
    /// </summary>
    [Fact]
    public void Results_GiveEachColumnsValue()
    {
        U20 u = new U20();
        for (int i = 0; i < 12000; i++)
        {
            double t = i / 1200.0;
            u.ordinate_values.Add((float)(1 + 10 * Math.Exp(-Math.Pow((t - 2) * 20, 2) / 2) + 30 * Math.Exp(-Math.Pow((t - 5) * 15, 2) / 2)));
        }
        u.method.Calculate.D.CusCalcus[0].header = "双面积";
        u.method.Calculate.D.CusCalcus[0].formula = "Ara*2";
        u.method.ItgResult.D.ManuCommands.Add(new ManuCommand { style = ManualStyle.Delete, TimeA = 1.5f, TimeB = 2.5f });
        u.Analysis(true, true);
        u.Manual_Execute();
        u.PrepareRltPeaks();
        u.Calculate();
        u.Make(true);
        Assert.Equal(2, u.RltPeaks.Count);
        peak pk = u.RltPeaks[1];
        pk.name = "苯";
        pk.cAreaPer = 12.5f;
        Assert.Equal("苯", ItgResultUC.pk_result(pk, false, "clmCmpdName", null));
        Assert.Equal("BB", ItgResultUC.pk_result(pk, false, "clmPeakStyle", null));
        Assert.Equal(5f, (float)ItgResultUC.pk_result(pk, false, "clmRetainTime", null), 2);
        Assert.Equal(pk.area, ItgResultUC.pk_result(pk, false, "clmArea", null));
        Assert.Equal(pk.areaPer, ItgResultUC.pk_result(pk, false, "clmAreaPer", null));
        Assert.Equal(12.5f, ItgResultUC.pk_result(pk, true, "clmAreaPer", null));
        Assert.Equal(pk.HalfW, ItgResultUC.pk_result(pk, false, "clmHalfW", null));
        Assert.Equal(pk.Resolution, ItgResultUC.pk_result(pk, false, "clmResolution", null));
        Assert.Equal(pk.area * 2, (float)ItgResultUC.pk_result(pk, false, "clmCustom1", "双面积"), 0);
        Assert.Null(ItgResultUC.pk_result(pk, false, "clmNoSuch", null));

        // The result page: a row a peak, custom headers of the method, what each manual command did.
        ItgResultUC uc = new ItgResultUC();
        uc.ShowPart(u.method.ItgResult);
        uc.ShowResult(u);
        Assert.Equal(2, uc.gvResult.RowCount);
        Assert.Equal(pk.area, uc.gvResult.Rows[1].Cells["clmArea"].Value);
        Assert.Equal("双面积", uc.gvResult.Columns["clmCustom1"].HeaderText);
        Assert.Equal(U2000.txts.U2000.NoLock, uc.gvItgManual.Rows[0].Cells["clmResult"].Value);

        Group g = new Group { name = "G" };
        g.peaks.Add(u.RltPeaks[0]);
        peak[] all = u.RltPeaks.ToArray();
        Assert.Equal("{G}", ItgResultUC.gp_result(g, false, "clmCmpdName", all));
        Assert.Equal(Math.Abs(u.RltPeaks[0].area), ItgResultUC.gp_result(g, false, "clmArea", all));
        Assert.Equal(u.RltPeaks[0].areaPer, (float)ItgResultUC.gp_result(g, false, "clmAreaPer", all), 3);
        Assert.Null(ItgResultUC.gp_result(g, false, "clmRetainTime", all));
    }
}
