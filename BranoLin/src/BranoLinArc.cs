namespace BranoLin
{
    using Common;
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Settings file with lines of the form "Key: value".
    /// </summary>
    public class BranoLinArc : ArcRW
    {
        public string COM = "";

        public override string arc_file
        {
            get
            {
                return (Application.StartupPath + @"\Config\BranoLin.arc");
            }
        }

        public override void Read(string line)
        {
            // Every line goes to the base reader first, then to the keys below.
            base.Read(line);
            string str = "COM:";
            if (line.StartsWith(str))
            {
                this.COM = line.Substring(str.Length).Trim();
            }
            else
            {
                float num;
                str = "ZeroValue0:";
                if (line.StartsWith(str))
                {
                    // An unparsable value leaves the current zero unchanged. The value is parsed
                    // in the current culture, which Write also uses.
                    if (float.TryParse(line.Substring(str.Length).Trim(), out num))
                    {
                        Package.zero0 = num;
                    }
                    // Returns here so a ZeroValue0 line is never tested as ZeroValue1.
                    return;
                }
                str = "ZeroValue1:";
                if (line.StartsWith(str) && float.TryParse(line.Substring(str.Length).Trim(), out num))
                {
                    Package.zero1 = num;
                }
            }
        }

        public override void Write(StreamWriter sw)
        {
            base.Write(sw);
            sw.WriteLine("COM: " + this.COM);
            sw.WriteLine("ZeroValue0: " + Package.zero0);
            sw.WriteLine("ZeroValue1: " + Package.zero1);
        }
    }
}
