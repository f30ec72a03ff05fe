/*
 * Tests the chromatogram and scan displays. Synthetic signals are run through the analysis engine,
 * painted into an 800×500 bitmap, and checked pixel by pixel at the positions ToPixel maps data
 * values to. Mouse events drive zooming, selection and legend clicks. The assertions then follow
 * the state these leave in the display, the chromatogram's TempToSave and the editor controls'
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.Display;
using Common.MethodUC;
using U2000.analysis;
using Xunit;

// Runs apart: Mono's drawing library may crash when other classes draw at the same time.
[Collection("Gbl")]
public class DisplayTests
{
    // A processed chromatogram: 20 Hz for 6 min on a baseline of `level` mV, Gaussian peaks
    // (time min, height mV, sigma s), run through the engine; the peak at `named` gets a name.
    static U20 Chrom(string name, float level, float named, params float[][] peaks)
    {
        U20 u = new U20 { name = name };
        // 7200 samples at 1200 per minute give 6 minutes. The peak term converts minutes to
        // seconds before dividing by sigma. For example, with peak {2, 10, 3} at i = 2460 (t =
        // 2.05 min), the offset is 3 s, which is 1 sigma, so the sample is level + 10·e^-0.5 ≈
        // level + 6.07 mV.
        for (int i = 0; i < 7200; i++)
        {
            double t = i / 1200.0, v = level;
            foreach (float[] p in peaks) v += p[1] * Math.Exp(-Math.Pow((t - p[0]) * 60 / p[2], 2) / 2);
            u.ordinate_values.Add((float)v);
        }
        // The engine steps run in the same order as in the result-column test of the editor tests:
        // analysis, manual commands, peak preparation, calculation, then Make.
        u.Analysis(true, true);
        u.Manual_Execute();
        u.PrepareRltPeaks();
        u.Calculate();
        u.Make(true);
        // Names whichever detected peak lies at TimeA = named minutes. The test reading
        // RltPeaks[0].name relies on this.
        u.analyse.Execute(new ManuCommand { style = ManualStyle.Name, TimeA = named, name = "Benzene" }, "mV");
        return u;
    }

    static Bitmap Paint(FrameDis dis)
    {
        // A fixed size, so pixel positions from ToPixel fall inside the bitmap. Every test here
        // paints before it calls ToPixel.
        Bitmap bmp = new Bitmap(800, 500);
        using (Graphics g = Graphics.FromImage(bmp)) dis.Paint(g, new Rectangle(0, 0, 800, 500));
        return bmp;
    }

    // Whether a pixel within 1 of p has colour c (or, c empty, is dark).
    static bool Near(Bitmap bmp, PointF p, Color c)
    {
        // Checks a 3×3 window around the truncated point, allowing for a line drawn a pixel off. A
        // point at the bitmap's edge would make GetPixel throw.
        for (int x = (int)p.X - 1; x <= (int)p.X + 1; x++)
            for (int y = (int)p.Y - 1; y <= (int)p.Y + 1; y++)
            {
                Color q = bmp.GetPixel(x, y);
                // "Dark" means the channel sum is below 200. For example, (60, 60, 60) sums to 180
                // and counts as dark.
                if (c.IsEmpty ? q.R + q.G + q.B < 200 : q.ToArgb() == c.ToArgb()) return true;
            }
        return false;
    }

    static int Dark(Bitmap bmp, RectangleF rc)
    {
        int n = 0;
        // Left and Top are truncated to whole pixels. The loops stop before Right and Bottom.
        for (int x = (int)rc.Left; x < rc.Right; x++)
            for (int y = (int)rc.Top; y < rc.Bottom; y++)
                if (bmp.GetPixel(x, y).GetBrightness() < 0.4) n++;
        return n;
    }

    static MouseEventArgs Mouse(MouseButtons b, PointF p) { return new MouseEventArgs(b, 1, (int)p.X, (int)p.Y, 0); }

    [Fact]
    public void ProcessedChromatogram_ShowsCurveBaselinesAndNamedPeaks()
    {
        // A 1 mV baseline with peaks at 2 min (10 mV, 3 s) and 4 min (20 mV, 4 s). The peak at 2
        // min gets the name.
        U20 u = Chrom("A", 1, 2, new float[] { 2, 10, 3 }, new float[] { 4, 20, 4 });
        U20Dis dis = new U20Dis();
        dis.AddItem(u);
        Bitmap bmp = Paint(dis);

        // The signal off the peaks, and through the apexes, in the chromatogram's colour.
        Assert.True(Near(bmp, dis.ToPixel(1, u.analyse.smooth[1200]), u.MultiColor));
        Assert.True(Near(bmp, dis.ToPixel(5, u.analyse.smooth[6000]), u.MultiColor));
        Assert.Equal(2, u.RltPeaks.Count);
        foreach (peak pk in u.RltPeaks)
        {
            Assert.True(Near(bmp, dis.ToPixel(pk.PeakPoint.X, pk.PeakPoint.Y), u.MultiColor));
            // The baseline halfway between the feet, and the mark above the apex.
            float[] bv = pk.BaselineValues;
            // Taking the middle index of BaselineValues as LeftFoot plus half its length, divided
            // by 1200, turns the sample index into minutes.
            Assert.True(Near(bmp, dis.ToPixel((pk.LeftFoot + bv.Length / 2) / 1200f, bv[bv.Length / 2]), Color.Empty));
            PointF top = dis.ToPixel(pk.PeakPoint.X, pk.PeakPoint.Y);
            Assert.True(Near(bmp, new PointF(top.X, top.Y - 6), Color.Empty));
        }
        // The name stands above the named apex only.
        PointF a = dis.ToPixel(2, u.RltPeaks[0].PeakPoint.Y), b = dis.ToPixel(4, u.RltPeaks[1].PeakPoint.Y);
        Assert.Equal("Benzene", u.RltPeaks[0].name);
        // The box is 50×16 pixels, starting 28 px above the apex. More than 20 dark pixels there
        // means text was drawn.
        Assert.True(Dark(bmp, new RectangleF(a.X - 25, a.Y - 28, 50, 16)) > 20);
        Assert.Equal(0, Dark(bmp, new RectangleF(b.X - 25, b.Y - 28, 50, 16)));
    }

    [Fact]
    public void Zoom_IsKeptInTempToSaveAndRestored()
    {
        U20 u = Chrom("A", 1, 2, new float[] { 2, 10, 3 });
        U20Dis dis = new U20Dis();
        dis.AddItem(u);
        Paint(dis);
        // Drags from (1.5 min, 8 mV) to (3 min, 0.5 mV). The asserts below expect this to become
        // xFrom, xTo and yTo of the zoom.
        PointF from = dis.ToPixel(1.5f, 8), to = dis.ToPixel(3, 0.5f);
        dis.MouseDown(Mouse(MouseButtons.Left, from));
        Assert.True(dis.MouseMove(Mouse(MouseButtons.None, to)));
        Assert.True(dis.MouseUp(Mouse(MouseButtons.Left, to)));
        DisLg zoom = dis.disChain.Current;
        Assert.False(zoom.Auto);
        Assert.InRange(zoom.xFrom, 1.49, 1.51);
        Assert.InRange(zoom.xTo, 2.99, 3.01);
        Assert.InRange(zoom.yTo, 7.9, 8.1);
        Assert.Equal(new[] { zoom.xFrom, zoom.xTo, zoom.yFrom, zoom.yTo }, new[] { u.TempToSave.xFrom, u.TempToSave.xTo, u.TempToSave.yFrom, u.TempToSave.yTo });

        // Another display (the file opened again) shows the kept range; a right click goes back to the whole.
        U20Dis again = new U20Dis();
        again.AddItem(u);
        Paint(again);
        // A new display on the same chromatogram starts from TempToSave, so its plot's bottom-left
        // corner maps back to 1.5 min.
        Assert.Equal(1.5f, again.ToValue(again.plot.Left, again.plot.Bottom).X, 2);
        Assert.Equal(again.plot.Bottom, again.ToPixel(3, u.TempToSave.yFrom).Y, 2);
        Assert.True(again.MouseUp(Mouse(MouseButtons.Right, to)));
        Assert.True(again.disChain.Current.Auto);
        // After the reset, the whole range runs from 0 to the 6 min of the signal.
        Assert.Equal(0, u.TempToSave.xFrom);
        Assert.InRange(u.TempToSave.xTo, 5.99, 6.01);
    }

    [Fact]
    public void Overlay_DrawsEachFileInTheColoursOfGraphOpt_AndTheCurrentFollowsASelection()
    {
        U20 a = Chrom("A", 1, 2, new float[] { 2, 10, 3 }), b = Chrom("B", 5, 4, new float[] { 4, 10, 3 });
        // Colours are given in the order items are added: the first gets Colors[0] and the second
        // gets Colors[1].
        U20Dis dis = new U20Dis { opt = new GraphOpt { Colors = new[] { Color.Red, Color.Green } } };
        List<object> selected = new List<object>();
        dis.OnSelectionChanged += current => selected.Add(current);
        dis.AddItem(a);
        dis.AddItem(b);
        Assert.Equal(Color.Red, a.MultiColor);
        Assert.Equal(Color.Green, b.MultiColor);
        Bitmap bmp = Paint(dis);
        Assert.True(Near(bmp, dis.ToPixel(5, a.analyse.smooth[6000]), Color.Red));
        Assert.True(Near(bmp, dis.ToPixel(5, b.analyse.smooth[6000]), Color.Green));
        // Only the first AddItem raised the selection event. Adding b did not change the current
        // item.
        Assert.Equal(new object[] { a }, selected);
        // Only the current file's peaks are marked.
        PointF pb = dis.ToPixel(4, b.RltPeaks[0].PeakPoint.Y);
        // B's apex has no mark while A is current.
        Assert.False(Near(bmp, new PointF(pb.X, pb.Y - 6), Color.Empty));

        // A click on the second name in the legend makes it current.
        float h = dis.font.GetHeight();
        // The point is one and a half line heights below plot.Top + 2, which falls within the
        // second legend line.
        PointF name = new PointF(dis.plot.Left + 10, dis.plot.Top + 2 + 1.5f * h);
        dis.MouseDown(Mouse(MouseButtons.Left, name));
        Assert.True(dis.MouseUp(Mouse(MouseButtons.Left, name)));
        Assert.Equal(new object[] { a, b }, selected);
        // The legend click both raises OnSelectionChanged with b and moves CurIndex to 1.
        Assert.Equal(1, dis.CurIndex);
        bmp = Paint(dis);
        Assert.True(Near(bmp, new PointF(pb.X, pb.Y - 6), Color.Empty));
    }

    [Fact]
    public void ClearU20s_RaisesOnClosingItemPerItem()
    {
        U20 a = Chrom("A", 1, 2, new float[] { 2, 10, 3 }), b = Chrom("B", 5, 4, new float[] { 4, 10, 3 });
        DisU20UC uc = new DisU20UC();
        List<object> closed = new List<object>();
        object current = "none";
        uc.picbox.dis.OnClosingItem += paras => { closed.Add(paras[0]); return null; };
        uc.picbox.dis.OnSelectionChanged += c => current = c;
        uc.AppendU20(a, b);
        // Appending a again, together with null, leaves the list at a and b.
        uc.AppendU20(a, null);
        Assert.Equal(new[] { a, b }, uc.AllU20s);
        Assert.Same(a, uc.CurU20);

        uc.DeleteU20(a);
        // Removing the current item passes the selection to the one remaining.
        Assert.Same(b, current);
        uc.AppendU20(a);
        closed.Clear();
        uc.ClearU20s();
        // Items are closed in list order. A was appended again after b, so b closes first.
        Assert.Equal(new object[] { b, a }, closed);
        Assert.Null(current);
        Assert.Equal(0, uc.ListCount);
        // Each closed file has a range to keep, the whole one when it was never zoomed.
        Assert.True(a.TempToSave != null && b.TempToSave != null);
        Assert.InRange(b.TempToSave.xTo, 5.99, 6.01);
    }

    [Fact]
    public void Scans_ShowAbsorbanceAgainstWavelength_SensorKeepsTheLastNumber()
    {
        DisW20UC uc = new DisW20UC();
        W20 w = new W20 { name = "S" };
        // An absorbance band of 1 at 300 nm against the sensor's 20.
        for (int nm = 200; nm <= 400; nm++) w.AddValue(nm, 20 * (float)Math.Pow(10, -Math.Exp(-Math.Pow((nm - 300) / 20.0, 2))));
        // Each intensity is 20·10^-A, with A = exp(-((nm − 300)/20)²). At 300 nm, A = 1 and the
        // value is 2.
        w.CreateAbsorbs(uc.Sensor);
        uc.AppendW20(w);
        W20Dis dis = (W20Dis)uc.picbox.dis;
        Bitmap bmp = Paint(dis);
        // The index counts from 200 nm, so index 100 is 300 nm and index 20 is 220 nm.
        Assert.InRange(w.absorbs[100], 0.99, 1.01);
        Assert.True(Near(bmp, dis.ToPixel(300, 1), w.MultiColor));
        Assert.True(Near(bmp, dis.ToPixel(220, w.absorbs[20]), w.MultiColor));
        Assert.Equal(new[] { w }, uc.AllW20s);

        uc.tbSensor.Text = "40";
        Assert.Equal(40, uc.Sensor);
        // The text "4O" is not a number, so Sensor keeps the last valid value, 40.
        uc.tbSensor.Text = "4O";
        Assert.Equal(40, uc.Sensor);
    }
}
