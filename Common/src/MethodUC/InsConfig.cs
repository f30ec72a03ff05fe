using System.Collections.Generic;
using System.IO;
using Common.ICtrls;

namespace Common.MethodUC
{
    /// <summary>
    /// The instrument configuration of a method: the controls of the instrument and their IMethod
    /// blocks, in control order. With controls the blocks are taken from them when written or
    /// compared, and a read block goes into the control at its place; without controls (a method
    /// read from a file, as in the offline program) the blocks are kept as read.
    /// </summary>
    public class InsConfigPart : mPart
    {
        public List<Ctrl> ctrls = new List<Ctrl>();
        /// <summary>The control of each block (Ctrl.file_group_name) and its IMethod bytes.</summary>
        public List<string> names = new List<string>();
        public List<byte[]> blocks = new List<byte[]>();

        /// <summary>Takes the blocks from the controls, when there are controls.</summary>
        internal void Snap()
        {
            if (ctrls.Count == 0) return;
            names.Clear();
            blocks.Clear();
            foreach (Ctrl ctrl in ctrls)
            {
                MemoryStream ms = new MemoryStream();
                IMethod m = ctrl.iCtrl.Method;
                if (m != null) m.Write(new BinaryWriter(ms));
                names.Add(ctrl.file_group_name ?? "");
                blocks.Add(ms.ToArray());
            }
        }

        public override bool Identical(mPart part)
        {
            InsConfigPart ic = part as InsConfigPart;
            if (!base.Identical(part)) return false;
            Snap();
            ic.Snap();
            if (blocks.Count != ic.blocks.Count) return false;
            for (int i = 0; i < blocks.Count; i++)
                if (names[i] != ic.names[i] || !Same(blocks[i], ic.blocks[i])) return false;
            return true;
        }

        static bool Same(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        public override void From(mPart part)
        {
            base.From(part);
            InsConfigPart ic = part as InsConfigPart;
            ic.Snap();
            ctrls = new List<Ctrl>(ic.ctrls);
            names = new List<string>(ic.names);
            blocks = new List<byte[]>(ic.blocks);
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            switch (br.ReadInt32())
            {
                case 0:
                    names.Clear();
                    blocks.Clear();
                    int n = br.ReadInt32();
                    for (int i = 0; i < n; i++)
                    {
                        names.Add(br.ReadString());
                        blocks.Add(br.ReadBytes(br.ReadInt32()));
                    }
                    for (int i = 0; i < n && i < ctrls.Count; i++)
                    {
                        IMethod m = ctrls[i].iCtrl.Method;
                        if (m != null && blocks[i].Length > 0) m.Read(new BinaryReader(new MemoryStream(blocks[i])));
                    }
                    break;
            }
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            Snap();
            bw.Write(0);
            bw.Write(blocks.Count);
            for (int i = 0; i < blocks.Count; i++)
            {
                bw.Write(names[i]);
                bw.Write(blocks[i].Length);
                bw.Write(blocks[i]);
            }
        }
    }
}
