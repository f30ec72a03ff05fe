using System;
using System.IO;

namespace Common.MethodUC
{
    /// <summary>One part of a method, shown and edited by an mPartUC.</summary>
    public class mPart
    {
        /// <summary>The part was adopted since the flag was last cleared.</summary>
        public bool AdoptChanged;

        public virtual bool Identical(mPart part)
        {
            throw new NotImplementedException();
        }

        public virtual void From(mPart part)
        {
            throw new NotImplementedException();
        }

        public virtual void Read(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public virtual void Write(BinaryWriter bw)
        {
            throw new NotImplementedException();
        }
    }
}
