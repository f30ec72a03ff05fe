using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quavivan
{
    public partial class MainFm
    {
        /// <summary>The printable table parts of a result grid (combined results, summary) on the report's margin.</summary>
        private List<Common.Data.PrintPart> get_pps1(Graphics g, Font font, DataGridView gv)
        {
            throw new NotImplementedException();
        }

        /// <summary>The printable system-suitability table of compound cmpdn of evaluate.sstCmpds.</summary>
        private List<Common.Data.PrintPart> get_ppsSST(Graphics g, Font font)
        {
            throw new NotImplementedException();
        }
    }
}
