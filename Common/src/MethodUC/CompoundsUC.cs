using System;
using System.Windows.Forms;
using Common.UserMgr;

namespace Common.MethodUC
{
    /// <summary>The editor of the compound table and calibration levels.</summary>
    public class CompoundsUC : mPartUC
    {
        public User login;
        public DataGridView gvCmpds = new DataGridView();
        public DataGridView gvCalibLevels = new DataGridView();

        protected override bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
