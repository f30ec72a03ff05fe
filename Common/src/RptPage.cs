using System;
using System.Drawing;
using System.IO;

namespace Common
{
    /// <summary>The page settings of a report: paper, margins, fonts and whether the system block is printed.</summary>
    public class RptPage
    {
        /// <summary>The paper size, an index into the list RptPageUC.InitPaperSize prepares.</summary>
        public int SizeStyle;
        public Font TitleFont;
        public Font ValueFont;
        public bool SysInfo;

        public bool Identical(RptPage page)
        {
            throw new NotImplementedException();
        }

        public void From(RptPage page)
        {
            throw new NotImplementedException();
        }

        public void Read(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public void Write(BinaryWriter bw)
        {
            throw new NotImplementedException();
        }
    }
}
