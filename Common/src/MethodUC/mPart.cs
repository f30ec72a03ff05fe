using System.IO;

namespace Common.MethodUC
{
    /// <summary>
    /// One part of a method, shown and edited by an mPartUC. The base holds no setting: it is
    /// identical to any part, copies and stores nothing, so a part's own data follow base.Read/Write.
    /// </summary>
    public class mPart
    {
        /// <summary>The part was adopted since the flag was last cleared.</summary>
        public bool AdoptChanged;

        public virtual bool Identical(mPart part)
        {
            return part != null;
        }

        public virtual void From(mPart part)
        {
        }

        public virtual void Read(BinaryReader br)
        {
        }

        public virtual void Write(BinaryWriter bw)
        {
        }
    }
}
