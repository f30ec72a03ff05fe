/*
 * Holds the curve colours, overlay offset and auxiliary-curve flag of a method part, and compares,
 * copies and stores them after the mPart base data. Read and Write both handle the base first,
 * then a version tag 0, the colour count, each ARGB value, offset X and Y, and the flag, so the
 * two must keep this order.
 */
using System.Drawing;
using System.IO;

namespace Common.MethodUC
{
    /// <summary>The display options of chromatograms and spectra.</summary>
    public class GraphOpt : mPart
    {
        /// <summary>The curve colours, in the order of the chromatograms.</summary>
        public Color[] Colors = { Color.Blue, Color.Red, Color.Green, Color.Magenta, Color.DarkCyan,
            Color.DarkOrange, Color.Purple, Color.Brown, Color.Olive, Color.Black };
        /// <summary>The offset between overlaid curves.</summary>
        public PointF Offset;
        /// <summary>Auxiliary curves of the current chromatogram only.</summary>
        public bool AuxiCurrent;

        public override bool Identical(mPart part)
        {
            GraphOpt go = part as GraphOpt;
            // Colours are compared by ToArgb because Color equality also weighs a colour's name,
            // so Color.Blue and the same value read back through FromArgb would differ.
            if (!base.Identical(part) || Colors.Length != go.Colors.Length) return false;
            for (int i = 0; i < Colors.Length; i++)
                if (Colors[i].ToArgb() != go.Colors[i].ToArgb()) return false;
            return Offset == go.Offset && AuxiCurrent == go.AuxiCurrent;
        }

        public override void From(mPart part)
        {
            base.From(part);
            GraphOpt go = part as GraphOpt;
            // The array is cloned so that editing one part's colours never changes the other's.
            Colors = (Color[])go.Colors.Clone();
            Offset = go.Offset;
            AuxiCurrent = go.AuxiCurrent;
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            // Any tag other than 0 reads nothing more and leaves the current values.
            switch (br.ReadInt32())
            {
                case 0:
                    Colors = new Color[br.ReadInt32()];
                    for (int i = 0; i < Colors.Length; i++) Colors[i] = Color.FromArgb(br.ReadInt32());
                    Offset = new PointF(br.ReadSingle(), br.ReadSingle());
                    AuxiCurrent = br.ReadBoolean();
                    break;
            }
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            bw.Write(0);
            bw.Write(Colors.Length);
            foreach (Color c in Colors) bw.Write(c.ToArgb());
            bw.Write(Offset.X);
            bw.Write(Offset.Y);
            bw.Write(AuxiCurrent);
        }
    }
}
