using System.Linq;
using System.Windows.Forms;
using Common.Data;
using Common.Display;

namespace Common
{
    /// <summary>The wavelength-scan viewer: a W20Dis in picbox and the sensor box above it.</summary>
    public class DisW20UC : UserControl
    {
        public DisPicBox picbox = new DisPicBox { dis = new W20Dis() };
        public TextBox tbSensor = new TextBox { Text = "20", Width = 60, Dock = DockStyle.Right };
        int sensor = 20;

        public DisW20UC()
        {
            picbox.Dock = DockStyle.Fill;
            Panel top = new Panel { Dock = DockStyle.Top, Height = tbSensor.Height + 4 };
            top.Controls.Add(tbSensor);
            Controls.Add(picbox);
            Controls.Add(top);
            // A new sensor gives the scans shown their absorbances against it.
            tbSensor.Leave += (s, e) =>
            {
                foreach (W20 w20 in AllW20s) w20.CreateAbsorbs(Sensor);
                picbox.dis.Must = true;
                picbox.Invalidate();
            };
        }

        /// <summary>The sensor the absorbances are computed against (tbSensor); text that is no number leaves the last one.</summary>
        public int Sensor
        {
            get
            {
                int v;
                if (int.TryParse(tbSensor.Text.Trim(), out v)) sensor = v;
                return sensor;
            }
        }

        public W20[] AllW20s { get { return Enumerable.Range(0, picbox.dis.Count).Select(i => picbox.dis[i] as W20).ToArray(); } }

        public void AppendW20(params W20[] w20s)
        {
            if (w20s == null) return;
            foreach (W20 w20 in w20s) picbox.dis.AddItem(w20);
            picbox.Invalidate();
        }

        public void DeleteW20(W20 w20)
        {
            picbox.dis.RemoveItem(w20);
            picbox.Invalidate();
        }

        /// <summary>Shows the absorbance of w20 in unit (null: none).</summary>
        public void SetSignal(W20 w20, string unit)
        {
            picbox.dis.yUnit = unit ?? "";
            picbox.Invalidate();
        }
    }
}
