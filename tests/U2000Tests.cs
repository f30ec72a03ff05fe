/*
 * Tests the chromatogram library: calibration fits and the amounts they return, internal-standard
 * scaling, peak identification by retention-time window, formula and percentage columns, and
 * saving and loading compound lists, calculation settings, data files and text exports. Calibrated
 * is the common starting point: it builds a compound from levels, runs Init, Fill_FuncPts and
 * FinalProc in that order, then adds it to the list. Storage tests write through a MemoryStream or
 * a temporary file, read back, and compare with Identical or field by field.
 */
using System;
using System.IO;
using U2000;
using U2000.analysis;
using U2000.calibrate;
using U2000.data;
using Xunit;

public class U2000Tests
{
    /// <summary>
    /// Builds one level per amount, each with a single record of the given area. The response style
    /// follows the amount style: Area for Origin, LgArea otherwise. A failed Fill_FuncPts stops the
    /// test before FinalProc runs.
    /// </summary>
    static Compound Calibrated(CompoundList list, float[] amounts, float[] areas, CurveFit fit, bool original, AmtStyle amtStyle = AmtStyle.Origin)
    {
        Compound c = new Compound(list);
        for (int i = 0; i < amounts.Length; i++)
        {
            Level level = new Level { amount = amounts[i] };
            level.AddRec("s" + i, "mg", areas[i], areas[i] / 10);
            c.levels.Add(level);
        }
        c.func.curveFit = fit;
        c.func.original = original;
        c.Init(amtStyle == AmtStyle.Origin ? RespStyle.Area : RespStyle.LgArea, amtStyle);
        Assert.True(c.Fill_FuncPts());
        c.FinalProc();
        list.List.Add(c);
        return c;
    }

    [Fact]
    public void TokenStandInKeepsTheGatesShut()
    {
        Assert.False(gbl.HasDog);
        Assert.False(gbl.General);
        Assert.False(gbl.ETWriteFreq60(1200));
    }

    [Fact]
    public void LinearCalibrationGivesAmountsAndStatistics()
    {
        ChromatogramData d = new ChromatogramData();
        // The least-squares line through these points has a slope of about 9.97 and an intercept
        // of about 5.16, giving a correlation of 0.9999.
        Compound c = Calibrated(d.cmpds, new float[] { 1, 2, 4, 8 }, new float[] { 15.5f, 24.5f, 45.3f, 84.9f }, CurveFit.Linear, false);
        Assert.Equal(0.9999012, c.func.corrFactor, 6);
        Assert.Equal(0.3757890, c.func.residuum, 6);
        peak pk = d.analyse.NewPeak(true);
        pk.cmpd = c;
        pk.area = 60;
        // Area 60 gives (60 − 5.16) / 9.97 ≈ 5.50.
        pk.CalcuAmount(RespStyle.Area, AmtStyle.Origin);
        Assert.Equal(5.500174f, pk.amount, 4);
    }

    [Fact]
    public void QuadraticThroughOriginAnswersOnItsRisingBranch()
    {
        // The areas follow 2x + 0.5x² exactly: x = 3 gives 6 + 4.5 = 10.5.
        Compound c = Calibrated(new CompoundList(), new float[] { 1, 2, 3, 4 }, new float[] { 2.5f, 6, 10.5f, 16 }, CurveFit.Quadratic, true);
        Assert.Equal(0, c.func.factors[0]);
        Assert.Equal(2, c.func.factors[1], 9);
        Assert.Equal(0.5, c.func.factors[2], 9);
        // 0.5x² + 2x = 10.5 has roots 3 and −7; only 3, on the rising branch, is returned.
        Assert.Equal(3f, Assert.Single(c.func.Calcu_amountF(10.5f)), 4);
        Assert.Equal(1.0, c.func.corrFactor, 9);
    }

    [Fact]
    public void LogCalibrationBackCalculatesLevelsInAmountUnits()
    {
        // With LgOrigin and LgArea, level 1 (amount 10) back-calculates to 10.656, which departs
        // from 10 by 6.56 percent.
        Compound c = Calibrated(new CompoundList(), new float[] { 1, 10, 100 }, new float[] { 2, 22, 200 }, CurveFit.Linear, false, AmtStyle.LgOrigin);
        Assert.Equal(10.656022f, c.levels[1].CalcuV, 3);
        Assert.Equal(6.560224f, c.levels[1].Depart, 2);
    }

