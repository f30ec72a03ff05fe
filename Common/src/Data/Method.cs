/*
 * Holds a chromatogram's processing method as six parts and runs each whole-method operation part
 * by part in Parts order: compare, copy, read and write. Changes flattens both methods into (item,
 * value) text pairs by reflection and diffs them into audit items. CompoundsPart, CalculatePart
 * and ItgResultPart extend mPart with their own data. Each of their overrides runs the base step
 * first and then handles its data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using Common.MethodUC;
using U2000.analysis;
using U2000.calibrate;

namespace Common.Data
{
    /// <summary>
    /// The processing method of a chromatogram (.MTD): one part per editor page. The .MTD layout is
    /// an Int32 version (0) and then each part's own block, in the order of Parts.
    /// </summary>
    public class Method
    {
        public InsConfigPart InsConfig = new InsConfigPart();
        public CompoundsPart Compounds = new CompoundsPart();
        public CalculatePart Calculate = new CalculatePart();
        public ItgResultPart ItgResult = new ItgResultPart();
        public GraphOpt GraphOpt = new GraphOpt();
        public ReportEdit ReportEdit = new ReportEdit();

        /// <summary>
        /// Built anew from the fields on each access; this order is the .MTD block order and the
        /// pairing order for Identical and From, so moving a part here changes the file layout.
        /// </summary>
        mPart[] Parts { get { return new mPart[] { InsConfig, Compounds, Calculate, ItgResult, GraphOpt, ReportEdit }; } }

        /// <summary>A part was adopted since the flag was last cleared.</summary>
        public bool AdoptChanged
        {
            // True if any one part carries the flag; the setter writes the same value to all six.
            get { foreach (mPart p in Parts) if (p.AdoptChanged) return true; return false; }
            set { foreach (mPart p in Parts) p.AdoptChanged = value; }
        }

        /// <summary>The integration, compounds or calculation were adopted since the flags were cleared.</summary>
        public bool IccChanged
        {
            get { return ItgResult.AdoptChanged || Compounds.AdoptChanged || Calculate.AdoptChanged; }
        }

        public bool Identical(Method method)
        {
            mPart[] a = Parts, b = method.Parts;
            // Parts are paired by position, which works because both arrays are built in the same
            // fixed order.
            for (int i = 0; i < a.Length; i++) if (!a[i].Identical(b[i])) return false;
            return true;
        }

        public void From(Method method)
        {
            mPart[] a = Parts, b = method.Parts;
            for (int i = 0; i < a.Length; i++) a[i].From(b[i]);
        }

        /// <summary>One audit item (item, old value, new value) per setting that newer changes.</summary>
        public List<AuditItem> Changes(Method newer)
        {
            // E.g. old {A:1, B:2} and new {A:1, C:3} give C "" to 3, then B 2 to "".
            List<string[]> olds = Settings(), news = newer.Settings();
            Dictionary<string, string> left = new Dictionary<string, string>();
            // Keys carry 1-based indices, so each is unique; a repeated key would keep the later
            // value.
            foreach (string[] s in olds) left[s[0]] = s[1];
            List<AuditItem> ais = new List<AuditItem>();
            foreach (string[] s in news)
            {
                string oldv;
                // A key found in both is removed from left, so only keys that old alone has remain
                // for the loop below; a key that is new counts as changed from "", so a new empty
                // setting makes no item.
                if (left.TryGetValue(s[0], out oldv)) left.Remove(s[0]); else oldv = "";
                if (oldv != s[1]) ais.Add(new AuditItem { item = s[0], oldv = oldv, newv = s[1] });
            }
            // Settings newer no longer has, such as those of a removed compound.
            foreach (string[] s in olds)
                if (left.ContainsKey(s[0]) && s[1] != "") ais.Add(new AuditItem { item = s[0], oldv = s[1], newv = "" });
            return ais;
        }

        /// <summary>Each setting the parts compare, as (item, value) in a fixed order.</summary>
        List<string[]> Settings()
        {
            List<string[]> s = new List<string[]>();
            string p = Txts.Common.InsConfig;
            InsConfig.Snap();
            // Each block goes in as Base64 of its bytes, keyed by its 1-based place and its name,
            // so any byte change shows as a new value.
            for (int i = 0; i < InsConfig.blocks.Count; i++)
                s.Add(new string[] { p + "[" + (i + 1) + "]" + InsConfig.names[i], Convert.ToBase64String(InsConfig.blocks[i]) });

            p = Txts.Compounds.Compounds;
            CompoundList cl = Compounds.D;
            Fields(s, p, cl, "RespStyle", "AmtStyle");
            // Compound keys nest their 1-based place, e.g. prefix[2].levels[1][3].area for the
            // third dot of the first level of the second compound.
            for (int i = 0; i < cl.List.Count; i++)
            {
                Compound c = cl.List[i];
                string q = p + "[" + (i + 1) + "]";
                Fields(s, q, c, "name", "PeakRT", "timeWidth", "color", "IstdNo", "istdAmount", "cusFactors");
                Fields(s, q + ".func", c.func, "curveFit", "original");
                for (int j = 0; j < c.levels.Count; j++)
                {
                    string r = q + ".levels[" + (j + 1) + "]";
                    Fields(s, r, c.levels[j], "amount", "manu", "used", "unit");
                    for (int k = 0; k < c.levels[j].dots.Count; k++)
                        Fields(s, r + "[" + (k + 1) + "]", c.levels[j].dots[k], "file", "area", "height");
                }
            }

            p = Txts.Calculate.Calculate;
            Calcu cu = Calculate.D;
            Fields(s, p, cu, "Criteria", "WidthStyle", "Width0", "Width1", "EfficiencyStyle", "ResolutionStyle", "UncalStyle",
                "UncalFactor", "UseAmtScale", "AmtScaleF", "ScaleUnit", "UnretainT", "ColumnL", "HideInternal", "ResultStyle");
            for (int i = 0; i < cu.CusCalcus.Count; i++)
                Fields(s, p + ".CusCalcus[" + (i + 1) + "]", cu.CusCalcus[i], "header", "formula");

            p = Txts.ItgResult.ItgResult;
            Integral it = ItgResult.D;
            Fields(s, p, it, "MinWidth", "MinHeight", "SampleAmount", "MinArea", "LockTime", "AutoWidthT", "Drift", "Negtive", "DeductBkgnd");
            for (int i = 0; i < it.ProgParas.Count; i++)
                Fields(s, p + ".ProgParas[" + (i + 1) + "]", it.ProgParas[i],
                    "TimeA", "TimeB", "MinWidth", "MinHeight", "Drift", "MinArea", "Negtive", "Lock", "Tail", "Hold");
            for (int i = 0; i < it.ManuCommands.Count; i++)
                Fields(s, p + ".ManuCommands[" + (i + 1) + "]", it.ManuCommands[i], "style", "TimeA", "TimeB", "name");
            for (int i = 0; i < ItgResult.Result.Count; i++)
                Fields(s, p + ".Result[" + (i + 1) + "]", ItgResult.Result[i], ItgResultPart.ColumnFields);

            p = Txts.GraphOpt.GraphOpt;
            for (int i = 0; i < GraphOpt.Colors.Length; i++)
                s.Add(new string[] { p + ".Colors[" + (i + 1) + "]", Text(GraphOpt.Colors[i]) });
            Fields(s, p, GraphOpt, "Offset", "AuxiCurrent");

            p = Txts.ReportEdit.ReportEdit;
            RptPage page = ReportEdit.Page;
            // Every public instance field of the page is compared, found by reflection, so a new
            // public field joins the audit without a change here.
            Fields(s, p + ".Page", page, Array.ConvertAll(page.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance), f => f.Name));
            Fields(s, p, ReportEdit, "Audit");
            return s;
        }

        /// <summary>Adds the named fields or properties of o, each as prefix.name and its text.</summary>
        static void Fields(List<string[]> s, string prefix, object o, params string[] names)
        {
            Type t = o.GetType();
            foreach (string n in names)
            {
                // Each name is tried as a public field first and then as a public property of o's
                // runtime type; it must be one of the two.
                FieldInfo f = t.GetField(n);
                object v = f != null ? f.GetValue(o) : t.GetProperty(n).GetValue(o, null);
                s.Add(new string[] { prefix + "." + n, Text(v) });
            }
        }

        /// <summary>A setting as audit text; a colour is "ColorArgb: &lt;int&gt;".</summary>
        static string Text(object v)
        {
            // A colour becomes its ARGB integer, so colours equal in value compare equal as text.
            if (v is Color) return "ColorArgb: " + ((Color)v).ToArgb();
            Font f = v as Font;
            if (f != null) return f.Name + ", " + f.Size.ToString(CultureInfo.InvariantCulture) + ", " + f.Style;
            IFormattable fm = v as IFormattable;
            // Numbers use the invariant culture, so 1.5 stays "1.5" in any locale; a null value
            // gives "" through Convert.ToString, the same as a missing setting.
            return fm != null ? fm.ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(v);
        }

        public void MtdRead(BinaryReader br)
        {
            int ver = br.ReadInt32();
            // Any version other than 0 throws before a part is read.
            if (ver != 0) throw new InvalidDataException(U2000.txts.U2000.ParseFail + ver);
            foreach (mPart p in Parts) p.Read(br);
        }

        public void MtdWrite(BinaryWriter bw)
        {
            bw.Write(0);
            foreach (mPart p in Parts) p.Write(bw);
        }
    }

    /// <summary>The compound table and calibration of a method.</summary>
    public class CompoundsPart : mPart
    {
        public CompoundList D = new CompoundList();

        public override bool Identical(mPart part)
        {
            if (!base.Identical(part)) return false;
            CompoundList d = (part as CompoundsPart).D;
            // Counts are compared before the pairwise loop, so the loop never runs past the
            // shorter list.
            if (D.RespStyle != d.RespStyle || D.AmtStyle != d.AmtStyle || D.List.Count != d.List.Count) return false;
            for (int i = 0; i < D.List.Count; i++) if (!D.List[i].Identical(d.List[i])) return false;
            return true;
        }

        public override void From(mPart part)
        {
            base.From(part);
            CompoundList d = (part as CompoundsPart).D;
            D.RespStyle = d.RespStyle;
            D.AmtStyle = d.AmtStyle;
            D.List.Clear();
            foreach (Compound c in d.List)
            {
                // Each copy is created for this list and then filled from the source compound.
                Compound n = new Compound(D);
                n.From(c);
                D.List.Add(n);
            }
            // Compound.From leaves the internal standard, which is linked by its place in the list.
            for (int i = 0; i < d.List.Count; i++)
            {
                // IstdNo is a place in the source list, and the copies were added in the same
                // order, so the same index names the matching copy here; a negative number means
                // no internal standard.
                int k = d.List[i].IstdNo;
                D.List[i].istd = k >= 0 ? D.List[k] : null;
            }
            // The curves are worked out again from the copied levels.
            Fit();
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            D.Read(br);
            // Read ends with Fit as From does, so both ways of loading leave each compound's curve
            // worked out.
            Fit();
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            D.Write(bw);
        }

        /// <summary>Works out each compound's calibration curve from its levels.</summary>
        void Fit()
        {
            foreach (Compound c in D.List)
            {
                // Every compound is prepared with the list's response and amount styles before its
                // points and final step.
                c.Init(D.RespStyle, D.AmtStyle);
                c.Fill_FuncPts();
                c.FinalProc();
            }
        }
    }

    /// <summary>The calculation settings of a method.</summary>
    public class CalculatePart : mPart
    {
        public Calcu D = new Calcu();
        /// <summary>The named peaks of the chromatogram shown, offered by the Calculate page.</summary>
        public List<string> CurNames = new List<string>();

        public override bool Identical(mPart part)
        {
            return base.Identical(part) && D.Identical((part as CalculatePart).D);
        }

        public override void From(mPart part)
        {
            base.From(part);
            CalculatePart cp = part as CalculatePart;
            D.From(cp.D);
            // A new list, so the two parts never share one.
            CurNames = new List<string>(cp.CurNames);
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            D.Read(br);
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            D.Write(bw);
        }
    }

    /// <summary>The integration settings and result columns of a method.</summary>
    public class ItgResultPart : mPart
    {
        public Integral D = new Integral();
        public List<gvColumnItem> Result = new List<gvColumnItem>();
        /// <summary>The settings of a result column that the method keeps.</summary>
        internal static readonly string[] ColumnFields = { "clm_name", "header", "align", "visible", "width", "format" };

        public override bool Identical(mPart part)
        {
            if (!base.Identical(part)) return false;
            ItgResultPart ir = part as ItgResultPart;
            if (!D.Identical(ir.D) || Result.Count != ir.Result.Count) return false;
            for (int i = 0; i < Result.Count; i++)
                foreach (string n in ColumnFields)
                {
                    FieldInfo f = typeof(gvColumnItem).GetField(n);
                    // object.Equals compares boxed values by value, so equal numbers or texts in
                    // two columns match.
                    if (!Equals(f.GetValue(Result[i]), f.GetValue(ir.Result[i]))) return false;
                }
            return true;
        }

        public override void From(mPart part)
        {
            base.From(part);
            ItgResultPart ir = part as ItgResultPart;
            D.From(ir.D);
            // Each column is cloned so the copy shares no column object with the source.
            Result = ir.Result.ConvertAll(c => c.Clone());
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            // A per-part version: only 0 is understood, and for any other value nothing more of
            // this part is read and D and Result keep their values.
            switch (br.ReadInt32())
            {
                case 0:
                    D.Read(br);
                    Result.Clear();
                    int n = br.ReadInt32();
                    for (int i = 0; i < n; i++)
                    {
                        gvColumnItem ci = new gvColumnItem();
                        ci.Read(br);
                        Result.Add(ci);
                    }
                    break;
            }
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            // Writes the version 0 that Read expects before the integration data and the columns.
            bw.Write(0);
            D.Write(bw);
            bw.Write(Result.Count);
            foreach (gvColumnItem ci in Result) ci.Write(bw);
        }
    }
}
