using System.Drawing;

namespace Common.MethodUC
{
    /// <summary>The display options of chromatograms and spectra.</summary>
    public class GraphOpt : mPart
    {
        /// <summary>The curve colours, in the order of the chromatograms.</summary>
        public Color[] Colors = new Color[0];
        /// <summary>The offset between overlaid curves.</summary>
        public PointF Offset;
        /// <summary>Auxiliary curves of the current chromatogram only.</summary>
        public bool AuxiCurrent;
    }
}
