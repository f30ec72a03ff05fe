/*
 * Keeps the card's settings in a line-based config file under the application folder. It stores
 * the IP address and both channel zero offsets, writing them after the base class's lines and
 * reading them back one line at a time by prefix.
 */
using System;
using Common;
using System.Windows.Forms;
using System.IO;

namespace SzNetCard
{
    public class SzNetCardArc : ArcRW
    {
        /// <summary>
        /// Address used when the file has no IP line.
        /// </summary>
        public string IP = "192.168.1.200";

        /// <summary>
        /// 规定按行分开的文件方式,为父类规定 要保存写什么 和读什么
        /// </summary>
        public override string arc_file
        {
            get { return Application.StartupPath + "\\Config\\SzNetCard.arc"; }
        }

        /// <summary>
        /// 写规定格式的文件流
        /// </summary>
        /// <param name="sw"></param>
        public override void Write(System.IO.StreamWriter sw)
        {
            base.Write(sw);

            // Write adds a space after each key, and Read trims it away again; float formatting
            // and parsing both follow the current culture.
            sw.WriteLine("IP: " + IP);
            sw.WriteLine("ZeroValue0: " + Package.zero0);
            sw.WriteLine("ZeroValue1: " + Package.zero1);
        }

        /// <summary>
        /// 读取规定格式的文件流
        /// </summary>
        /// <param name="line"></param>
        public override void Read(string line)
        {
            // Each line is offered to the base class first and then matched by its key; a zero
            // line that does not parse as a float leaves the current offset unchanged.
            base.Read(line);

            string key = "IP:";
            if (line.StartsWith(key))
            {
                IP = line.Substring(key.Length).Trim();
                return;
            }
            key = "ZeroValue0:";
            if (line.StartsWith(key))
            {
                float f;
                if(float.TryParse(line.Substring(key.Length).Trim(),out f))
                    Package.zero0 = f;
                return;
            }

            key = "ZeroValue1:";
            if (line.StartsWith(key))
            {
                float f;
                if (float.TryParse(line.Substring(key.Length).Trim(), out f))
                    Package.zero1 = f;
                return;
            }
        }
    }
}
