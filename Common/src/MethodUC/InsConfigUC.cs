using System;
using System.Windows.Forms;
using Common.ICtrls;

namespace Common.MethodUC
{
    /// <summary>The instrument configuration page: one tab per control of the instrument.</summary>
    public class InsConfigUC : mPartUC
    {
        public TabControl tcInsConfig = new TabControl();
        /// <summary>The seconds after a change of state during which triggers are refused.</summary>
        public int SecuritySeconds;
        /// <summary>The image indices of the tabs by kind of control.</summary>
        public int idxSampler, idxManage, idxOther, idxDetector, idxNotify, idxResult;

        public void OnInstruStateChanged(InstruState oldState, InstruState newState)
        {
            throw new NotImplementedException();
        }

        public void InitImageList()
        {
            throw new NotImplementedException();
        }

        protected override bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