    [Fact]
    public void InternalStandardUnderLogAmountsScalesByTheStandardsAmount()
    {
        ChromatogramData d = new ChromatogramData();
        d.cmpds.AmtStyle = AmtStyle.LgOrigin;
        // Area is exactly twice the amount, so area 60 on its own corresponds to 30.
        Compound c = Calibrated(d.cmpds, new float[] { 1, 10, 100 }, new float[] { 2, 20, 200 }, CurveFit.Linear, false, AmtStyle.LgOrigin);
        Compound istd = new Compound(d.cmpds);
        d.cmpds.List.Add(istd);
        c.istd = istd;
        peak std = d.analyse.NewPeak(true), pk = d.analyse.NewPeak(true);
        std.cmpd = istd;
        std.area = 10;
        pk.cmpd = c;
        pk.area = 60;
        d.analyse.mpeaks.Add(std);
        // istdAmount values of 5 and 0.5 must give 150 and 15, so the result scales by the
        // standard's amount on both sides of 1.
        foreach (float amount in new[] { 5f, 0.5f })
        {
            istd.istdAmount = amount;
            pk.CalcuAmount(RespStyle.LgArea, AmtStyle.LgOrigin);
            Assert.Equal(amount * 30, pk.amount, 3);
        }
    }

    [Fact]
    public void RemovedInternalStandardIsSavedAsNone()
    {
        CompoundList list = new CompoundList();
        Compound istd = Calibrated(list, new float[] { 1, 2 }, new float[] { 10, 20 }, CurveFit.Linear, false);
        Compound c = Calibrated(list, new float[] { 1, 2 }, new float[] { 3, 7 }, CurveFit.Linear, false);
        c.istd = istd;
        // c still refers to istd after istd has left the list.
        list.List.Remove(istd);
        MemoryStream ms = new MemoryStream();
        list.Write(new BinaryWriter(ms));
        ms.Position = 0;
        CompoundList back = new CompoundList();
        back.Read(new BinaryReader(ms));
        // A standard that is no longer in the list reads back as null.
        Assert.Null(Assert.Single(back.List).istd);
    }

    [Fact]
    public void CompoundTableIdentifiesPeaksByTimeWindow()
    {
        // With ResultStyle.Identified, only peaks matched to a compound enter RltPeaks.
        ChromatogramData d = new ChromatogramData { calcu = { ResultStyle = ResultStyle.Identified } };
        foreach (float rt in new[] { 1.0f, 1.05f, 3f })
            d.cmpds.List.Add(new Compound(d.cmpds) { name = "c" + rt, peakRetentionTimes = { rt }, timeWidth = 0.1f });
        // 1.04 lies within 0.1 of both 1.0 and 1.05 and must go to 1.05, the nearer. 2 matches no
        // compound and is dropped; 3.01 matches 3.
        foreach (float rt in new[] { 1.04f, 2f, 3.01f })
        {
            peak pk = d.analyse.NewPeak(true);
            pk.PeakPoint.X = rt;
            d.analyse.mpeaks.Add(pk);
        }
        d.PrepareRltPeaks();
        Assert.Equal(2, d.RltPeaks.Count);
        Assert.Same(d.cmpds.List[1], d.RltPeaks[0].cmpd);
        Assert.Same(d.cmpds.List[2], d.RltPeaks[1].cmpd);
    }

    [Fact]
    public void MakeFillsFormulaColumnsAndPercentages()
    {
        ChromatogramData d = new ChromatogramData();
        // The expected values show Ara and Hgt taking each peak's area and height.
        d.calcu.CusCalcus[0].formula = "Ara/Hgt";
        d.calcu.CusCalcus[1].formula = "(Ara+10)*2";
        d.calcu.CusCalcus[1].header = "X";
        foreach (float area in new[] { 30f, 10f })
        {
            peak pk = d.analyse.NewPeak(true);
            pk.area = area;
            pk.height = area / 10;
            pk.amount = 40 - area;
            d.RltPeaks.Add(pk);
        }
        d.Make(false);
        // The first peak gives 30 / 3 = 10. The second gives (10 + 10) * 2 = 40, read by the
        // header X.
        Assert.Equal(10f, d.RltPeaks[0].customs[0].value, 4);
        Assert.Equal(40f, d.RltPeaks[1].RetCustom("X"), 4);
        // Shares of the totals: area 30 of 40 and amount 30 (40 − 10) of 40 both give 75 percent.
        Assert.Equal(75f, d.RltPeaks[0].areaPer, 4);
        Assert.Equal(75f, d.RltPeaks[1].amountPer, 4);
    }

