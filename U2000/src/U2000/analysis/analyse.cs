using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace U2000.analysis
{
    /// <summary>
    /// The peak-detection engine behind ChromatogramData and peak. Analysis smooths the new
    /// samples and runs a slope detector over them; it only looks back, so calling it again on a
    /// longer signal gives the same peaks as one pass over the whole. A run of peaks that never
    /// returns to the baseline (a cluster) is measured when the signal has been flat for horz_l
    /// seconds: drop lines between its peaks, or a tangent skim for a tail rider.
    /// </summary>
    public class analyse
    {
        public Argument argu = new Argument();
        public Integral Integral = new Integral();
        public Window window = new Window();
        public List<float> smooth = new List<float>();
        public List<peak> jpeaks = new List<peak>();
        public List<peak> mpeaks = new List<peak>();
        public List<Group> groups = new List<Group>();
        /// <summary>Peaks that manual commands added (Add, Negative, Split).</summary>
        public List<peak> addedPeaks = new List<peak>();
        /// <summary>Peaks that manual commands took away (Delete, or replaced by Add/Negative).</summary>
        public List<peak> removedPeaks = new List<peak>();

        public float Freq60 { get { return argu.freq * 60; } }
        /// <summary>Length of the signal analysed so far, in minutes.</summary>
        public float Minutes { get { return smooth.Count / Freq60; } }

        // Detector state, kept between calls. state 0: baseline, 1: leaving the baseline (rising
        // for a positive peak, falling for a negative one), 2: returning. sg is +1 or -1.
        int next, state, sg, run, runSg, runStart, ext, down, valley, cross, levelN, lastEnd;
        float level, lastWidth;
        List<peak> cluster = new List<peak>();

        public bool Init(bool only_smooth)
        {
            smooth.Clear();
            jpeaks.Clear();
            mpeaks.Clear();
            groups.Clear();
            addedPeaks.Clear();
            removedPeaks.Clear();
            window = new Window();
            cluster = new List<peak>();
            next = state = sg = run = runSg = runStart = ext = down = valley = cross = levelN = lastEnd = 0;
            level = lastWidth = 0;
            return argu.freq > 0;
        }

        public bool Analysis(Background background, List<float> values, bool only_smooth)
        {
            int filter = Math.Max(1, Argument.filter);
            for (int n = smooth.Count; n < values.Count; n++)
            {
                // Moving average of the last filter values; the first ones are taken as they are.
                float v = values[n];
                if (n >= filter)
                {
                    v = 0;
                    for (int i = n - filter + 1; i <= n; i++) v += values[i];
                    v /= filter;
                }
                if (background != null && background.smooth.Count > 0)
                {
                    // The background is matched by time; past its end its last value stands.
                    int b = background.freq > 0 ? (int)Math.Round(n * background.freq / argu.freq) : n;
                    v -= background.smooth[Math.Min(b, background.smooth.Count - 1)];
                }
                smooth.Add(v);
            }
            if (!only_smooth) Detect();
            return true;
        }

        /// <summary>The data are complete: a peak still open ends at the last sample.</summary>
        public void OpenFileFinish(bool finish)
        {
            if (!finish || state == 0) return;
            cluster[cluster.Count - 1].RightEdge = smooth.Count - 1;
            Close();
        }

        /// <summary>
        /// The window parameters in force at a time: the first time-programme window that holds it,
        /// else Integral's global values.
        /// </summary>
        private ProgPara ParaAt(float time)
        {
            for (int i = 0; i < Integral.ProgParas.Count; i++)
                if (Integral.ProgParas[i].Contain(time)) return Integral.ProgParas[i];
            ProgPara para = new ProgPara();
            para.MinWidth = Integral.MinWidth;
            para.MinHeight = Integral.MinHeight;
            para.MinArea = Integral.MinArea;
            para.Drift = Integral.Drift;
            para.Negtive = Integral.Negtive;
            return para;
        }

        private void Detect()
        {
            for (; next < smooth.Count; next++)
            {
                int n = next;
                float t = n / Freq60;
                ProgPara pp = ParaAt(t);
                // The slope is taken over half the peak width: MinWidth, or past AutoWidthT the
                // width of the last peak found. A peak ends once the signal has been flat for
                // horz_l seconds after its fall.
                float w = Integral.AutoWidthT > 0 && t >= Integral.AutoWidthT && lastWidth > 0 ? lastWidth : pp.MinWidth;
                int m = argu.Merge = Math.Max(1, (int)Math.Round(w * argu.freq / 2));
                int c = argu.hfMerge = Math.Max(1, m / 2);
                int h = Math.Max(m, (int)Math.Round(argu.horz_l * argu.freq));
                if (state == 0) window.Add(n, smooth[n], Math.Max(2, (int)Math.Round(argu.horz_s * argu.freq)), argu.NoiseScaleFactor);
                if (n < h) continue;

                // Changes within the noise (and within 1% of MinHeight) are flat; slopes are
                // taken against the baseline's drift so far, give or take Drift (per hour) and
                // slope (per minute). A move must also reach half of MinHeight, so noise alone
                // starts or splits no peak.
                float noise = Math.Max(window.Noise, pp.MinHeight / 100);
                float k = (Math.Abs(pp.Drift) / 60 + argu.slope) / Freq60;
                float d = (smooth[n] - smooth[n - m]) / m - window.Slope;
                float threshold = noise / m + k;
                float amp = Math.Max(noise, pp.MinHeight / 2);
                bool flat = Math.Abs(smooth[n] - smooth[n - h] - window.Slope * h) <= noise + k * h;
                switch (state)
                {
                    case 0:
                        int s = d > threshold ? 1 : d < -threshold ? -1 : 0;
                        if (s != 0 && s == runSg) run++;
                        else { runSg = s; run = s != 0 ? 1 : 0; runStart = n; }
                        if (window.Count < Argument.MinWinNum || t < Integral.LockTime || pp.Lock || run < c) break;
                        if (runSg * (smooth[n] - smooth[runStart - m]) < amp) break;
                        // The peak starts where the signal was last flat before the slope rose.
                        int e = runStart - m;
                        while (e - h > lastEnd && Math.Abs(smooth[e] - smooth[e - h] - window.Slope * h) > noise + k * h) e--;
                        peak p = new peak(this, runSg > 0);
                        p.LeftEdge = Math.Max(lastEnd, e - h);
                        level = 0;
                        for (int i = p.LeftEdge; i <= e; i++) level += smooth[i];
                        level /= e - p.LeftEdge + 1;
                        levelN = (p.LeftEdge + e) / 2;
                        cluster.Add(p);
                        window.Discard();
                        sg = runSg; state = 1; ext = n; run = 0;
                        break;
                    case 1:
                        if (sg * smooth[n] > sg * smooth[ext]) ext = n;
                        run = sg * d < -threshold ? run + 1 : 0;
                        if (run >= c && sg * (smooth[ext] - smooth[n]) >= amp)
                        {
                            state = 2; valley = cross = down = n; run = 0;
                        }
                        break;
                    case 2:
                        if (sg * smooth[n] < sg * smooth[valley]) valley = n;
                        // Past the baseline level it started from, the peak ends where it
                        // crossed that level and one of the other sign begins there.
                        float over = sg * (level + window.Slope * (n - levelN) - smooth[n]) - k * (n - levelN);
                        if (over <= 0) cross = n;
                        else if (over > amp)
                        {
                            cluster[cluster.Count - 1].RightEdge = cross;
                            Close();
                            peak o = new peak(this, sg < 0);
                            o.LeftEdge = cross;
                            cluster.Add(o);
                            sg = -sg; state = 1; ext = n;
                            break;
                        }
                        run = sg * d > threshold ? run + 1 : 0;
                        if (run >= c && sg * (smooth[n] - smooth[valley]) >= amp)
                        {
                            // Rising again before the baseline: the next peak of the cluster
                            // starts at the valley.
                            cluster[cluster.Count - 1].RightEdge = valley;
                            peak q = new peak(this, sg > 0);
                            q.LeftEdge = valley;
                            cluster.Add(q);
                            state = 1; ext = n; run = 0;
                        }
                        else if (flat && n - h >= down)
                        {
                            cluster[cluster.Count - 1].RightEdge = n;
                            Close();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Measures the open cluster into jpeaks. A peak that fails the window's limits gives its
        /// span to its neighbour and the cluster is measured again; then riders on a tail
        /// (Tail window, or a main peak tgntAreaF times larger) are skimmed as shoulders.
        /// </summary>
        private void Close()
        {
            List<peak> cl = cluster;
            lastEnd = cl[cl.Count - 1].RightEdge;
            cluster = new List<peak>();
            state = run = runSg = 0;

            int at = jpeaks.Count;
            bool skim = false;
            while (true)
            {
                jpeaks.RemoveRange(at, jpeaks.Count - at);
                if (cl.Count == 0) return;
                jpeaks.AddRange(cl);
                int r = Measure(cl, skim);
                if (r >= 0 && skim)
                {
                    // The skim could not be built: keep the drop lines.
                    foreach (peak p in cl) p.MainPeak = null;
                    Measure(cl, false);
                    break;
                }
                if (r >= 0)
                {
                    if (r > 0) cl[r - 1].RightEdge = cl[r].RightEdge;
                    else if (cl.Count > 1) cl[1].LeftEdge = cl[0].LeftEdge;
                    cl.RemoveAt(r);
                    continue;
                }
                if (skim || !MarkShoulders(cl)) break;
                skim = true;
            }
            lastWidth = cl[cl.Count - 1].width;
            argu.lstWidthT = cl[cl.Count - 1].PeakPoint.X;
        }

        private bool MarkShoulders(List<peak> cl)
        {
            bool any = false;
            for (int i = 1; i < cl.Count; i++)
            {
                peak main = cl[i - 1].MainPeak ?? cl[i - 1];
                if (cl[i].para.Tail || Math.Abs(main.area) >= argu.tgntAreaF * Math.Abs(cl[i].area))
                {
                    cl[i].MainPeak = main;
                    any = true;
                }
            }
            return any;
        }

        /// <summary>Returns the index of the first peak that cannot be measured or fails its limits, or -1.</summary>
        private int Measure(List<peak> cl, bool skim)
        {
            int clusterLeft = cl[0].LeftEdge, clusterRight = cl[cl.Count - 1].RightEdge;
            for (int i = 0; i < cl.Count; i++)
            {
                peak p = cl[i];
                if (!skim) p.MainPeak = null;
                bool shoulder = p.MainPeak != null;
                p.PeakNumber = -1;
                p.LeftFoot = p.LeftEdge;
                p.RightFoot = p.RightEdge;
                p.LeftBase = shoulder ? p.LeftEdge : clusterLeft;
                p.RightBase = shoulder ? p.RightEdge : clusterRight;
                // An apex on an edge is a slope, not a peak.
                int apex = -1;
                RetTB(p.Positive, p.LeftEdge, p.RightEdge, ref apex);
                if (apex <= p.LeftEdge || apex >= p.RightEdge) return i;
                p.para.From(ParaAt(apex / Freq60));
                p.bsStyle = p.para.Hold ? BsStyle.ForwHorz : BsStyle.General;
            }
            foreach (peak p in cl)
                if (p.MainPeak != null) p.MainPeak.RightFoot = Math.Max(p.MainPeak.RightFoot, p.RightEdge);
            // Shoulders first: a main peak's area reads its shoulders' baselines.
            for (int pass = 0; pass < 2; pass++)
                for (int i = 0; i < cl.Count; i++)
                {
                    if ((cl[i].MainPeak != null) != (pass == 0)) continue;
                    try { if (!cl[i].Process(true)) return i; }
                    catch { return i; }
                }
            for (int i = 0; i < cl.Count; i++)
            {
                peak p = cl[i];
                ProgPara pp = p.para;
                bool ok = p.Positive ? p.height >= pp.MinHeight && p.area >= pp.MinArea
                    : p.height <= pp.Negtive && -p.height >= pp.MinHeight && -p.area >= pp.MinArea;
                if (!ok || p.width < pp.MinWidth) return i;
            }
            return -1;
        }

        /// <summary>
        /// Manual peaks start as copies of the automatic ones, so manual commands never change
        /// jpeaks. A shoulder's MainPeak points at the copy of its main peak.
        /// </summary>
        public void mpeaks_from_jpeaks()
        {
            mpeaks.Clear();
            foreach (peak p in jpeaks)
            {
                peak q = new peak(this, p.Positive);
                q.CopyFrom(p);
                q.name = p.name;
                q.manu_name = p.manu_name;
                mpeaks.Add(q);
            }
            for (int i = 0; i < jpeaks.Count; i++)
                if (jpeaks[i].MainPeak != null) mpeaks[i].MainPeak = mpeaks[jpeaks.IndexOf(jpeaks[i].MainPeak)];
        }

        /// <summary>
        /// Applies one manual command to mpeaks. False when it cannot be applied: no peak where
        /// it points, or a peak it makes cannot be measured. The command's result tells what it
        /// did.
        /// </summary>
        public bool Execute(ManuCommand cmd, string detector_unit)
        {
            float ta = Math.Min(cmd.TimeA, cmd.TimeB), tb = Math.Max(cmd.TimeA, cmd.TimeB);
            List<peak> ps = mpeaks.FindAll(p => ta <= p.PeakPoint.X && p.PeakPoint.X <= tb);
            peak made = null;
            switch (cmd.style)
            {
                case ManualStyle.Add:
                case ManualStyle.Negative:
                    int a = Index(ta), b = Index(tb);
                    if (b - a < 2) return false;
                    foreach (peak p in mpeaks)
                        if (p.LeftFoot < b && a < p.RightFoot && !ps.Contains(p)) return false;
                    foreach (peak p in ps) mpeaks.Remove(p);
                    removedPeaks.AddRange(ps);
                    made = NewPeak(cmd.style == ManualStyle.Add);
                    made.LeftBase = made.LeftFoot = made.LeftEdge = a;
                    made.RightBase = made.RightFoot = made.RightEdge = b;
                    made.para.From(ParaAt(ta));
                    int at = mpeaks.FindIndex(p => p.PeakNumber > a);
                    mpeaks.Insert(at < 0 ? mpeaks.Count : at, made);
                    break;
                case ManualStyle.Split:
                    int x = Index(cmd.TimeA);
                    peak whole = mpeaks.Find(p => p.LeftEdge < x && x < p.RightEdge);
                    if (whole == null) return false;
                    // Two drop-line peaks over the old one's bases.
                    made = NewPeak(whole.Positive);
                    made.LeftFoot = made.LeftEdge = x;
                    made.RightFoot = made.RightEdge = whole.RightEdge;
                    made.LeftBase = whole.LeftBase;
                    made.RightBase = whole.RightBase;
                    made.bsStyle = whole.bsStyle;
                    made.para.From(whole.para);
                    whole.RightFoot = whole.RightEdge = x;
                    whole.PeakNumber = -1;
                    mpeaks.Insert(mpeaks.IndexOf(whole) + 1, made);
                    break;
                case ManualStyle.Delete:
                    if (ps.Count == 0) return false;
                    foreach (peak p in ps) mpeaks.Remove(p);
                    removedPeaks.AddRange(ps);
                    break;
                case ManualStyle.ForwHorz:
                case ManualStyle.BackHorz:
                    if (ps.Count == 0) return false;
                    foreach (peak p in ps) p.bsStyle = cmd.style == ManualStyle.ForwHorz ? BsStyle.ForwHorz : BsStyle.BackHorz;
                    break;
                case ManualStyle.Name:
                    peak named = null;
                    foreach (peak p in mpeaks)
                        if (p.LeftFootPoint.X <= cmd.TimeA && cmd.TimeA <= p.RightFootPoint.X
                            && (named == null || Math.Abs(p.PeakPoint.X - cmd.TimeA) < Math.Abs(named.PeakPoint.X - cmd.TimeA)))
                            named = p;
                    if (named == null || string.IsNullOrEmpty(cmd.name)) return false;
                    named.name = named.manu_name = cmd.name;
                    ps = new List<peak>() { named };
                    break;
                case ManualStyle.Group:
                    if (ps.Count == 0 || string.IsNullOrEmpty(cmd.name)) return false;
                    Group group = new Group();
                    group.name = cmd.name;
                    group.peaks = ps;
                    groups.Add(group);
                    break;
            }
            if (!Reprocess()) return false;
            if (made != null) addedPeaks.Add(made);
            cmd.result = made != null ? sigvalue(made.height, detector_unit) : ps.Count.ToString();
            return true;
        }

        /// <summary>Measures every manual peak again, shoulders first.</summary>
        private bool Reprocess()
        {
            for (int pass = 0; pass < 2; pass++)
                foreach (peak p in mpeaks)
                {
                    if (p.Shoulder != (pass == 0)) continue;
                    try { if (!p.Process(false)) return false; }
                    catch { return false; }
                }
            return true;
        }

        private int Index(float time)
        {
            return Math.Max(0, Math.Min(smooth.Count - 1, (int)Math.Round(time * Freq60)));
        }

        /// <summary>The manual peak identified as the compound nearest its retention time, or null.</summary>
        public peak RetPeak(U2000.calibrate.Compound cmpd)
        {
            peak found = null;
            foreach (peak p in mpeaks)
                if (p.cmpd == cmpd && (found == null || Math.Abs(p.PeakPoint.X - cmpd.PeakRT) < Math.Abs(found.PeakPoint.X - cmpd.PeakRT)))
                    found = p;
            return found;
        }
        public peak NewPeak(bool positive) { return new peak(this, positive); }
        public bool Contain(peak p) { return p != null && (jpeaks.Contains(p) || mpeaks.Contains(p)); }
        /// <summary>Sample n as a chart point: minutes, smoothed signal.</summary>
        public PointF RetDot(int n) { return new PointF(n / Freq60, smooth[n]); }
        /// <summary>
        /// The highest (lowest for a negative peak) sample from left to right, ends included;
        /// n stays -1 when the span holds no sample.
        /// </summary>
        public PointF RetTB(bool positive, int left, int right, ref int n)
        {
            left = Math.Max(0, left);
            right = Math.Min(smooth.Count - 1, right);
            for (int i = left; i <= right; i++)
                if (n < left || (positive ? smooth[i] > smooth[n] : smooth[i] < smooth[n])) n = i;
            return n < 0 ? new PointF() : RetDot(n);
        }
        public string sigvalue(float v, string unit) { return v.ToString("0.0000") + " " + unit; }
    }

    /// <summary>A blank run whose smoothed signal is subtracted from the sample's.</summary>
    public class Background
    {
        public string file;
        public float freq;
        public List<float> ordinate_values = new List<float>();
        public List<float> smooth = new List<float>();
    }

    public class BaseDot
    {
        public int n;
        public float value;
    }

    /// <summary>
    /// Noise and drift from the stretches of baseline between peaks, cut into windows of
    /// horz_s seconds. A window's noise is its peak-to-peak about its own straight-line fit;
    /// Noise is NoiseScaleFactor times the median of those. BaseDot0 and BaseDot are the mean
    /// level of the first and of the latest window.
    /// </summary>
    public class Window
    {
        public float Noise;
        public BaseDot BaseDot, BaseDot0;
        List<float> buf = new List<float>();
        List<float> pps = new List<float>();
        int first;

        public int Count { get { return pps.Count; } }
        /// <summary>Baseline change per sample from the first window to the latest.</summary>
        public float Slope { get { return BaseDot == null || BaseDot.n == BaseDot0.n ? 0 : (BaseDot.value - BaseDot0.value) / (BaseDot.n - BaseDot0.n); } }

        public void Add(int n, float v, int len, float scale)
        {
            if (buf.Count == 0) first = n;
            buf.Add(v);
            if (buf.Count < len) return;

            float sx = 0, sy = 0, sxy = 0, sxx = 0;
            for (int i = 0; i < buf.Count; i++) { sx += i; sy += buf[i]; sxy += i * buf[i]; sxx += i * i; }
            float k = (buf.Count * sxy - sx * sy) / (buf.Count * sxx - sx * sx);
            float b = (sy - k * sx) / buf.Count;
            float max = float.MinValue, min = float.MaxValue;
            for (int i = 0; i < buf.Count; i++)
            {
                float r = buf[i] - (b + k * i);
                max = Math.Max(max, r);
                min = Math.Min(min, r);
            }
            pps.Add(max - min);
            List<float> sorted = new List<float>(pps);
            sorted.Sort();
            if (pps.Count >= Argument.MinWinNum) Noise = scale * sorted[sorted.Count / 2];

            BaseDot = new BaseDot();
            BaseDot.n = first + buf.Count / 2;
            BaseDot.value = sy / buf.Count;
            if (BaseDot0 == null) BaseDot0 = BaseDot;
            buf.Clear();
        }

        /// <summary>A peak starts: the window being filled is not baseline.</summary>
        public void Discard() { buf.Clear(); }
    }

    public enum BsStyle { General, ForwHorz, BackHorz }

    /// <summary>
    /// Manual commands. Add and Negative make a positive or negative peak from TimeA to TimeB
    /// (the peaks whose apex lies there are replaced); Split drops a line at TimeA; Delete takes
    /// out the peaks whose apex lies in TimeA..TimeB; ForwHorz and BackHorz give those peaks a
    /// horizontal front or back baseline; Name names the peak at TimeA; Group gathers the peaks
    /// of TimeA..TimeB under name.
    /// </summary>
    public enum ManualStyle { Add, Negative, Split, Delete, ForwHorz, BackHorz, Name, Group }

    public class ManuCommand
    {
        public ManualStyle style;
        public float TimeA, TimeB;
        public string name = "";
        /// <summary>What the last execution did (not saved).</summary>
        public string result = "";

        public bool Identical(ManuCommand mc)
        {
            return style == mc.style && TimeA == mc.TimeA && TimeB == mc.TimeB && name == mc.name;
        }
        public ManuCommand Clone()
        {
            return (ManuCommand)MemberwiseClone();
        }
        public void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    style = (ManualStyle)br.ReadInt32();
                    TimeA = br.ReadSingle();
                    TimeB = br.ReadSingle();
                    name = br.ReadString();
                    break;
            }
        }
        public void Write(BinaryWriter bw)
        {
            const int ver = 0;
            bw.Write(ver);
            bw.Write((int)style);
            bw.Write(TimeA);
            bw.Write(TimeB);
            bw.Write(name);
        }
    }

    /// <summary>
    /// Peaks gathered by a Group command. Calculate sums their absolute height, area and amount
    /// (NaN amounts left out) over those that are among the given result peaks, with the share
    /// of each in the totals of all the result peaks.
    /// </summary>
    public class Group
    {
        public string name = "";
        public string u20_name, rpt_title;
        public List<peak> peaks = new List<peak>();
        public float height, area, amount;
        public float heightPer, areaPer, amountPer;

        public void Calculate(peak[] rltPeaks)
        {
            float h = 0, a = 0, m = 0;
            height = area = amount = 0;
            foreach (peak p in rltPeaks)
            {
                float pm = float.IsNaN(p.amount) ? 0 : Math.Abs(p.amount);
                h += Math.Abs(p.height); a += Math.Abs(p.area); m += pm;
                if (!peaks.Contains(p)) continue;
                height += Math.Abs(p.height); area += Math.Abs(p.area); amount += pm;
            }
            heightPer = height * 100 / h;
            areaPer = area * 100 / a;
            amountPer = amount * 100 / m;
        }
    }
}
