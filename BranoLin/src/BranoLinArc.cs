/*
 * Persists the serial port name and the two zero offsets kept in Package's static fields, one
 * "Key: value" line each, in BranoLin.arc under the Config folder beside the executable. Read
 * handles one line at a time after the base class has seen it. Write adds these three lines after
 * the base output.
 */
namespace BranoLin
{
    using Common;
    using System;
    using System.IO;
    using System.Windows.Forms;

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
            base.Read(line);
            string key = "COM:";
            if (line.StartsWith(key))
            {
                this.COM = line.Substring(key.Length).Trim();
            }
            else
            {
                float value;
                key = "ZeroValue0:";
                if (line.StartsWith(key))
                {
                    // A value that fails to parse leaves the current offset unchanged.
                    // float.ToString in Write and TryParse here both use the current culture, so
                    // saved values read back the same way.
                    if (float.TryParse(line.Substring(key.Length).Trim(), out value))
                    {
                        Package.zero0 = value;
                    }
                    return;
                }
                key = "ZeroValue1:";
                if (line.StartsWith(key) && float.TryParse(line.Substring(key.Length).Trim(), out value))
                {
                    Package.zero1 = value;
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