    [Fact]
    public void RecordsReadBackWithInternalStandardAndFit()
    {
        CompoundList list = new CompoundList { AmtStyle = AmtStyle.LnOrigin };
        Compound istd = Calibrated(list, new float[] { 1, 2 }, new float[] { 10, 20 }, CurveFit.Linear, false);
        Compound c = Calibrated(list, new float[] { 1, 2 }, new float[] { 3, 7 }, CurveFit.Linear, true);
        c.istd = istd;
        c.peakRetentionTimes.Add(2.5f);
        Calcu calcu = new Calcu();
        calcu.CusCalcus[3].header = "H";
        calcu.CusCalcus[3].formula = "Amt*2";
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        // The list and the calcu share one stream, so they must be read back in the order written.
        list.Write(bw);
        calcu.Write(bw);
        ms.Position = 0;
        BinaryReader br = new BinaryReader(ms);
        CompoundList back = new CompoundList();
        back.Read(br);
        Calcu calcuBack = new Calcu();
        calcuBack.Read(br);
        Assert.Equal(AmtStyle.LnOrigin, back.AmtStyle);
        // The istd link is restored to the object that was read back, not to the original.
        Assert.Same(back.List[0], back.List[1].istd);
        Assert.True(back.List[0].Identical(istd));
        Assert.True(back.List[1].Identical(c));
        // The through-origin fit must give the same amount after reading.
        Assert.Equal(c.func.Calcu_amountF(5), back.List[1].func.Calcu_amountF(5));
        Assert.True(calcuBack.Identical(calcu));
    }

    [Fact]
    public void CdfFileSavesAndLoadsBack()
    {
        CdfDataFile f = new CdfDataFile { experiment_title = "Run 7", sample_amount = 2.5f, peak_name = "P1" };
        for (int i = 0; i < 101; i++) f.ordinate_values.Add((float)Math.Sin(i / 10.0));
        f.peak_retention_time = new float[] { 1.5f, 3.25f };
        f.peak_area = new float[] { 100, 250 };
        string file = Path.GetTempFileName();
        // Save takes the path by ref and may change it; the path it leaves is used below.
        Assert.True(f.Save(ref file));
        byte[] b = File.ReadAllBytes(file);
        Assert.Equal(new byte[] { (byte)'C', (byte)'D', (byte)'F', 1, 0, 0, 0, 0, 0, 0, 0, 10, 0, 0, 0, 4 }, new ArraySegment<byte>(b, 0, 16));

        CdfDataFile g = new CdfDataFile();
        Assert.True(g.Load(file, true));
        Assert.Equal("Run 7", g.experiment_title);
        Assert.Equal(2.5f, g.sample_amount);
        Assert.Equal("P1", g.peak_name);
        // point_number is set from the 101 stored samples.
        Assert.Equal(101u, g.point_number);
        Assert.Equal(f.ordinate_values, g.ordinate_values);
        Assert.Equal(f.peak_retention_time, g.peak_retention_time);
        Assert.Equal(f.peak_area, g.peak_area);
        File.Delete(file);
    }

    [Fact]
    public void ExportTxtWritesSignalAndPeakTable()
    {
        ChromatogramData d = new ChromatogramData { ordinate_values = { 1, 2.5f, 3 } };
        peak pk = d.analyse.NewPeak(true);
        pk.PeakPoint.X = 0.5f;
        pk.height = 2;
        pk.area = 10;
        d.RltPeaks.Add(pk);
        string file = Path.GetTempFileName();
        d.ExportTXT(file);
        string[] lines = File.ReadAllLines(file);
        // lines[3] is the second sample, holding 2.5, and lines[6] is the first peak's row, with
        // tab-separated fields.
        Assert.Equal("Data length:          3", lines[0]);
        Assert.Equal("   0.0008            2.5000", lines[3]);
        Assert.Equal(" 1            \t               0.5          \t               2            \t               10 ", lines[6]);
        // The temporary file is deleted only when every assertion before it passes.
        File.Delete(file);
    }
}
