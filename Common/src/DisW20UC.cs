using System;
using System.Windows.Forms;
using Common.Data;
using Common.Display;

namespace Common
{
    /// <summary>The wavelength-scan viewer: a W20Dis in picbox and the sensor box.</summary>
    public class DisW20UC : UserControl
    {
        public DisPicBox picbox = new DisPicBox { dis = new W20Dis() };
        public TextBox tbSensor = new TextBox();

        /// <summary>The sensor the absorbances are computed against (tbSensor).</summary>
        public int Sensor { get { throw new NotImplementedException(); } }
        public W20[] AllW20s { get { throw new NotImplementedException(); } }

        public void AppendW20(params W20[] w20s)
        {
            throw new NotImplementedException();
        }

        public void DeleteW20(W20 w20)
        {
            throw new NotImplementedException();
        }

        public void SetSignal(W20 w20, string unit)
        {
            throw new NotImplementedException();
        }
    }
}
