/*
 * Runs system suitability checks for a set of compounds and saves their settings in binary form.
 * SstCmpds.Calculate passes the shared result-column list to each compound. Each compound runs its
 * own results. Each result reads one column value from that compound's peak in every U20, then
 * works out the mean and RSD%. It tests them against optional limits, and the compound combines
 * its results into one verdict. Read and Write share a version-0 layout: the result columns come
 * first, then the compounds, and each result stores only its column name and three limits.
 */
using System;
using System.IO;
using Common;
using Common.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common.MethodUC;

namespace Quavivan
{
    /// <summary>
    /// 系统适用性
    /// 对于一组峰值计算得到的值，为一个Result
    /// 对于一个化合物，有多个Result数组
    /// </summary>
    public class SstCmpds
    {

        /// <summary>
        /// ResultCIs goes to every result so each one can check whether its column is currently
        /// visible.
        /// </summary>
        public void Calculate(U20[] u20s, U20 cur)
        {
            for (int i = 0; i < Cmpds.Count; i++) Cmpds[i].Calculate(ResultCIs,u20s, cur);
        }
        /// <summary>
        /// 增加新化合物
        /// </summary>
        /// <param name="compound"></param>
        /// <returns></returns>
        public SstCmpd AppendCompound(string compound)
        {
            // Names are matched exactly, so a compound with the same name is reused rather than
            // added a second time.
            for (int i = 0; i < Cmpds.Count; i++) if (Cmpds[i].Name == compound) return Cmpds[i];
            SstCmpd sst = new SstCmpd();
            sst.Name = compound;
            Cmpds.Add(sst);
            return sst;
        }
        /// <summary>
        /// 读入
        /// </summary>
        /// <param name="br"></param>

        public void Read(BinaryReader br)
        {
            // Only format version 0 is handled; any other version reads nothing more and leaves
            // both lists as they were.
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    ResultCIs.Clear();
                    int cnt = br.ReadInt32();
                    for (int i = 0; i < cnt; i++)
                    {
                        gvColumnItem ci = new gvColumnItem();
                        ci.Read(br);
                        ResultCIs.Add(ci);
                    }
                    Cmpds.Clear();
                    cnt = br.ReadInt32();
                    for (int i = 0; i < cnt; i++)
                    {
                        SstCmpd sst = new SstCmpd();
                        sst.Read(br);
                        Cmpds.Add(sst);
                    }
                    break;
            }
        }
        /// <summary>
        /// 写出
        /// </summary>
        /// <param name="bw"></param>
        public void Write(BinaryWriter bw)
        {
            // The version tag and the order of writes must match what Read expects in case 0.
            bw.Write(0);
            bw.Write(ResultCIs.Count);
            for (int i = 0; i < ResultCIs.Count; i++) ResultCIs[i].Write(bw);
            bw.Write(Cmpds.Count);
            for (int i = 0; i < Cmpds.Count; i++) Cmpds[i].Write(bw);
        }
        /// <summary>
        /// 计算结果列 , 包括化合物名称、SAP/SDP1/SDP2中选的一条
        /// </summary>
        public List<gvColumnItem> ResultCIs = new List<gvColumnItem>();

