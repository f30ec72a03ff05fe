/*
 * Tests the chromatogram analysis against synthetic signals built from Gaussian peaks, whose areas
 * are known in closed form. Signal makes the samples, Chrom wraps them in ChromatogramData, and
 * Analysed runs an automatic analysis and copies jpeaks into mpeaks so manual commands can act on
 * them. The tests follow the pipeline order Analysis, Manual_Execute, PrepareRltPeaks, Calculate
 * and Make. They check peak times, areas, baselines, manual commands, time windows, incremental
 * runs and a binary round trip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using U2000.analysis;
using U2000.data;
using Xunit;

public class AnalysisTests
{
    // Peaks: retention time (min), height (mV), sigma (s). 20 Hz for 10 min on a baseline that
    // rises 0.2 mV/min, with 0.01 mV of noise. The 8 min peak is under MinHeight and the 9 min
    // dip is shallower than Negtive (-10), so the defaults report the first three only.
    static readonly float[][] Std = {
        new float[] { 2, 10, 3 }, new float[] { 4, 25, 4 }, new float[] { 6, -15, 3 },
        new float[] { 8, 0.08f, 3 }, new float[] { 9, -5, 3 } };

    /// <summary>
    /// Makes 12000 samples at 1200 a minute, so 10 minutes. The fixed seed 7 gives identical noise
    /// on every call, which lets Incremental compare against Analysed.
    /// </summary>
    static List<float> Signal(float[][] peaks, bool noise = true)
    {
        List<float> vs = new List<float>();
        Random rnd = new Random(7);
        for (int i = 0; i < 12000; i++)
        {
            double t = i / 1200.0, v = 1 + 0.2 * t + (noise ? 0.01 * (rnd.NextDouble() - 0.5) : 0);
            // (t − p[0]) × 60 turns minutes into seconds to match sigma; for example the 2 min
            // peak at t = 2.05 is 3 s, one sigma, off its apex and adds 10 × e^−0.5 ≈ 6.07 mV.
            foreach (float[] p in peaks) v += p[1] * Math.Exp(-Math.Pow((t - p[0]) * 60 / p[2], 2) / 2);
            vs.Add((float)v);
        }
        return vs;
    }
    static ChromatogramData Chrom(float[][] peaks)
    {
        ChromatogramData u = new ChromatogramData();
        u.ordinate_values = Signal(peaks);
        return u;
    }
    static analyse Analysed()
    {
        ChromatogramData u = Chrom(Std);
        u.Analysis(true, true);
        u.analyse.mpeaks_from_jpeaks();
        return u.analyse;
    }
    /// <summary>
    /// Integral h·σ·√(2π) of a Gaussian, scaled by 1000; for example the 4 min peak gives 25 × 4 ×
    /// 2.5066 × 1000 ≈ 250663 and the 2 min peak ≈ 75199.
    /// </summary>
    static double Area(float[] p) { return p[1] * p[2] * Math.Sqrt(2 * Math.PI) * 1000; }
    /// <summary>
    /// The tolerance scales with |expected|, so negative areas work too; expected −112798 at 0.02
    /// allows ±2256.
    /// </summary>
    static void Near(double expected, double actual, double rel) { Assert.InRange(actual, expected - Math.Abs(expected) * rel, expected + Math.Abs(expected) * rel); }
    /// <summary>
    /// Finds the peak whose apex lies within 0.02 min (1.2 s) of t, or null if none does.
    /// </summary>
    static peak At(List<peak> ps, float t) { return ps.Find(p => Math.Abs(p.PeakPoint.X - t) < 0.02); }
    static ManuCommand Cmd(ManualStyle style, float a, float b, string name = "")
    {
        ManuCommand c = new ManuCommand();
        c.style = style; c.TimeA = a; c.TimeB = b; c.name = name;
        return c;
    }

    [Fact]
    public void Pipeline_GivesThePeaksTimesAreasAndShares()
    {
        ChromatogramData u = Chrom(Std);
        Assert.True(u.Analysis(true, true));
        u.Manual_Execute();
        u.PrepareRltPeaks();
        u.Calculate();
        u.Make(false);

        Assert.Equal(3, u.RltPeaks.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.InRange(u.RltPeaks[i].PeakPoint.X, Std[i][0] - 0.005, Std[i][0] + 0.005);
            Near(Area(Std[i]), u.RltPeaks[i].area, 0.01);
        }
        Assert.False(u.RltPeaks[2].Positive);
        Assert.True(float.IsNaN(u.RltPeaks[2].areaPer));
        Assert.InRange(u.Drift, 11, 13);
        // The 12000 samples must read as 10 minutes.
        Assert.Equal(10, u.analyse.Minutes, 3);
    }

    [Fact]
    public void ManualExecute_MarksNoLockWithoutTheToken()
    {
        ChromatogramData u = Chrom(Std);
        ManuCommand group = Cmd(ManualStyle.Group, 1.5f, 4.5f, "G"), delete = Cmd(ManualStyle.Delete, 1.5f, 2.5f);
        u.analyse.Integral.ManuCommands.AddRange(new[] { group, delete });
        u.Analysis(true, true);
        u.Manual_Execute();
        // Without the lock token the delete is refused with NoLock. The group gets an empty
        // result, yet no group is added and all three peaks remain.
        Assert.Equal(U2000.txts.U2000.NoLock, delete.result);
        Assert.Equal("", group.result);
        Assert.Equal(3, u.analyse.mpeaks.Count);
        Assert.Empty(u.analyse.groups);
    }

    [Fact]
    public void MinArea_DropsSmallerPeaks()
    {
        ChromatogramData u = Chrom(Std);
        // Of the default peaks (about 75199, 250663 and −112798) only the 4 min peak exceeds
        // 200000.
        u.analyse.Integral.MinArea = 200000;
        u.Analysis(true, true);
        Assert.Single(u.analyse.jpeaks);
        Assert.NotNull(At(u.analyse.jpeaks, 4));
    }

    [Fact]
    public void TimeProgramme_WindowsOverrideTheGlobalValues()
    {
        ChromatogramData u = Chrom(Std);
        // The locked window removes the 4 min peak, and the hold window gives the 6 min peak a
        // ForwHorz baseline and state 1. The small window lowers MinHeight to 0.05 so the 0.08 mV
        // peak at 8 min is found, keeping the count at three.
        ProgPara locked = new ProgPara { TimeA = 3.5f, TimeB = 4.5f, Lock = true };
        ProgPara hold = new ProgPara { TimeA = 5.5f, TimeB = 6.5f, Hold = true };
        ProgPara small = new ProgPara { TimeA = 7.5f, TimeB = 8.5f, MinHeight = 0.05f, MinWidth = 4 };
        u.analyse.Integral.ProgParas.AddRange(new[] { locked, hold, small });
        u.Analysis(true, true);

        List<peak> ps = u.analyse.jpeaks;
        Assert.Equal(3, ps.Count);
        Assert.Null(At(ps, 4));
        Assert.Equal(BsStyle.ForwHorz, At(ps, 6).bsStyle);
        Assert.Equal(1, At(ps, 6).state);
        // Tolerance is wide because the 8 min peak is only eight times the noise amplitude.
        Near(Area(Std[3]), At(ps, 8).area, 0.2);
    }

    [Fact]
    public void Background_IsSubtracted()
    {
        float[] hump = { 5, 5, 60 };
        ChromatogramData u = Chrom(new[] { Std[0], Std[1], hump });
        // The background is the noise-free broad hump alone (sigma 60 s), so subtracting it should
        // leave only the peaks at 2 and 4 min.
        u.background = new Background { freq = 20, ordinate_values = Signal(new[] { hump }, false) };
        u.Analysis(true, true);
        Assert.Equal(2, u.analyse.jpeaks.Count);
        Near(Area(Std[1]), u.analyse.jpeaks[1].area, 0.01);
    }

    [Fact]
    public void Clusters_GetDropLinesAndATailSkim()
    {
        // The peaks at 3 and 3.25 min are 15 s apart with 3 s sigma and overlap into a shared
        // edge. The 2 mV peak at 5.3 min sits on the tail of the 30 mV peak and is expected as its
        // tail skim.
        float[][] pks = { new float[] { 3, 10, 3 }, new float[] { 3.25f, 8, 3 }, new float[] { 5, 30, 4 }, new float[] { 5.3f, 2, 3 } };
        ChromatogramData u = Chrom(pks);
        u.Analysis(true, true);
        List<peak> ps = u.analyse.jpeaks;
        Assert.Equal(4, ps.Count);
        Assert.Equal(ps[0].RightEdge, ps[1].LeftEdge);
        Near(Area(pks[0]), ps[0].area, 0.01);
        Near(Area(pks[1]), ps[1].area, 0.01);
        Assert.Same(ps[2], ps[3].MainPeak);
        Assert.True(ps[3].Tail);
    }

    [Fact]
    public void Incremental_GivesTheSamePeaksAsOnePass()
    {
        analyse whole = Analysed();
        ChromatogramData u = new ChromatogramData();
        List<float> vs = Signal(Std);
        // Chunks of 700 give 17 full ones and a last chunk of 100 at n = 11900, the only pass with
        // the last flag set; the areas must match exactly.
        for (int n = 0; n < vs.Count; n += 700)
        {
            u.ordinate_values.AddRange(vs.GetRange(n, Math.Min(700, vs.Count - n)));
            u.Analysis(n == 0, n + 700 >= vs.Count);
        }
        Assert.Equal(whole.jpeaks.Count, u.analyse.jpeaks.Count);
        for (int i = 0; i < whole.jpeaks.Count; i++)
        {
            Assert.Equal(whole.jpeaks[i].PeakNumber, u.analyse.jpeaks[i].PeakNumber);
            Assert.Equal(whole.jpeaks[i].area, u.analyse.jpeaks[i].area);
        }
    }

    [Fact]
    public void WidthStyle0_LeavesNoTangentLines()
    {
        ChromatogramData u = Chrom(Std);
        u.calcu.WidthStyle = 0;
        u.Analysis(true, true);
        u.Manual_Execute();
        u.Calculate();
        peak p = u.analyse.mpeaks[0];
        // Full width of a Gaussian at 0.15 of its height: with σ = 3 s, 6 × √(2 × ln(1/0.15)) ≈
        // 11.69.
        Near(2 * 3 * Math.Sqrt(2 * Math.Log(1 / 0.15)), p.width, 0.02);
        Assert.Equal(PointF.Empty, p.WidthLeftOuterTop);
    }

    [Fact]
    public void AddAndNegative_MakePeaksOverTheSpan()
    {
        analyse a = Analysed();
        ManuCommand c = Cmd(ManualStyle.Add, 7.8f, 8.2f);
        // Adds the 8 min peak that the defaults missed; the result text ends with the unit passed
        // in.
        Assert.True(a.Execute(c, "mV"));
        peak p = At(a.mpeaks, 8);
        Assert.True(p.Positive && p.area > 0);
        Assert.Contains(p, a.addedPeaks);
        Assert.EndsWith(" mV", c.result);
        // The −5 mV dip at 9 min becomes a negative peak of about −37599.
        Assert.True(a.Execute(Cmd(ManualStyle.Negative, 8.8f, 9.2f), "mV"));
        p = At(a.mpeaks, 9);
        Assert.False(p.Positive);
        Near(Area(Std[4]), p.area, 0.02);
    }

    [Fact]
    public void Split_DropsALineThroughAPeak()
    {
        analyse a = Analysed();
        int count = a.mpeaks.Count;
        // Splitting the symmetric 4 min peak at its apex gives two halves of about 125331 each.
        Assert.True(a.Execute(Cmd(ManualStyle.Split, 4, 4), "mV"));
        Assert.Equal(count + 1, a.mpeaks.Count);
        peak l = a.mpeaks[1], r = a.mpeaks[2];
        Assert.Equal(l.RightEdge, r.LeftEdge);
        Near(Area(Std[1]) / 2, l.area, 0.02);
        Near(Area(Std[1]) / 2, r.area, 0.02);
    }

    [Fact]
    public void Delete_TakesPeaksOutOfTheManualListOnly()
    {
        analyse a = Analysed();
        Assert.True(a.Execute(Cmd(ManualStyle.Delete, 1.5f, 2.5f), "mV"));
        Assert.Null(At(a.mpeaks, 2));
        // Delete edits mpeaks only; the automatic list jpeaks still holds the 2 min peak.
        Assert.NotNull(At(a.jpeaks, 2));
        Assert.Single(a.removedPeaks);
    }

    [Fact]
    public void HorizontalBaselines_FollowTheLevelBeforeOrAfterTheApex()
    {
        analyse a = Analysed();
        float general = At(a.mpeaks, 4).area;
        Assert.True(a.Execute(Cmd(ManualStyle.ForwHorz, 3.5f, 4.5f), "mV"));
        peak p = At(a.mpeaks, 4);
        Assert.Equal(BsStyle.ForwHorz, p.bsStyle);
        // ForwHorz makes the baseline flat from BaseLeft to the end at the left level. On the
        // rising baseline that line sits lower, so the area grows; BackHorz takes the higher right
        // level, so the area shrinks.
        Assert.Equal(p.BaselineValues[p.BaseLeft - p.LeftFoot], p.BaselineValues[p.BaselineValues.Length - 1]);
        Assert.True(p.area > general);
        Assert.True(a.Execute(Cmd(ManualStyle.BackHorz, 3.5f, 4.5f), "mV"));
        Assert.True(At(a.mpeaks, 4).area < general);
    }

    [Fact]
    public void Name_NamesThePeakAtATime()
    {
        analyse a = Analysed();
        Assert.True(a.Execute(Cmd(ManualStyle.Name, 2.01f, 0, "A"), "mV"));
        Assert.Equal("A", At(a.mpeaks, 2).name);
    }

    [Fact]
    public void Group_SumsItsPeaks()
    {
        analyse a = Analysed();
        Assert.True(a.Execute(Cmd(ManualStyle.Group, 1.5f, 4.5f, "G"), "mV"));
        Group g = a.groups[0];
        g.Calculate(a.mpeaks.ToArray());
        float all = 0;
        foreach (peak p in a.mpeaks) all += Math.Abs(p.area);
        // The 1.5 to 4.5 span holds the 2 and 4 min peaks, and areaPer is a percentage of the
        // summed |area| of all peaks, negative ones included.
        Assert.Equal(a.mpeaks[0].area + a.mpeaks[1].area, g.area, 0);
        Assert.Equal(g.area * 100 / all, g.areaPer, 3);
    }

    [Fact]
    public void Execute_RefusesACommandThatFindsNoPeak()
    {
        analyse a = Analysed();
        // Each command must return false: Delete and Split at times where no peak lies, and Add
        // over a span that starts inside the 4 min peak.
        Assert.False(a.Execute(Cmd(ManualStyle.Delete, 0.5f, 1), "mV"));
        Assert.False(a.Execute(Cmd(ManualStyle.Split, 1, 1), "mV"));
        Assert.False(a.Execute(Cmd(ManualStyle.Add, 4.1f, 4.6f), "mV"));
    }

    [Fact]
    public void Integral_ReadsBackItsWindowsAndCommands()
    {
        Integral i = new Integral();
        i.ProgParas.Add(new ProgPara { TimeA = 1, TimeB = 2, Tail = true });
        i.ManuCommands.Add(Cmd(ManualStyle.Group, 1.5f, 4.5f, "G"));
        MemoryStream ms = new MemoryStream();
        i.Write(new BinaryWriter(ms));
        // The stream is rewound before Read, which would otherwise start at the end of what was
        // written.
        ms.Position = 0;
        Integral j = new Integral();
        j.Read(new BinaryReader(ms));
        Assert.True(i.Identical(j));
        Assert.Equal("G", j.ManuCommands[0].name);
    }
}
