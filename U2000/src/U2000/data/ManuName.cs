/*
 * Stores a time and name pair that can be compared field by field and saved to or loaded from a
 * binary stream.
 */
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using U2000.analysis;
using U2000.calibrate;

namespace U2000.data
{
    public class ManuName
    {
        public float time;
        public string name = "";

        public ManuName(float time, string name)
        {
            this.time = time;
            this.name = name;
        }

        /// <summary>
        /// Float equality is exact, so times that differ only by rounding count as different.
        /// </summary>
        public bool Identical(ManuName manuName)
        {
            if (time != manuName.time)
                return false;
            if (name != manuName.name)
                return false;
            return true;
        }

        public void Read(BinaryReader br)
        {
            time = br.ReadSingle();
            name = br.ReadString();
        }

        /// <summary>
        /// Must write in the same order that Read reads.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            bw.Write(time);
            bw.Write(name);
        }
    }
}
