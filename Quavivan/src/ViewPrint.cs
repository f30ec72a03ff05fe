/*
 * Holds view and print settings: four section titles, a page setup, whether to show a graph, and
 * the graph's size. As an mPart, it can compare itself with another part, copy from one, and read
 * and write itself on a binary stream. Each override calls the base first, so the base data comes
 * before these fields in the stream.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Common;
using Common.MethodUC;

namespace Quavivan
{
    public class ViewPrint : mPart
    {
        public string SpecCombTitle = "";
        public string CombRltTitle = "";
        public string SummaryTitle = "";
        public string SstTitle = "";
        public RptPage Page = new RptPage();
        public bool ShowGraph = true;
        public SizeF GraphSize = new SizeF(80, 20);

        #region Common

        /// <summary>
        /// Equal only when the base data and every field here match; Page is compared through its
        /// own Identical.
        /// </summary>
        public override bool Identical(mPart part)
        {
            if (!base.Identical(part)) return false;

            ViewPrint vp = part as ViewPrint;
            if (SpecCombTitle != vp.SpecCombTitle) return false;
            if (CombRltTitle != vp.CombRltTitle) return false;
            if (SummaryTitle != vp.SummaryTitle) return false;
            if (SstTitle != vp.SstTitle) return false;
            if (!Page.Identical(vp.Page)) return false;
            if (ShowGraph != vp.ShowGraph) return false;
            if (GraphSize != vp.GraphSize) return false;
            return true;
        }

        /// <summary>
        /// Page is filled from the other part's Page rather than assigned, so the two objects stay
        /// separate.
        /// </summary>
        public override void From(mPart part)
        {
            base.From(part);
            
            ViewPrint vp = part as ViewPrint;
            SpecCombTitle = vp.SpecCombTitle;
            CombRltTitle = vp.CombRltTitle;
            SummaryTitle = vp.SummaryTitle;
            SstTitle = vp.SstTitle;
            Page.From(vp.Page);
            ShowGraph = vp.ShowGraph;
            GraphSize = vp.GraphSize;
        }

        #endregion Common

        #region User control

        public override void Read(BinaryReader br)
        {
            base.Read(br);

            // A version int follows the base data; only version 0 is read, and any other value
            // leaves these fields as they were.
            int ver = br.ReadInt32();
            if (ver == 0)
            {
                SpecCombTitle = br.ReadString();
                CombRltTitle = br.ReadString();
                SummaryTitle = br.ReadString();
                SstTitle = br.ReadString();
                Page.Read(br);
                ShowGraph = br.ReadBoolean();
                // GraphSize is a public field rather than a property, so its Width and Height can
                // be set in place.
                GraphSize.Width = br.ReadSingle();
                GraphSize.Height = br.ReadSingle();
            }
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);

            // Writes version 0 and then the fields in the order Read expects.
            int ver = 0;
            bw.Write(ver);
            bw.Write(SpecCombTitle);
            bw.Write(CombRltTitle);
            bw.Write(SummaryTitle);
            bw.Write(SstTitle);
            Page.Write(bw);
            bw.Write(ShowGraph);
            bw.Write(GraphSize.Width);
            bw.Write(GraphSize.Height);
        }

        #endregion User control
    }
}
