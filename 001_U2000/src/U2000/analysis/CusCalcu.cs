using System;

namespace U2000.analysis
{
    /// <summary>One user-defined result column: a header and a formula over peak fields.</summary>
    public class CusCalcu
    {
        public string header = "";
        public string formula = "";
        public float value = float.NaN;
        public bool Identical(CusCalcu c) { throw new NotImplementedException(); }
        public void From(CusCalcu c) { throw new NotImplementedException(); }
        public CusCalcu Clone() { throw new NotImplementedException(); }
        public void Read(System.IO.BinaryReader br) { throw new NotImplementedException(); }
        public void Write(System.IO.BinaryWriter bw) { throw new NotImplementedException(); }
    }
}
