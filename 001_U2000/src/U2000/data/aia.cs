using System;

namespace U2000.data
{
    public enum NC_Type { NC_BYTE = 1, NC_CHAR = 2, NC_SHORT = 3, NC_INT = 4, NC_FLOAT = 5, NC_DOUBLE = 6 }

    public class DimArr
    {
        public class Dim
        {
            public byte[] name = new byte[0];
            public string Name { get { return gbl.Str(name); } }
            public uint dimLength;
        }
        public Dim[] dims = new Dim[0];
        public void AddDim(string name, uint length) { throw new NotImplementedException(); }
    }

    public class AttrArr
    {
        public class Attr
        {
            public byte[] name = new byte[0];
            public string Name { get { return gbl.Str(name); } }
            public DataArr data = new DataArr();
        }
        public Attr[] attrs = new Attr[0];
        public void AddAttr(string name, object value) { throw new NotImplementedException(); }
        public void Clear() { attrs = new Attr[0]; }
    }

    public class VarArr
    {
        public class Var
        {
            public byte[] name = new byte[0];
            public string Name { get { return gbl.Str(name); } set { name = gbl.Bytes(value); } }
            public DataArr data = new DataArr();
            public AttrArr spAttrArr = new AttrArr();
        }
        public Var[] vars = new Var[0];
        public Var AddVar(string name, DimArr dims, params string[] dimNames) { throw new NotImplementedException(); }
    }

    /// <summary>
    /// netCDF classic container: header (dimensions, global attributes, variables) and data.
    /// </summary>
    public class aia : AiaBase
    {
        public const string version = "1";
        public DimArr gDimArr = new DimArr();
        public AttrArr gAttrArr = new AttrArr();
        public VarArr gVarArr = new VarArr();
        public virtual bool Load(string file, bool silence) { throw new NotImplementedException(); }
        public virtual bool Save(ref string file) { throw new NotImplementedException(); }
    }
}
