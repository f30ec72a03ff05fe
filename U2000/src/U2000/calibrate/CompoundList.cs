using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace U2000.calibrate
{
    public enum CalcuCriteria { China }
    public enum RespStyle { Area, Height, SqrtArea, LnArea, LgArea }
    public enum AmtStyle { Origin, LnOrigin, LgOrigin }
    public enum ResultStyle { GroupRep, Identified, OnlyTargeted }
    /// <summary>Calibration curve: a least-squares line or parabola, or the user's own factors.</summary>
    public enum CurveFit { Linear, Quadratic, Custom }

    public class CompoundList
    {
        public List<Compound> List = new List<Compound>();
        public RespStyle RespStyle = RespStyle.Area;
        public AmtStyle AmtStyle = AmtStyle.Origin;

        /// <summary>The compound whose time window holds rt; of several, the one whose time is nearest.</summary>
        public Compound FindCompound(float rt)
        {
            Compound found = null;
            foreach (Compound c in List)
                if (c.Contains(rt) && (found == null || Math.Abs(c.PeakRT - rt) < Math.Abs(found.PeakRT - rt)))
                    found = c;
            return found;
        }

        public void Read(BinaryReader br)
        {
            switch (br.ReadInt32())
            {
                case 0:
                    int i = Array.IndexOf(Enum.GetNames(typeof(RespStyle)), br.ReadString());
                    RespStyle = (RespStyle)(i >= 0 ? i : 0);
                    i = Array.IndexOf(Enum.GetNames(typeof(AmtStyle)), br.ReadString());
                    AmtStyle = (AmtStyle)(i >= 0 ? i : 0);
                    List.Clear();
                    int cnt = br.ReadInt32();
                    for (int k = 0; k < cnt; k++)
                    {
                        Compound c = new Compound(this);
                        c.Read(br);
                        List.Add(c);
                    }
                    // The internal standards are linked once the whole list is there.
                    foreach (Compound c in List)
                        c.istd = c.istd_no >= 0 && c.istd_no < List.Count ? List[c.istd_no] : null;
                    break;
            }
        }
        public void Write(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(RespStyle.ToString());
            bw.Write(AmtStyle.ToString());
            bw.Write(List.Count);
            foreach (Compound c in List) c.Write(bw);
        }
    }

    public struct FuncPt
    {
        public float responseF, amountF;
        public bool IsValid { get { return !float.IsNaN(responseF) && !float.IsInfinity(responseF) && !float.IsNaN(amountF) && !float.IsInfinity(amountF); } }
    }

    /// <summary>
    /// Least-squares calibration fit of response against amount, inverted to give amounts:
    /// response = Σ factors[i]·amount^i.
    /// </summary>
    public class Func
    {
        public bool ok;
        /// <summary>The user's factors for CurveFit.Custom, factor i for amount^i.</summary>
        public float[] cusFactors = new float[0];
        /// <summary>Correlation coefficient and root mean square residual of the fit over its points.</summary>
        public double corrFactor = double.NaN, residuum = double.NaN;
        public FuncPt[] funcPts = new FuncPt[0];
        public CurveFit curveFit = CurveFit.Linear;
        /// <summary>The curve goes through the origin (no constant term).</summary>
        public bool original;
        public double[] factors = new double[0];
        /// <summary>Display range of the calibration-curve view (amount X, response Y) and the curve's points.</summary>
        public float DisX0, DisX1, DisY0, DisY1;
        public PointF[] DisCurve = new PointF[0];
        public int FuncPtsNum
        {
            get { return funcPts.Length; }
            set { Array.Resize(ref funcPts, value); }
        }

        public double Response(double amount) { return Poly(factors, amount); }
        static double Poly(double[] c, double x)
        {
            double y = 0;
            for (int i = c.Length - 1; i >= 0; i--) y = y * x + c[i];
            return y;
        }

        /// <summary>Fits the curve to funcPts and works out its statistics; ok tells whether it can give amounts.</summary>
        public bool Prepare_FuncPts()
        {
            ok = false;
            corrFactor = residuum = double.NaN;
            int n = FuncPtsNum;
            if (curveFit == CurveFit.Custom)
                factors = Array.ConvertAll(cusFactors, f => (double)f);
            else
            {
                int degree = curveFit == CurveFit.Quadratic ? 2 : 1, first = original ? 1 : 0, m = degree - first + 1;
                if (n < m) return false;
                // Normal equations over the powers first..degree.
                double[,] a = new double[m, m + 1];
                foreach (FuncPt p in funcPts)
                    for (int j = 0; j < m; j++)
                    {
                        for (int k = 0; k < m; k++) a[j, k] += Math.Pow(p.amountF, j + k + 2 * first);
                        a[j, m] += p.responseF * Math.Pow(p.amountF, j + first);
                    }
                double[] x = Solve(a, m);
                if (x == null) return false;
                factors = new double[degree + 1];
                Array.Copy(x, 0, factors, first, m);
            }
            bool slope = false;
            for (int i = 1; i < factors.Length; i++) slope |= factors[i] != 0;
            if (!slope) return false;
            if (n > 0)
            {
                double mean = 0, ssRes = 0, ssTot = 0;
                foreach (FuncPt p in funcPts) mean += p.responseF / n;
                foreach (FuncPt p in funcPts)
                {
                    ssRes += Math.Pow(p.responseF - Response(p.amountF), 2);
                    ssTot += Math.Pow(p.responseF - mean, 2);
                }
                corrFactor = ssTot > 0 ? Math.Sqrt(Math.Max(0, 1 - ssRes / ssTot)) : double.NaN;
                residuum = Math.Sqrt(ssRes / n);
            }
            return ok = true;
        }

        /// <summary>Gauss-Jordan elimination of an m×(m+1) system; null when singular.</summary>
        static double[] Solve(double[,] a, int m)
        {
            for (int c = 0; c < m; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < m; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c])) pivot = r;
                if (a[pivot, c] == 0) return null;
                for (int k = 0; k <= m; k++) { double t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t; }
                for (int r = 0; r < m; r++)
                {
                    if (r == c) continue;
                    double f = a[r, c] / a[c, c];
                    for (int k = c; k <= m; k++) a[r, k] -= f * a[c, k];
                }
            }
            double[] x = new double[m];
            for (int r = 0; r < m; r++) x[r] = a[r, m] / a[r, r];
            return x;
        }

        /// <summary>
        /// The amounts whose response is the given one. A curved calibration answers only on its rising
        /// branches, so a parabola gives at most one amount.
        /// </summary>
        public float[] Calcu_amountF(float response)
        {
            if (!ok) return new float[0];
            double[] c = (double[])factors.Clone();
            c[0] -= response;
            List<double> roots = Roots(c);
            if (factors.Length > 2)
                roots.RemoveAll(x => Poly(Derivative(factors), x) <= 0);
            return roots.ConvertAll(x => (float)x).ToArray();
        }

        static double[] Derivative(double[] c)
        {
            double[] d = new double[Math.Max(c.Length - 1, 0)];
            for (int i = 1; i < c.Length; i++) d[i - 1] = i * c[i];
            return d;
        }

        /// <summary>Real roots of Σ c[i]·x^i: bisection between the roots of its derivative.</summary>
        static List<double> Roots(double[] c)
        {
            List<double> roots = new List<double>();
            int d = c.Length - 1;
            while (d > 0 && c[d] == 0) d--;
            if (d < 1) return roots;
            if (d == 1) { roots.Add(-c[0] / c[1]); return roots; }
            double bound = 1;
            for (int i = 0; i < d; i++) bound = Math.Max(bound, 1 + Math.Abs(c[i] / c[d]));
            List<double> stops = Roots(Derivative(c));
            stops.RemoveAll(x => Math.Abs(x) >= bound);
            stops.Add(-bound);
            stops.Add(bound);
            stops.Sort();
            for (int i = 0; i + 1 < stops.Count; i++)
            {
                double a = stops[i], b = stops[i + 1], fa = Poly(c, a);
                if (fa == 0) { if (!roots.Contains(a)) roots.Add(a); continue; }
                if (fa * Poly(c, b) >= 0) continue;
                for (int k = 0; k < 200 && a < b; k++)
                {
                    double mid = (a + b) / 2;
                    if (mid == a || mid == b) break;
                    if (fa * Poly(c, mid) <= 0) b = mid; else { a = mid; fa = Poly(c, a); }
                }
                roots.Add((a + b) / 2);
            }
            return roots;
        }

        /// <summary>Starts the display range at the origin.</summary>
        public void DisReset() { DisX0 = DisX1 = DisY0 = DisY1 = 0; }
        /// <summary>Widens the display range to hold a level's point.</summary>
        public void DisInclude(float amount, float response)
        {
            DisX0 = Math.Min(DisX0, amount); DisX1 = Math.Max(DisX1, amount);
            DisY0 = Math.Min(DisY0, response); DisY1 = Math.Max(DisY1, response);
        }
        /// <summary>Adds a tenth of the range as margin (a unit when it is empty).</summary>
        public void DisAddMargin()
        {
            float dx = DisX1 - DisX0, dy = DisY1 - DisY0;
            if (dx == 0) dx = 10;
            if (dy == 0) dy = 10;
            DisX0 -= DisX0 < 0 ? dx / 10 : 0; DisX1 += dx / 10;
            DisY0 -= DisY0 < 0 ? dy / 10 : 0; DisY1 += dy / 10;
        }
        /// <summary>The curve's points across the display range (none without a fit).</summary>
        public void DisMakeCurve()
        {
            DisCurve = new PointF[ok ? 101 : 0];
            for (int i = 0; i < DisCurve.Length; i++)
            {
                float x = DisX0 + (DisX1 - DisX0) * i / 100;
                DisCurve[i] = new PointF(x, (float)Response(x));
            }
        }

        public void Read(BinaryReader br)
        {
            switch (br.ReadInt32())
            {
                case 0:
                    int i = Array.IndexOf(Enum.GetNames(typeof(CurveFit)), br.ReadString());
                    curveFit = (CurveFit)(i >= 0 ? i : 0);
                    original = br.ReadBoolean();
                    ok = br.ReadBoolean();
                    factors = new double[br.ReadInt32()];
                    for (int k = 0; k < factors.Length; k++) factors[k] = br.ReadDouble();
                    corrFactor = br.ReadDouble();
                    residuum = br.ReadDouble();
                    break;
            }
        }
        public void Write(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(curveFit.ToString());
            bw.Write(original);
            bw.Write(ok);
            bw.Write(factors.Length);
            foreach (double f in factors) bw.Write(f);
            bw.Write(corrFactor);
            bw.Write(residuum);
        }
    }
}
