/*
 * Holds a channel's method settings, at present only the detector unit, and stores them in a
 * binary stream; Read must consume fields in the same order that Write produced them.
 */
using System.IO;
using Common.ICtrls;
using System.Windows.Forms;
using System.Net.Sockets;

namespace SzNetCard
{
    class ChannelData : IMethod
    {
        private string detectorUnit;
        public string DetectorUnit
        {
            get { return detectorUnit; }
            set { detectorUnit = value; }
        }
        
        /// <summary>
        /// 不带参数的构造方法
        /// </summary>
        public void New()
        {
            // Default unit for a new method.
            DetectorUnit = "mAU";
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(DetectorUnit);
        }

        public void Read(BinaryReader br)
        {
            DetectorUnit = br.ReadString();
        }
    }

    /// <summary>
    /// 测量数据响应
    /// </summary>
    /// <param name="package"></param>
    public delegate void GetData(Package package);
}
