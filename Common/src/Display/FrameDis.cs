using Common.MethodUC;

namespace Common.Display
{
    /// <summary>The current item of a list display changed (current may be null).</summary>
    public delegate void SelectionChanged(object current);

    /// <summary>The drawing of a frame: axes, display range and options.</summary>
    public class FrameDis
    {
        /// <summary>Shows one item at a time rather than all overlaid.</summary>
        public bool Single;
        /// <summary>Forces the next paint to redraw everything.</summary>
        public bool Must;
        public GraphOpt opt;
        public DisChain disChain = new DisChain();
    }
}
