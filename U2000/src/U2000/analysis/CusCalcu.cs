/*
 * Holds one custom column's header and formula in a versioned binary record; value is kept only at
 * run time, is never written, and is ignored by Identical and From.
 */
using System;

namespace U2000.analysis
{
    /// <summary>One user-defined result column: a header and a formula over peak fields.</summary>
    public class CusCalcu
    {
        public string header = "";
        public string formula = "";
        public float value = float.NaN;
        public bool Identical(CusCalcu c) { return header == c.header && formula == c.formula; }
        public void From(CusCalcu c) { header = c.header; formula = c.formula; }
        public CusCalcu Clone() { return (CusCalcu)MemberwiseClone(); }
        public void Read(System.IO.BinaryReader br)
        {
            // The leading integer is a record version; only 0 is read, and any other version
            // leaves both strings unchanged.
            switch (br.ReadInt32())
            {
                case 0:
                    header = br.ReadString();
                    formula = br.ReadString();
                    break;
            }
        }
        public void Write(System.IO.BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(header);
            bw.Write(formula);
        }
    }
}
