using System;
using System.Windows.Forms;
using Common.Data;
using Common.Display;

namespace Common
{
    /// <summary>The chromatogram viewer: a U20Dis in picbox, its signal label and the noise and drift label.</summary>
    public class DisU20UC : UserControl
    {
        public DisPicBox picbox = new DisPicBox { dis = new U20Dis() };
        public Label lbNoiseDrift = new Label();
        /// <summary>The noise and drift label may be shown.</summary>
        public bool lbNoiseDrift_CanShow;

        public U20 CurU20 { get { throw new NotImplementedException(); } }
        public U20[] AllU20s { get { throw new NotImplementedException(); } }
        public int ListCount { get { throw new NotImplementedException(); } }

        public U20 RetU20(int index)
        {
            throw new NotImplementedException();
        }

        public void AppendU20(params U20[] u20s)
        {
            throw new NotImplementedException();
        }

        public void DeleteU20(U20 u20)
        {
            throw new NotImplementedException();
        }

        public void ClearU20s()
        {
            throw new NotImplementedException();
        }

        /// <summary>Shows the signal of u20 in unit (null: its own detector unit).</summary>
        public void SetSignal(U20 u20, string unit)
        {
            throw new NotImplementedException();
        }
    }
}
