using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common.Data;
using U2000.analysis;

namespace Common.MethodUC
{
    /// <summary>The editor of the integration settings, with the chromatogram (or scan) viewer and the result grid.</summary>
    public class ItgResultUC : mPartUC
    {
        public DisU20UC u20play = new DisU20UC();
        public DisW20UC w20play = new DisW20UC();
        public DataGridView gvItgGlobal = new DataGridView();
        public DataGridView gvItgTimeProg = new DataGridView();
        public DataGridView gvItgManual = new DataGridView();
        public DataGridView gvResult = new DataGridView();
        protected Splitter splitter1 = new Splitter();
        protected Panel panel1 = new Panel();
        protected Panel panel2 = new Panel();
        protected Panel panel5 = new Panel();
        /// <summary>The default result columns a new method starts with.</summary>
        public List<gvColumnItem> DftResultCIs = new List<gvColumnItem>();

        /// <summary>Shows u20play (true) or w20play (false).</summary>
        public bool ShowU20Play
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public void ShowResult(U20 u20)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The value of a result column for a peak: a boxed float for numbers. combined selects the
        /// shares over all runs (c...Per); customHeader is the header of a custom calculation.
        /// </summary>
        public static object pk_result(peak pk, bool combined, string clmName, string customHeader)
        {
            throw new NotImplementedException();
        }

        /// <summary>The value of a result column for a group over the given peaks.</summary>
        public static object gp_result(Group group, bool combined, string clmName, peak[] rltPks)
        {
            throw new NotImplementedException();
        }

        protected override bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