        /// <summary>
        /// 化合物列表
        /// </summary>
        public List<SstCmpd> Cmpds = new List<SstCmpd>();
    }

    /// <summary>
    /// 化合物结果
    /// </summary>
    public class SstCmpd
    {
        public List<PrintPart> pps;
        /// <summary>
        /// 化合物名称
        /// </summary>
        public string Name = "";

        /// <summary>
        /// 建立的结果
        /// </summary>
        public List<SstResult> results = new List<SstResult>();
        /// <summary>
        /// A check mark means pass and a cross means fail; a question mark means not yet
        /// calculated, or that no result reached a verdict.
        /// </summary>
        public object Mark
        {
            get
            {
                if (result == 1) return "√";
                if (result == -1) return "×";
                return "?";
            }
        }

        public SstResult RetResult(string name)
        {
            for (int i = 0; i < results.Count; i++) if (results[i].ClmName == name) return results[i];
            return null;
        }
        public int result = 0;

        /// <summary>
        /// A fail beats everything else: one -1 makes the compound -1. Otherwise a single 1 makes
        /// it 1. If every result stays 0, for example because its column is hidden or it has no
        /// values, the compound stays 0. Example: {0,1,-1} gives -1, and {0,1} gives 1.
        /// </summary>
        public void Calculate(List<gvColumnItem> cis, U20[] u20s, U20 cur)
        {
            for (int i = 0; i < results.Count; i++) results[i].Calculate(Name,cis, u20s, cur);
            result = 0;
            for (int i = 0; i < results.Count; i++) if (results[i].result == -1)
                {
                    result = -1;
                    break;
                }
            if (result == 0) for (int i = 0; i < results.Count; i++) if (results[i].result == 1) { result = 1; return; }
        }
        public void Read(BinaryReader br)
        {
            Name = br.ReadString();

            results.Clear();
            int cnt = br.ReadInt32();
            for (int i = 0; i < cnt; i++)
            {
                SstResult sr = new SstResult();
                sr.Read(br);
                results.Add(sr);
            }
        }
        public void Write(BinaryWriter bw)
        {
            bw.Write(Name);

            bw.Write(results.Count);
            for (int i = 0; i < results.Count; i++) results[i].Write(bw);
        }
    }
    /// <summary>
    /// 单个结果
    /// </summary>
    public class SstResult
    {
        /// <summary>
        /// 指定峰值名称
        /// </summary>
        public string ClmName="";


        /// <summary>
        /// 上量值
        /// </summary>
        public float upperL = float.NaN;
        /// <summary>
        /// 下量值
        /// </summary>
        public float lowerL = float.NaN;
        /// <summary>
        /// RSD%最大值
        /// </summary>
        public float rsdperL = float.NaN;

        /// <summary>
        /// 计算得到的 平均值
        /// </summary>
        public float mean = float.NaN;
        /// <summary>
        /// 计算得到的rsd%
        /// </summary>
        public float rsdper = float.NaN;

        /// <summary>
        /// True when a range limit or the RSD% limit is set; a NaN limit counts as not set.
        /// </summary>
        public bool IsValid { get { return !(float.IsNaN(upperL) && float.IsNaN(lowerL)) || !float.IsNaN(rsdperL); } }
        /// <summary>
        /// 该组值
        /// </summary>
        public List<float> values = new List<float>();

        
        /// <summary>
        /// 每组计算后的值
        /// </summary>
        public int result=0;
        public object Mark
        {
            get
            {
                // Unlike the compound's Mark, an undecided result shows nothing instead of a
                // question mark.
                if (result == 1) return "√"; if (result == -1) return "×"; return null;
                
            }
        }
        /// <summary>
        /// These are set only at the end of Calculate; the two colour properties read them.
        /// </summary>
        bool UpLow, RsdPer;
        public Color UpLowColor
        {
            get
            {
                // Blue means no range limit is set; otherwise black means the mean fell inside the
                // range and red means it did not.
                if (!(float.IsNaN(upperL) && float.IsNaN(lowerL))) return UpLow ? Color.Black : Color.Red;
                return  Color.Blue;
            }
        }
        public Color RsdPerColor
        {
            get
            {
                return float.IsNaN(rsdperL) ? Color.Blue : RsdPer ? Color.Black  : Color.Red ;
            }
        }

        public void Calculate(string peak, List<gvColumnItem> cis,U20[] u20s, U20 cur)
        {
            // Clearing first means each early return leaves values empty, mean NaN and result 0.
            values.Clear();mean = rsdper = float.NaN;result = 0;
            // Only a column that is listed and hidden stops the calculation; a column missing from
            // cis is still calculated.
            for (int i = 0; i < cis.Count; i++) if (cis[i].clm_name == ClmName)
                {
                    if (!cis[i].visible) return;
                }
            for (int iu = 0; iu < u20s.Length; iu++)
            {
                U20 u20 = u20s[iu];
                // Each U20 adds exactly one entry, which is NaN when it has no peak with this name
                // or the value is not a float, so values lines up with u20s.
                U2000.analysis.peak pk = u20.RetPeak(peak);
                float v = float.NaN;
                if (pk != null)
                {
                    string header = null;
                    if (ClmName.StartsWith("clmCustom"))
                    {
                        List<U2000.analysis.CusCalcu> cusCalcus = cur.method.Calculate.D.CusCalcus;
                        // Only the last character of the name is used as a 1-based index, so
                        // "clmCustom3" selects cusCalcus[2].
                        string s = ClmName.Substring(ClmName.Length - 1);
                        header = cusCalcus[int.Parse(s) - 1].header;
                    }
                    object pkResult = ItgResultUC.pk_result(pk, false, ClmName, header);
                    if (pkResult is float) v = (float)pkResult;
                }
                values.Add(v);
            }
            // NaN entries are left out of both the count and the sum.
            double sum = 0; int cnt = 0;
            for (int i = 0; i < values.Count; i++)
                if (!float.IsNaN(values[i]))
                {
                    sum += values[i]; cnt++;
                }
            if (cnt == 0) return;
            mean = Convert.ToSingle(  sum / cnt);
            if(cnt>1)
            {
                //标准差
                sum = 0;
                for(int i=0;i<values.Count ;i++)
                    if (!float.IsNaN(values[i])) sum += Math.Pow( values[i]-mean,2);
                // Sample standard deviation (divided by n-1), then RSD% = 100·sd/mean. Example: 9,
                // 10, 11 gives mean 10, squared deviations summing to 2, sd 1, and RSD% 10.
                double sd = Math.Sqrt(sum / (cnt-1));
                rsdper = 100f * Convert.ToSingle(sd / mean);
            }
            // Both bounds are inclusive, and a NaN bound leaves that side open.
            bool up = float.IsNaN(upperL) || mean <= upperL;
            bool lw = float.IsNaN(lowerL) ||mean >= lowerL;
            UpLow = up && lw;
            // With a single value there is no RSD% to test, so only the range decides.
            RsdPer = float.IsNaN(rsdperL)|| cnt==1 || rsdper <= rsdperL;
            // A result passes only when both the range test and the RSD% test pass; any value that
            // reaches this line gives 1 or -1.
            result = UpLow && RsdPer ? 1 : -1;
        }

        /// <summary>
        /// 读入
        /// </summary>
        /// <param name="br"></param>
        public void Read(BinaryReader br)
        {
            ClmName = br.ReadString();
            // The lower limit is read before the upper one to match Write; the computed values,
            // mean and RSD% are not stored.
            lowerL = br.ReadSingle();
            upperL = br.ReadSingle();
            rsdperL = br.ReadSingle();
        }
        /// <summary>
        /// 写出
        /// </summary>
        /// <param name="bw"></param>
        public void Write(BinaryWriter bw)
        {
            bw.Write(ClmName);
            bw.Write(lowerL);
            bw.Write(upperL);
            bw.Write(rsdperL);
        }
    }
}
