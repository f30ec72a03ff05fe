using System.Collections.Generic;

namespace Common.Display
{
    /// <summary>A display range: the x and y span shown.</summary>
    public class DisLg
    {
        public float xFrom, xTo, yFrom, yTo;
        /// <summary>The range follows the data: the whole of what is shown, worked out at each drawing.</summary>
        public bool Auto;

        public DisLg(bool auto)
        {
            Auto = auto;
        }

        public DisLg Clone()
        {
            return (DisLg)MemberwiseClone();
        }
    }

    /// <summary>The chain of display ranges a frame was zoomed through.</summary>
    public class DisChain
    {
        // The first link is the whole range; each zoom adds one.
        List<DisLg> links = new List<DisLg> { new DisLg(true) };

        /// <summary>The range shown now.</summary>
        public DisLg Current { get { return links[links.Count - 1]; } }

        public void Push(DisLg lg)
        {
            links.Add(lg);
        }

        /// <summary>Goes back to the range before the last zoom; false at the whole range.</summary>
        public bool Back()
        {
            if (links.Count == 1) return false;
            links.RemoveAt(links.Count - 1);
            return true;
        }

        /// <summary>Back to the whole range.</summary>
        public void Reset()
        {
            links.RemoveRange(1, links.Count - 1);
        }
    }
}
