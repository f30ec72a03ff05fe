/*
 * Represents one peak on the smoothed signal of an analyse object and derives its baseline,
 * height, area, widths, amount and column-performance figures. Process is the main path. It fixes
 * the edge and apex points, then createBaseline chooses baseline anchors and fills BaselineValues
 * by one of three styles. Then calculate fills PeakValues and HeightDiffs, removes shoulder peaks,
 * sums height and area and calls CalcuWidth. Positions are sample indices into analyse.smooth,
 * while the per-peak arrays are indexed from LeftFoot, and neighbours come from the analyse's
 * jpeaks or mpeaks list picked by the auto flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using U2000.analysis;
using U2000.calibrate;

namespace U2000.analysis
{
    public class peak : IComparable,IDisposable
    {
        /// <summary>
        /// Short codes a custom formula may name. FieldValue maps each code to a value of this
        /// peak, and a term written as name.Code reads the same value from the first peak in
        /// analyse.mpeaks with that name.
        /// </summary>
        public const string cusStartT = "StT";
        public const string cusEndT = "EdT";
        public const string cusRetainT = "RtT";
        public const string cusArea = "Ara";
        public const string cusHeight = "Hgt";
        public const string cusWidth = "Wth";
        public const string cusHalfW = "HfW";
        public const string cusAmount = "Amt";

        public string name = "";
        /// <summary>
        /// -1 means the apex is not yet known; Process then looks it up between the edges through
        /// RetTB, and calculate may move it to the largest baseline-corrected sample of a single
        /// peak.
        /// </summary>
        public int PeakNumber = -1;//峰顶点   
        public float amount;//含量
        /// <summary>
        /// The feet bound every per-peak array; Extend flags feet outside the edges and Lapped
        /// flags bases outside the feet. createBaseline can pull the bases inward and then clamps
        /// the feet inside them.
        /// </summary>
        public int LeftEdge;//起点；
        public int RightEdge;//终点；
        public int LeftFoot;//起垂点；
        public int RightFoot;//终垂点；
        public int LeftBase;//谷垂点；
        public int RightBase;//终垂点；

        public int BaseLeft;//左基线拟合峰谷点
        public int BaseRight;//右基线拟合峰谷点

        /// <summary>
        /// Head and Tail clear this when analyse no longer contains the referenced peak.
        /// </summary>
        public peak MainPeak = null;//主峰
        public ProgPara para = new ProgPara();//参数；
        /// <summary>
        /// Orders peaks by apex index; an argument that is not a peak makes the cast null and the
        /// access throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.PeakNumber.CompareTo((obj as peak).PeakNumber);
        }
        /// <summary>
        /// Has no body, so the using blocks that wrap peaks taken from the lists leave those peaks
        /// intact and usable.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// BsSingle also requires that the peak is no shoulder. Simplify sets feet and bases equal
        /// to the edges, which makes Extend and Lapped false and Single true.
        /// </summary>
        public bool BsSingle { get { return this.Single && !Shoulder; } }
        public bool Single{get{return !Extend && !Lapped;}}//提示是否单独占据基线区域
        public bool Shoulder{get{return Head || Tail;} }//提示是否肩峰。
        public bool Extend{get{return LeftFoot < LeftEdge || RightEdge < RightFoot;}}//提示是否有拖尾现象。 
        public bool Lapped{get{return LeftBase < LeftFoot || RightFoot < RightBase;}}//提示是否有互垫现象。
        public BsStyle bsStyle = BsStyle.General;
        /// <summary>
        /// CalcuWidth uses style 0 for a plain width at Width0 percent of height and style 1 for a
        /// tangent width at Width1 percent; both are clamped to 5..80, and any other style leaves
        /// width and its points unchanged.
        /// </summary>
        public int WidthStyle = 1;
        public float Width0 = 15;
        public float Width1 = 45;

        protected analyse analyse;
        protected Argument argu;
        /// <summary>
        /// Signed: a negative peak gets negative height and area, and GetRespV takes absolute
        /// values of them.
        /// </summary>
        public float height, area;
        public float width;
        public string u20_name = null;
        public string rpt_title = null;
        public float heightPer, areaPer, amountPer;
        public float cHeightPer, cAreaPer, cAmountPer;
        public string GroupName = null;
        public string manu_name = "";
        public Compound cmpd;
        public List<CusCalcu> customs = new List<CusCalcu>();

        /// <summary>
        /// The Width* points store X as (LeftFoot + array offset) / analyse.Freq60 and Y as a
        /// signal value.
        /// </summary>
        public PointF PeakPoint, LeftEdgePoint, RightEdgePoint, LeftFootPoint, RightFootPoint, LeftBasePoint, RightBasePoint;
        public PointF WidthLeft, WidthRight;
        public PointF WidthLeftBase, WidthRightBase;
        public PointF WidthLeftInnerBottom, WidthLeftInnerTop, WidthRightInnerBottom, WidthRightInnerTop;
        public PointF WidthLeftOuterBottom, WidthLeftOuterTop, WidthRightOuterBottom, WidthRightOuterTop;

        /// <summary>
        /// Parallel arrays over samples LeftFoot..RightFoot, so element 0 is index LeftFoot and the
        /// length is RightFoot - LeftFoot + 1; HeightDiffs is PeakValues minus BaselineValues.
        /// </summary>
        public float[] BaselineValues, PeakValues, HeightDiffs;
        public int PeakOrdinal;

        public bool calib, selected;
        public int rindex, cindex;
        public float pkRT_sec;
        public float S_N, HalfW, Capacity, SymmTail;
        public float Efficiency,EffColL;
        public float Resolution,HETP;

        /// <summary>
        /// Set only by the constructor. It decides whether the extreme sought is a maximum (true)
        /// or a minimum (false), and so flips every comparison in baseline search, height and width
        /// crossings.
        /// </summary>
        private bool isPositive;
        public bool Positive
        {
            get { return isPositive; }
            private set { isPositive = value; }
        }
        /// <summary>
        /// Keeps the analyse whose signal and peak lists this peak reads, plus its argu for the
        /// sampling frequency; the indices stay at their defaults until a caller sets the edges and
        /// runs Process.
        /// </summary>
        public peak(analyse analyse,bool positive)
        {
            this.analyse = analyse;
            this.argu = analyse.argu;
            this.Positive = positive;
        }
        /// <summary>
        /// Smoothed value at an absolute sample index; every baseline and peak array is filled from
        /// it.
        /// </summary>
        private float dot(int index)
        {
            return this.analyse.smooth[index];
        }
        /// <summary>
        /// Reads height and HeightDiffs, so calculate must have filled them first. Crossings come
        /// back from ret_xn as array offsets and are shifted by LeftFoot before dividing by Freq60,
        /// while width itself is an offset difference divided by argu.freq. Example: Width0 = 90 is
        /// clamped to 80, so the crossings are taken at 0.8 of height.
        /// </summary>
        protected void CalcuWidth()
        {
            if (this.WidthStyle == 0)
            {
                float percent = Math.Max(5, Width0);
                percent = Math.Min(percent, 80);
                float fraction = percent / 100;
                PointF l, r;
                this.width = general_width(fraction, out l, out r);
                WidthLeftBase.X = WidthLeft.X = (this.LeftFoot + l.X) / analyse.Freq60;
                WidthLeft.Y = l.Y;
                WidthLeftBase.Y = interpolation(this.BaselineValues, l.X);

                WidthRightBase.X = WidthRight.X = (this.LeftFoot + r.X) / analyse.Freq60;
                WidthRight.Y = r.Y;
                WidthRightBase.Y = interpolation(this.BaselineValues, r.X);

                // Tangent lines belong to style 1; points left from an earlier style-1 pass are
                // cleared so none is drawn.
                WidthLeftInnerBottom = WidthLeftInnerTop = WidthRightInnerBottom = WidthRightInnerTop = PointF.Empty;
                WidthLeftOuterBottom = WidthLeftOuterTop = WidthRightOuterBottom = WidthRightOuterTop = PointF.Empty;
            }
            if (this.WidthStyle == 1)
            {
                float percent = Math.Max(5, Width1);
                percent = Math.Min(percent, 80);
                float fraction = percent / 100;
                // These mark the crossings at the chosen height; the reported width comes from the
                // tangents below.
                this.general_width(fraction, out WidthLeft, out WidthRight);

                WidthLeft.X = (this.LeftFoot + WidthLeft.X) / analyse.Freq60;
                WidthRight.X = (this.LeftFoot + WidthRight.X) / analyse.Freq60;

                // tangent_width also sets the four Inner points, which the rectangle and the
                // tangent lines below read, so it must run first.
                this.width = tangent_width(fraction, out WidthLeftBase, out WidthRightBase);

                // rc gets Y at the largest listed value and a negative Height, so Top is that
                // maximum and Bottom the minimum. Inflate then grows it by 3% of the width at each
                // side and 5% of the height span at each end, so the extended lines reach a little
                // past the outermost points.
                RectangleF rc = new RectangleF();
                rc.X = this.LeftFootPoint.X;
                rc.Width = this.RightFootPoint.X - rc.X;
                rc.Y = gbl.Max(this.PeakPoint.Y, this.WidthLeftInnerBottom.Y, this.WidthLeftInnerTop.Y, this.WidthRightInnerBottom.Y, this.WidthRightInnerTop.Y, this.LeftFootPoint.Y, this.RightFootPoint.Y,this.BaselineValues[0],this.BaselineValues[this.BaselineValues.Length-1]);
                rc.Height = gbl.Min(this.PeakPoint.Y, this.WidthLeftInnerBottom.Y, this.WidthLeftInnerTop.Y, this.WidthRightInnerBottom.Y, this.WidthRightInnerTop.Y, this.LeftFootPoint.Y, this.RightFootPoint.Y, this.BaselineValues[0], this.BaselineValues[this.BaselineValues.Length - 1]) - rc.Y;
                rc.Inflate(0.03F * rc.Width, 0.05F * rc.Height);

                // The right line is passed its top point first, so each Outer point is computed
                // from the Inner point given in the same position.
                tgnt_line(rc, this.WidthLeftInnerBottom, this.WidthLeftInnerTop, out this.WidthLeftOuterBottom, out this.WidthLeftOuterTop);
                tgnt_line(rc, this.WidthRightInnerTop, this.WidthRightInnerBottom, out this.WidthRightOuterTop, out this.WidthRightOuterBottom);
            }
        }
        /// <summary>
        /// Extends the line through w1a and w1b to rc. pa lands on rc.Top when w1a.Y exceeds w1b.Y
        /// and on rc.Bottom otherwise, pb on the other y-edge; pa is moved onto the left side if
        /// its crossing falls left of rc, pb onto the right side if beyond it. Vertical and
        /// horizontal lines are handled first, as k would be infinite or zero. Example: w1a (1,0),
        /// w1b (2,2), Left 0, Right 10, Bottom -1, Top 5 give k = 2, pa (0.5,-1), pb (3.5,5).
        /// </summary>
        private void tgnt_line(RectangleF rc, PointF w1a, PointF w1b, out PointF pa, out PointF pb)
        {
            pa = new PointF();
            pb = new PointF();

            if (w1a.X == w1b.X)
            {
                pb.X = w1a.X; pa.X = w1a.X; pb.Y = rc.Top; pa.Y = rc.Bottom;
                return;
            }
            if (w1a.Y == w1b.Y)
            {
                pb.Y = w1a.Y; pa.Y = w1a.Y; pa.X = rc.Left; pb.X = rc.Right;
                return;
            }

            double k = (w1b.Y - w1a.Y) / (w1b.X - w1a.X);

            float y1 = w1a.Y > w1b.Y ? rc.Top : rc.Bottom;
            float x1 = Convert.ToSingle(w1a.X + (y1 - w1a.Y) / k);
            if (x1 < rc.Left)
            {
                x1 = rc.Left;
                y1 = Convert.ToSingle(w1a.Y + k * (x1 - w1a.X));
            }

            float y2 = w1a.Y > w1b.Y ? rc.Bottom : rc.Top;
            float x2 = Convert.ToSingle(w1a.X + (y2 - w1a.Y) / k);
            if (x2 > rc.Right)
            {
                x2 = rc.Right;
                y2 = Convert.ToSingle(w1a.Y + k * (x2 - w1a.X));
            }

            pa.X = x1; pa.Y = y1;
            pb.X = x2; pb.Y = y2;
        }
        /// <summary>
        /// A leading shoulder: its apex lies after the main peak's LeftFoot and before the main
        /// apex. Reading it can clear MainPeak, so the getter changes state.
        /// </summary>
        public bool Head
        {
            get 
            {
                if (!this.analyse.Contain(this.MainPeak)) MainPeak = null;
                return (this.MainPeak != null && this.MainPeak.LeftFoot < this.PeakNumber && this.PeakNumber < this.MainPeak.PeakNumber); 
            }
        }
        /// <summary>
        /// Trailing mirror of Head: the apex lies between the main apex and the main peak's
        /// RightFoot.
        /// </summary>
        public bool Tail
        {
            get
            {
                if (!this.analyse.Contain(this.MainPeak)) MainPeak = null;
                return (this.MainPeak != null && this.MainPeak.PeakNumber < this.PeakNumber && this.PeakNumber < this.MainPeak.RightFoot);
            }
        }

        /// <summary>
        /// Returns the list neighbours that share exactly this peak's LeftBase and RightBase,
        /// scanning outward only while the run continues and never including this peak. A style of
        /// -1 or lower gives the earlier run, 1 or higher the later run, and 0 both, in list order;
        /// the result is null when this peak is not in the list. Example: equal bases at items 2..5
        /// with this at 4 give [2,3], [5] and [2,3,5].
        /// </summary>
        public peak[] BaseGroup(int style, bool auto)
        {
            List<peak> ps = auto ? analyse.jpeaks : analyse.mpeaks;

            int index = ps.IndexOf(this);
            if (index < 0) return null;

            peak[] c = new peak[0];
            peak[] d = new peak[0];
            if (style <= 0)
            {
                for (int i = index - 1; i >= 0 && i < ps.Count; i--)
                {
                    peak p = ps[i];
                    if (p.LeftBase == this.LeftBase && p.RightBase == this.RightBase)
                        gbl.Append(ref c, p);
                    else
                        break;
                }
                // The backward scan collected the nearest peak first; reversing restores list
                // order.
                Array.Reverse(c);
            }
            if (style >= 0)
            {
                for (int i = index + 1; i < ps.Count; i++)
                {
                    peak p = ps[i];
                    if (p.LeftBase == this.LeftBase && p.RightBase == this.RightBase)
                        gbl.Append(ref d, p);
                    else
                        break;
                }
            }
            if (style == -1) return c;
            if (style == 1) return d;
            for (int i = 0; i < d.Length; i++) gbl.Append(ref c, d[i]);
            return c;
        }
        /// <summary>
        /// Copies indices, baseline style, parameters, results and drawing points from pk and
        /// clones its three arrays, so later writes into one peak's arrays do not reach the other.
        /// name, MainPeak, cmpd, Positive, amount and the performance figures are left as they
        /// were.
        /// </summary>
        public void CopyFrom(peak pk)
        {
            this.PeakNumber = pk.PeakNumber;
            this.LeftEdge = pk.LeftEdge;
            this.RightEdge = pk.RightEdge;
            this.LeftFoot = pk.LeftFoot;
            this.RightFoot = pk.RightFoot;
            this.LeftBase = pk.LeftBase;
            this.RightBase = pk.RightBase;
            this.BaseLeft = pk.BaseLeft;
            this.BaseRight = pk.BaseRight;
            this.para.From(pk.para);

            this.bsStyle = pk.bsStyle;

            this.width = pk.width;
            this.height = pk.height;
            this.area = pk.area;
            
            this.WidthLeft = pk.WidthLeft;
            this.WidthRight = pk.WidthRight;
            this.WidthLeftBase = pk.WidthLeftBase;
            this.WidthRightBase = pk.WidthRightBase;

            this.WidthLeftInnerBottom = pk.WidthLeftInnerBottom;
            this.WidthLeftInnerTop = pk.WidthLeftInnerTop;
            this.WidthRightInnerBottom = pk.WidthRightInnerBottom;
            this.WidthRightInnerTop = pk.WidthRightInnerTop;
            this.WidthLeftOuterBottom = pk.WidthLeftOuterBottom;
            this.WidthLeftOuterTop= pk.WidthLeftOuterTop;
            this.WidthRightOuterBottom= pk.WidthRightOuterBottom;
            this.WidthRightOuterTop= pk.WidthRightOuterTop;

            this.PeakPoint = pk.PeakPoint;
            this.LeftEdgePoint = pk.LeftEdgePoint;
            this.RightEdgePoint = pk.RightEdgePoint;
            this.LeftFootPoint = pk.LeftFootPoint;
            this.RightFootPoint = pk.RightFootPoint;
            this.LeftBasePoint = pk.LeftBasePoint;
            this.RightBasePoint = pk.RightBasePoint;
            this.BaselineValues = (float[])(pk.BaselineValues.Clone());
            this.PeakValues = (float[])(pk.PeakValues.Clone());
            this.HeightDiffs = (float[])(pk.HeightDiffs.Clone());
        }
        /// <summary>
        /// para.Tail takes precedence over para.Hold: 2, then 1, else 0.
        /// </summary>
        public int state { get { return this.para.Tail ? 2 : this.para.Hold ? 1 : 0; } }

        public bool IsOtherISTD
        {
            get
            {
                return this.cmpd != null ? this.cmpd.IsOtherISTD : false;
            }
        }
        /// <summary>
        /// Derives amount from cmpd's calibration function, either from this peak's response or,
        /// when the compound has an internal standard, from the ratio to the first mpeaks peak
        /// assigned that standard. amount stays NaN when the function is not ok, the standard's
        /// peak is missing, its response or amount is not positive, or the function does not return
        /// exactly one solution. Example, Origin: response 200, standard response 100, ratio 2,
        /// function result 0.5 and standard amount 4 give 2.
        /// </summary>
        public void CalcuAmount(RespStyle respStyle, AmtStyle amtStyle)
        {
            // For such a compound, amount is its istdAmount and no calibration is used.
            if (this.IsOtherISTD)
            {
                this.amount = this.cmpd.istdAmount;
                return;
            }

            this.amount = float.NaN;
            if (!cmpd.func.ok) return;
            float resp = GetRespV(respStyle);

            Compound istd = cmpd.istd;


            if (istd == null)
            {
                // Zero or several solutions leave amount NaN.
                float[] vs = cmpd.func.Calcu_amountF(resp);
                if (vs.Length == 1) this.amount = vs[0];
            }
            else
            {
                float istd_amt = -1;
                float istd_resp = -1;
                // GetRespV reads the standard peak's area or height as they stand, so that peak
                // must already be calculated.
                for (int i = 0; i < analyse.mpeaks.Count; i++)
                {
                    using (peak pk = analyse.mpeaks[i])
                    {
                        if (pk.cmpd == istd)
                        {
                            istd_resp = pk.GetRespV(respStyle);
                            switch (amtStyle)
                            {
                                case AmtStyle.Origin: istd_amt = istd.istdAmount; break;
                                // The standard's amount goes into the same log space as the
                                // calibration, where scaling by it is the sum below.
                                case AmtStyle.LnOrigin: istd_amt = (float)Math.Log(istd.istdAmount); break;
                                case AmtStyle.LgOrigin: istd_amt = (float)Math.Log10(istd.istdAmount); break;
                            }
                            break;
                        }
                    }
                }
                if (istd_resp <= 0 || istd.istdAmount <= 0)
                    this.amount = float.NaN;
                else
                {
                    float r = resp / istd_resp;
                    float[] vs = cmpd.func.Calcu_amountF(r);
                    if (vs.Length == 1) this.amount = amtStyle == AmtStyle.Origin ? istd_amt * vs[0] : istd_amt + vs[0];
                }
            }
            if (float.IsNaN(this.amount)) return;

            // Returns a log-space result to a plain amount. Example, LgOrigin: standard amount 100
            // gives 2, a function result of 0.3 makes 2.3, and 10^2.3 is about 199.5.
            switch (amtStyle)
            {
                case AmtStyle.Origin:

                    break;
                case AmtStyle.LnOrigin:
                    this.amount = (float)Math.Pow(Math.E, this.amount);
                    break;
                case AmtStyle.LgOrigin:
                    this.amount = (float)Math.Pow(10, this.amount);
                    break;
            }
        }
        /// <summary>
        /// Uses absolute area or height, so negative peaks give positive responses; a zero area
        /// gives negative infinity for the log styles, and an unmatched style falls back to area.
        /// </summary>
        private float GetRespV(RespStyle style)
        {
            if (this.cmpd == null) return float.NaN;
            switch (style)
            {
                case RespStyle.Area: return Math.Abs(this.area);
                case RespStyle.Height: return Math.Abs(this.height);
                case RespStyle.SqrtArea: return (float)Math.Sqrt(Math.Abs(area));
                case RespStyle.LnArea: return (float)Math.Log(Math.Abs(area));
                case RespStyle.LgArea: return (float)Math.Log10(Math.Abs(area));
            }
            return Math.Abs(this.area);
        }

        /// <summary>
        /// Collapsing feet and bases onto the edges limits the baseline search to the edges and
        /// makes the peak Single; the result is Process's.
        /// </summary>
        public bool Simplify(bool auto)
        {
            this.LeftBase = this.LeftFoot = this.LeftEdge;
            this.RightBase = this.RightFoot = this.RightEdge;
            if (!Process(auto)) return false;
            return true;
        }
        /// <summary>
        /// Order matters: RetTB writes the apex index through ref, and createBaseline may move feet
        /// and bases, so their points are read only afterwards. Returns false without running
        /// calculate when no apex is found or no baseline can be built.
        /// </summary>
        public bool Process(bool auto)
        {
            this.LeftEdgePoint = analyse.RetDot(this.LeftEdge);
            this.RightEdgePoint = analyse.RetDot(this.RightEdge);

            if (this.PeakNumber == -1)
                this.PeakPoint = analyse.RetTB(this.Positive, this.LeftEdge, this.RightEdge, ref PeakNumber);

            if (this.PeakNumber != -1 && this.createBaseline(auto))
            {
                this.LeftFootPoint = analyse.RetDot(this.LeftFoot);
                this.RightFootPoint = analyse.RetDot(this.RightFoot);
                this.LeftBasePoint = analyse.RetDot(this.LeftBase);
                this.RightBasePoint = analyse.RetDot(this.RightBase);
                this.calculate(auto);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Picks the anchors BaseLeft and BaseRight, may pull LeftBase and RightBase inward, clamps
        /// the feet inside the bases and fills BaselineValues over LeftFoot..RightFoot. General
        /// draws a chord between two anchors; ForwHorz and BackHorz draw a level from the lowest
        /// sample (highest for a negative peak) before or after the apex. Returns false only when a
        /// horizontal style finds no anchor.
        /// </summary>
        private bool createBaseline(bool auto)
        {

            List<peak> ps = auto ? analyse.jpeaks : analyse.mpeaks;
            int index = ps.IndexOf(this);
            float slope;

            int x0, x1;
            float y0, y1;
            float ky;

            switch (this.bsStyle)
            {
                // Each pass takes the left point whose line to the right anchor leaves every
                // scanned left sample on or above it (below for a negative peak), then the
                // matching right point from that left point, and stops when neither anchor moves.
                // Example: values [1,0,3,9,4,2,2] at 0..6, apex 3: the anchors start at 2 and 4,
                // the first pass moves them to 1 and 6, and the second keeps them.
                case BsStyle.General:
                    this.BaseLeft = PeakNumber - 1;
                    this.BaseRight = PeakNumber + 1;
                    while (true)
                    {
                        slope = Positive ? float.MaxValue : float.MinValue;
                        x0 = this.BaseLeft;
                        x1 = this.BaseRight;
                        y1 = this.dot(this.BaseRight);
                        for (int i = this.BaseLeft; i >= this.LeftBase; i--)
                        {
                            y0 = this.dot(i);
                            ky = (y0 - y1) / (this.BaseRight - i);
                            if ((Positive && ky < slope) || (!Positive && ky > slope))
                            {
                                slope = ky;
                                x0 = i;
                            }
                        }
                        slope = Positive ? float.MaxValue : float.MinValue;
                        y0 = this.dot(x0);
                        for (int i = this.BaseRight; i <= this.RightBase; i++)
                        {
                            y1 = this.dot(i);
                            ky = (y1 - y0) / (i - x0);
                            if ((Positive && ky < slope) || (!Positive && ky > slope))
                            {
                                slope = ky;
                                x1 = i;
                            }
                        }

                        if (x0 == this.BaseLeft && x1 == this.BaseRight) break;

                        this.BaseLeft = x0;
                        this.BaseRight = x1;
                    }

                    // Scanning this peak and then earlier ones, LeftBase becomes the LeftEdge of
                    // the first peak whose apex lies after the anchor and whose edge is at or
                    // before it. It becomes the anchor itself once a peak with its apex at or
                    // before the anchor is reached, and stays unchanged if the scan runs out.
                    if (this.LeftBase < this.BaseLeft && index >= 0)
                    {
                        for (int i = index; i >= 0; i--)
                        {
                            using (peak pk = ps[i])
                            {
                                if (this.BaseLeft < pk.PeakNumber)//前峰
                                {
                                    if (pk.LeftEdge <= this.BaseLeft)
                                    {
                                        this.LeftBase = pk.LeftEdge; break;
                                    }
                                }
                                else
                                {
                                    this.LeftBase = this.BaseLeft; break;
                                }
                            }
                        }
                    }
                    // Mirror for the right anchor, scanning this peak and then later ones and
                    // using RightEdge.
                    if (this.BaseRight < this.RightBase && index >= 0)
                    {
                        for (int i = index; i < ps.Count; i++)
                        {
                            using (peak p = ps[i])
                            {
                                if (p.PeakNumber < this.BaseRight)//后峰
                                {
                                    if (this.BaseRight <= p.RightEdge)
                                    {
                                        this.RightBase = p.RightEdge; break;
                                    }
                                }
                                else
                                {
                                    this.RightBase = this.BaseRight; break;
                                }
                            }
                        }
                    }

                    // Feet are pulled inside the possibly moved bases, so the arrays never cover
                    // samples beyond them.
                    if (this.LeftFoot < this.LeftBase) this.LeftFoot = this.LeftBase;
                    if (this.RightBase < this.RightFoot) this.RightFoot = this.RightBase;


                    // Outside the anchors the baseline is the raw signal.
                    this.BaselineValues = new float[RightFoot - LeftFoot + 1];
                    for (int i = this.LeftFoot; i <= this.BaseLeft; i++) this.BaselineValues[i - this.LeftFoot] = this.dot(i);
                    for (int i = this.BaseRight; i <= this.RightFoot; i++) this.BaselineValues[i - this.LeftFoot] = this.dot(i);

                    // Between the anchors it is the chord: in the example, anchors 1 (value 0) and
                    // 6 (value 2) give a slope of 0.4, so index 3 gets 0.8. first and last clip
                    // the chord to the feet.
                    float leftY = dot(BaseLeft), rightY = dot(BaseRight);
                    float chordSlope = (rightY - leftY) / (BaseRight - BaseLeft);
                    int first = Math.Max(LeftFoot, BaseLeft + 1);
                    int last = Math.Min(RightFoot, BaseRight - 1);
                    for (int i = first; i <= last; i++)
                        BaselineValues[i - LeftFoot] = leftY + chordSlope * (i - BaseLeft);

                    break;
                // The strict comparison keeps the earliest sample on ties; BaseRight is simply
                // RightFoot here.
                case BsStyle.ForwHorz://水平前基线：降
                    float level = Positive ? float.MaxValue : float.MinValue;
                    BaseLeft = -1;
                    BaseRight = RightFoot;
                    for (int i = this.LeftBase; i < PeakNumber; i++)//只与降有关,　没降就拉直到终点。
                    {
                        y0 = dot(i);

                        bool beyond = false;
                        if (Positive && y0 < level) beyond = true;
                        if (!Positive && y0 > level) beyond = true;
                        if (beyond)
                        {
                            level = y0;
                            BaseLeft = i;
                        }
                    }
                    if (this.BaseLeft == -1)//本来应该不可能的。这里仅作保护作用。
                        return false;

                    if (LeftBase < BaseLeft && index >= 0)//后移
                    {
                        for (int i = index; i >= 0; i--)
                        {
                            using (peak p = ps[i])
                            {
                                if (BaseLeft < p.PeakNumber)//前峰
                                {
                                    if (p.LeftEdge <= BaseLeft)
                                    {
                                        this.LeftBase = p.LeftEdge;
                                        break;
                                    }
                                }
                                else
                                {
                                    this.LeftBase = BaseLeft;
                                    break;
                                }
                            }
                        }
                    }
                    // Only the left side is adjusted in this style; RightFoot and RightBase stay
                    // as given.
                    if (this.LeftFoot < this.LeftBase) this.LeftFoot = this.LeftBase;

                    this.BaselineValues = new float[this.RightFoot - this.LeftFoot + 1];
                    for (int i = LeftFoot; i <= BaseLeft; i++)
                        this.BaselineValues[i - LeftFoot] = dot(i);

                    // After the anchor the baseline holds the level but never crosses the signal.
                    // For a positive peak with level 2, a signal of 1.5 gives 1.5 and a signal of
                    // 7 gives 2.
                    for (int i = Math.Max(LeftFoot, BaseLeft + 1); i <= this.RightFoot; i++)
                    {
                        if (Positive) BaselineValues[i - LeftFoot] = dot(i) > level ? level : dot(i);
                        if (!Positive) BaselineValues[i - LeftFoot] = dot(i) < level ? level : dot(i);
                    }
                    break;
                // Mirror of ForwHorz from the right: the scan runs from RightBase down to just
                // after the apex, so ties keep the latest sample, and LeftFoot and LeftBase stay
                // as given.
                case BsStyle.BackHorz://水平后基线：升
                    level = Positive ? float.MaxValue : float.MinValue;
                    BaseLeft = this.LeftFoot;
                    BaseRight = -1;
                    for (int i = this.RightBase; i > this.PeakNumber; i--)//只与升有关,　没升就拉直到原点。
                    {
                        y0 = dot(i);

                        bool beyond = false;
                        if (Positive && y0 < level) beyond = true;
                        if (!Positive && y0 > level) beyond = true;
                        if (beyond)
                        {
                            level = y0;
                            BaseRight = i;
                        }
                    }
                    if (BaseRight == -1)
                        return false;

                    if (BaseRight < RightBase && index >= 0)//前移
                    {
                        for (int i = index; i < ps.Count; i++)
                        {
                            using (peak pk = ps[i])
                            {
                                if (pk.PeakNumber < BaseRight)//后峰
                                {
                                    if (BaseRight <= pk.RightEdge)
                                    {
                                        RightBase = pk.RightEdge;
                                        break;
                                    }
                                }
                                else
                                {
                                    this.RightBase = this.BaseRight;
                                    break;
                                }
                            }
                        }
                    }
                    if (this.RightBase < this.RightFoot) this.RightFoot = this.RightBase;

                    this.BaselineValues = new float[this.RightFoot - this.LeftFoot + 1];

                    // Up to BaseRight - 1, clipped to RightFoot, the baseline is the level capped
                    // by the signal. From BaseRight on it is the raw signal, and that loop is
                    // empty when the anchor lies past RightFoot.
                    for (int i = this.LeftFoot; i <= Math.Min(RightFoot, BaseRight - 1); i++)
                    {
                        if (Positive) BaselineValues[i - LeftFoot] = dot(i) > level ? level : dot(i);
                        if (!Positive) BaselineValues[i - LeftFoot] = dot(i) < level ? level : dot(i);
                    }
                    for (int i = BaseRight; i <= RightFoot; i++)
                        BaselineValues[i - LeftFoot] = dot(i);

                    break;
            }
            return true;
        }
        /// <summary>
        /// Relies on createBaseline having sized BaselineValues for the current feet. area is 1000
        /// times the sum of the differences divided by argu.freq; for example, differences summing
        /// 50 at freq 20 give 2500.
        /// </summary>
        private void calculate(bool auto)
        {
            Array.Resize(ref this.PeakValues, this.BaselineValues.Length);
            for (int i = this.LeftFoot; i <= this.RightFoot; i++) this.PeakValues[i - LeftFoot] = this.dot(i);

            //尾随峰的
            if (this.Extend)
            {
                // The neighbours directly before this peak that are its Head shoulders, and those
                // directly after that are its Tail shoulders, have their own baselines written
                // into this peak's PeakValues, so their part above that line is not counted here.
                // Each shoulder's BaselineValues must already be built and lie within this peak's
                // feet; a shoulder that itself has Extend throws.
                List<peak> ps = auto ? analyse.jpeaks : analyse.mpeaks;
                int index = ps.IndexOf(this);
                // A peak missing from the list leaves here before HeightDiffs, height, area and
                // widths are recomputed.
                if (index < 0) return;
                for (int i = index - 1; i >= 0 && i < ps.Count; i--)
                {
                    using (peak pk = ps[i])
                    {
                        if (pk.MainPeak == this && pk.Head)
                        {
                            if (pk.Extend)
                                throw new Exception("Extend.Shoulder   pkN:" + pk.PeakNumber);

                            for (int j = pk.LeftFoot; j <= pk.RightFoot; j++) this.PeakValues[j - LeftFoot] = pk.ret_base(j);
                        }
                        else
                            break;
                    }
                }
                for (int i = index + 1; i < ps.Count; i++)
                {
                    using (peak pk = ps[i])
                    {
                        if (pk.MainPeak == this && pk.Tail)
                        {
                            if (pk.Extend)
                                throw new Exception("Extend.Shoulder   pkN:" + pk.PeakNumber);
                            for (int j = pk.LeftFoot; j <= pk.RightFoot; j++) this.PeakValues[j - LeftFoot] = pk.ret_base(j);
                        }
                        else
                            break;
                    }
                }
            }
            Array.Resize(ref this.HeightDiffs, this.BaselineValues.Length);
            for (int i = 0; i < this.HeightDiffs.Length; i++) this.HeightDiffs[i] = this.PeakValues[i] - this.BaselineValues[i];

            float sum = 0, diff;
            int apex = -1;
            // Starting at the opposite extreme lets the first ordinary difference replace it; apex
            // keeps the first index holding the extreme.
            this.height = this.Positive ? float.MinValue : float.MaxValue;
            for (int i = this.LeftFoot; i <= this.RightFoot; i++)
            {
                diff = this.PeakValues[i - LeftFoot] - this.BaselineValues[i - LeftFoot];
                if ((this.Positive && diff > this.height) || (!this.Positive && diff < this.height))
                {
                    this.height = diff;
                    apex = i;
                }
                sum += diff;
            }
            this.area = 1000 * sum / this.argu.freq;

            // Only a single peak moves its apex to the largest baseline-corrected sample;
            // shoulders and lapped peaks keep theirs.
            if (this.Single)
                this.PeakPoint = this.analyse.RetDot(this.PeakNumber = apex);

            this.CalcuWidth();

        }
        /// <summary>
        /// Valid only for absolute indices LeftFoot..RightFoot.
        /// </summary>
        private float ret_base(int index)
        {
            return this.BaselineValues[index - this.LeftFoot];
        }
        /// <summary>
        /// height_percent is a fraction of height (0.5 for half height). Example: crossings at
        /// offsets 12.5 and 32.5 with freq 10 give 2. l and r stay as array offsets.
        /// </summary>
        protected float general_width(float height_percent, out PointF l, out PointF r)
        {
            l = this.ret_xn(true, height_percent);
            r = this.ret_xn(false, height_percent);
            return (r.X - l.X) / this.argu.freq;
        }
        /// <summary>
        /// Measures between the points where lines through two crossings on each flank reach zero
        /// height. The crossings are taken 0.05 below and above the clamped fraction (0.40 and 0.50
        /// for 0.45), and the slope is extended outward from the lower one. Example, left flank:
        /// difference 40 at offset 10 and 50 at 12 give slope 5 and distance 8, so al is 2.
        /// </summary>
        private float tangent_width(float height_percent, out PointF l, out PointF r)
        {
            float fraction = Math.Max(0.05f, height_percent);
            fraction = Math.Min(0.95f, fraction);
            float lower = fraction - 0.05f;
            float upper = fraction + 0.05f;

            float al = 0f, ar = 0f;
            PointF a = this.ret_xn(true, lower);
            PointF b = this.ret_xn(true, upper);
            // Both levels can give the same offset, for instance when the first sample already
            // exceeds them; with no slope, the crossing itself is used.
            if (a.X == b.X)
                al = a.X;
            else
            {
                double k = this.interpolation(this.HeightDiffs, b.X) - this.interpolation(this.HeightDiffs, a.X);
                double k0 = k / (b.X - a.X);
                double dx = Math.Abs(this.interpolation(this.HeightDiffs, a.X) / k0);
                al = a.X - Convert.ToSingle(dx);
            }
            this.WidthLeftInnerBottom.X = (this.LeftFoot + a.X) / this.analyse.Freq60;
            this.WidthLeftInnerBottom.Y = a.Y;
            this.WidthLeftInnerTop.X = (this.LeftFoot + b.X) / this.analyse.Freq60;
            this.WidthLeftInnerTop.Y = b.Y;

            PointF c = this.ret_xn(false, lower);
            PointF e = this.ret_xn(false, upper);
            if (c.X == e.X)
                ar = c.X;
            else
            {
                double k = this.interpolation(this.HeightDiffs, e.X) - this.interpolation(this.HeightDiffs, c.X);
                // dx is taken as an absolute value, so the right zero point never lies before c
                // whatever the slope's sign.
                double k0 = k / (c.X - e.X);
                double dx = Math.Abs(this.interpolation(this.HeightDiffs, c.X) / k0);
                ar = c.X + Convert.ToSingle(dx);
            }
            this.WidthRightInnerBottom.X = (this.LeftFoot + c.X) / this.analyse.Freq60;
            this.WidthRightInnerBottom.Y = c.Y;
            this.WidthRightInnerTop.X = (this.LeftFoot + e.X) / this.analyse.Freq60;
            this.WidthRightInnerTop.Y = e.Y;

            // Clipping keeps the baseline lookups below inside BaselineValues.
            al = Math.Max(0, al);
            ar = Math.Min(this.BaselineValues.Length - 1, ar);

            l = new PointF();
            r = new PointF();
            l.X = (this.LeftFoot + al) / this.analyse.Freq60;
            l.Y = this.interpolation(this.BaselineValues, al);

            r.X = (this.LeftFoot + ar) / this.analyse.Freq60;
            r.Y = this.interpolation(this.BaselineValues, ar);

            return (ar - al) / this.argu.freq;
        }
        /// <summary>
        /// Scans HeightDiffs from the left end forward or the right end backward for the first
        /// place it reaches height * height_percent, returning X as a fractional array offset. An
        /// exact hit returns that sample. A sample already past the level can only be the first one
        /// scanned and gets Y as baseline plus level. Otherwise the crossing between two neighbours
        /// is interpolated, and a level never reached throws.
        /// </summary>
        private PointF ret_xn(bool left, float height_percent)
        {
            PointF th = new PointF();
            th.X = float.MaxValue; th.Y = float.MaxValue;

            float height = this.height * height_percent;

            for (int i = left ? 0 : this.BaselineValues.Length - 1; left ? i < this.BaselineValues.Length : i >= 0; i += left ? 1 : -1)
            {
                if (this.HeightDiffs[i] == height)
                {
                    th.X = i;
                    th.Y = this.interpolation(this.PeakValues, i);
                    return th;
                }
                if ((Positive && this.HeightDiffs[i] > height) || (!Positive && HeightDiffs[i] < height))
                {
                    th.X = i;
                    th.Y = this.BaselineValues[i] + height;
                    return th;
                }
                int j = -1;
                // j is set inside the test to the neighbouring sample. Example: differences 30 at
                // offset 4 and 70 at 5 with level 50 give X = 4 + 20/40 = 4.5.
                if ((this.Positive && left && this.HeightDiffs[i] < height && height < HeightDiffs[j = i + 1])
                    || (this.Positive && !left && this.HeightDiffs[j = i - 1] > height && height > HeightDiffs[i])
                    || (!this.Positive && left && this.HeightDiffs[i] > height && height > HeightDiffs[j = i + 1])
                    || (!this.Positive && !left && HeightDiffs[j = i - 1] < height && height < HeightDiffs[i]))
                {
                    int low = Math.Min(i, j);
                    int high = Math.Max(i, j);
                    th.X = low + (height - HeightDiffs[low]) / (HeightDiffs[high] - HeightDiffs[low]);
                    th.Y = this.interpolation(this.PeakValues, th.X);
                    return th;
                }
            }
            throw new Exception("没找到xn点.pkN: " + this.PeakNumber);
        }
        /// <summary>
        /// At or past the last index the value at the integer part is returned unchanged. Example:
        /// fs[2] = 4, fs[3] = 8 and index 2.25 give 5.
        /// </summary>
        private float interpolation(float[] fs, float index)
        {
            if (float.IsInfinity(index)) return float.NaN;
            int i = (int)index;
            return i + 1 < fs.Length ? fs[i] + (index - i) * (fs[i + 1] - fs[i]) : fs[i];
        }

        /// <summary>
        /// Reads the previous mpeaks peak's pkRT_sec, HalfW and width, so peaks must be handled in
        /// list order; the first peak gets NaN Resolution. An efficiency rule other than 0, 1 or 2
        /// leaves Efficiency as it was.
        /// </summary>
        public void WidthAndPerform(int efficiency, int resolution, float clmUT, float clmLength)
        {
            this.CalcuWidth();
            PointF l, r;
            this.HalfW = this.general_width(0.5f, out l, out r);

            float noise = this.analyse.window.Noise;

            // Zero noise gives NaN instead of an infinite ratio.
            this.S_N = noise == 0 ? float.NaN : 2 * this.height / noise;
            this.Capacity = (this.PeakPoint.X - clmUT) / clmUT;

            float width5 = general_width(0.05f, out l, out r);
            float leftTime = (LeftFoot + l.X) / this.argu.freq;

            // SymmTail divides the width at 5% height by twice the front part, the distance from
            // the left 5% crossing to the apex time; for example, width5 3 and front 1.2 give
            // 1.25.
            this.pkRT_sec = this.PeakPoint.X * 60;
            float front = this.pkRT_sec - leftTime;
            this.SymmTail = width5 / (front + front);

            switch (efficiency)
            {
                // Example for rule 0: retention 300 and HalfW 6 give 5.545 * 2500 = 13862.5.
                case 0://E. P. 
                    this.Efficiency = Convert.ToSingle(5.545 * Math.Pow(this.pkRT_sec / this.HalfW, 2));
                    break;
                case 1://Yinglang and Debaobi
                    this.Efficiency = Convert.ToSingle(16 * Math.Pow(this.pkRT_sec / this.width, 2));
                    break;
                case 2://USP
                    this.Efficiency = Convert.ToSingle(5.55 * Math.Pow(this.pkRT_sec / this.HalfW, 2));
                    break;
            }
            this.HETP = clmLength / this.Efficiency;
            this.EffColL = this.Efficiency * 1000.0f / clmLength;


            int i = this.analyse.mpeaks.IndexOf(this);
            if (i == 0)
            {
                this.Resolution = float.NaN;
                return;
            }
            peak previous = analyse.mpeaks[i - 1];
            // Example for rule 0: a retention gap of 30 and half widths 6 and 6 give 1.18 * 30 /
            // 12 = 2.95. Other rule values leave Resolution unchanged.
            switch (resolution)
            {
                case 0:
                    this.Resolution = 1.18f * (this.pkRT_sec - previous.pkRT_sec) / (previous.HalfW + this.HalfW);
                    break;
                case 1:
                    this.Resolution = 2f * (this.pkRT_sec - previous.pkRT_sec) / (previous.width + this.width);
                    break;
            }
        }

        /// <summary>
        /// The first custom result with this header wins; CalcuCus must have filled customs.
        /// </summary>
        public float RetCustom(string header)
        {
            for (int i = 0; i < this.customs.Count; i++)
                if (this.customs[i].header == header) return this.customs[i].value;
            return float.NaN;
        }
        /// <summary>
        /// Clones the definitions in order, so customs[i] matches calcus[i]. Any exception while
        /// evaluating, such as an unknown name or an unclosed parenthesis, leaves that value NaN.
        /// </summary>
        public bool CalcuCus(List<CusCalcu> calcus)
        {
            this.customs.Clear();
            for (int i = 0; i < calcus.Count; i++)
            {
                this.customs.Add(calcus[i].Clone());
                try
                {
                    this.customs[i].value = this.CalcuCusFormula(calcus[i].formula);
                }
                catch
                {
                    this.customs[i].value = float.NaN;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the last '(' and the first ')' after it, evaluates the text between and splices in
        /// '#' plus the result in fixed-point form, repeating until no '(' is left. Example:
        /// 2*(3+4) becomes 2*#7.00 when the culture uses two decimals, then 14. The '#' lets
        /// Evaluate tell a substituted negative result from a subtraction.
        /// </summary>
        private float CalcuCusFormula(string formula)
        {
            if (string.IsNullOrEmpty(formula)) return float.NaN;

            string m = formula;
            int open = 0, close = 0;
            while (open != -1)
            {
                open = m.LastIndexOf('(');
                if (open != -1)//仍然有 ( )
                {
                    string after = m.Substring(open + 1);
                    close = after.IndexOf(')');
                    string inner = after.Substring(0, close);
                    m = m.Substring(0, open) + "#" + this.Evaluate(inner).ToString("F") + m.Substring(open + close + 2);
                }
            }
            return this.Evaluate(m);
        }
        /// <summary>
        /// Splits at the last occurrence of the first operator present in the order +, -, *, /, √,
        /// so equal operators group from the left: 8-2-1 becomes (8-2) and 1. A '-' at the start
        /// negates the rest. What remains is a '#' number, a field term or a number parsed by
        /// Convert.ToSingle.
        /// </summary>
        private float Evaluate(string formula)
        {
            formula = formula.Trim();
            int i = formula.LastIndexOf("+");
            if (i != -1)
            {
                return this.Evaluate(formula.Substring(0, i)) + this.Evaluate(formula.Substring(i + 1));
            }
            for (i = formula.Length - 1; i > 0; i--)//不从0开始找了，因为这不是负号。
            {
                i = formula.LastIndexOf('-', i - 1);
                if (i == -1) break;
                if (i == 0) return -this.Evaluate(formula.Substring(1));//'-'在0的位置。加个负号。
                if (formula.Substring(i - 1, 1) != "#")
                    return this.Evaluate(formula.Substring(0, i)) - this.Evaluate(formula.Substring(i + 1));
            }
            i = formula.LastIndexOf('*');
            if (i != -1)
            {
                return this.Evaluate(formula.Substring(0, i)) * this.Evaluate(formula.Substring(i + 1));
            }
            i = formula.LastIndexOf('/');
            if (i != -1)
            {
                return this.Evaluate(formula.Substring(0, i)) / this.Evaluate(formula.Substring(i + 1));
            }
            i = formula.LastIndexOf('√');
            if (i != -1)
            {
                return (float)Math.Sqrt(this.Evaluate(formula.Substring(i + 1)));
            }

            // '#' marks a value spliced in by CalcuCusFormula; '-#' is a negated one.
            if (formula.StartsWith("#")) return Convert.ToSingle(formula.Substring(1));
            if (formula.StartsWith("-#")) return -Convert.ToSingle(formula.Substring(2));

            float v;
            if (FieldValue(formula, out v))
                return v;

            return Convert.ToSingle(formula);
        }
        /// <summary>
        /// A bare code reads this peak, while name.Code reads the first mpeaks peak with that name.
        /// A plain decimal such as 3.5 also contains a dot, so it is first tried as field 5 of a
        /// peak named 3 and reaches number parsing when that fails. More than one dot, an unknown
        /// name or an unknown code returns false.
        /// </summary>
        private bool FieldValue(string txt, out float v)
        {
            v = 0;
            if (txt.Contains("."))
            {
                string[] ts = txt.Split(new char[] { '.' });
                if (ts.Length != 2) return false;
                for (int i = 0; i < this.analyse.mpeaks.Count; i++)
                {
                    using (peak p = this.analyse.mpeaks[i])
                    {
                        if (p.name == ts[0])
                            return p.FieldValue(ts[1], out v);
                    }
                }
                return false;
            }

            switch (txt)
            {
                case cusStartT: v = this.LeftFootPoint.X; break;
                case cusEndT: v = this.RightFootPoint.X; break;
                case cusRetainT: v = this.PeakPoint.X; break;
                case cusArea: v = this.area; break;
                case cusHeight: v = this.height; break;
                case cusWidth: v = this.width; break;
                case cusHalfW: v = this.HalfW; break;
                case cusAmount: v = this.amount; break;
                default: return false;
            }
            return true;
        }
    }

}
