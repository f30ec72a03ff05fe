using System;

namespace Common.Display
{
    /// <summary>A display range: the x and y span shown.</summary>
    public class DisLg
    {
        public float xFrom, xTo, yFrom, yTo;

        public DisLg(bool flag)
        {
            throw new NotImplementedException();
        }

        public DisLg Clone()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>The chain of display ranges a frame was zoomed through.</summary>
    public class DisChain
    {
        /// <summary>The range shown now.</summary>
        public DisLg Current { get { throw new NotImplementedException(); } }
    }
}
