/*
 * Reads and writes the netCDF classic format that holds the chromatographic data. The header lists
 * dimensions, then global attributes, then variables whose dimids point into the dimension list by
 * index; names are kept as raw bytes and read through gbl.Str. Load parses the header, reads each
 * variable's data from its begin offset and copies record variables one record at a time. Save
 * writes the header with zero begin offsets, then the data, then goes back to fill those offsets
 * in. Dimension lengths must be set before SlabElems, VSize and RecordSize are called, since all
 * sizes come from them.
 */
using System;
using System.IO;

namespace U2000.data
{
    /// <summary>
    /// The numbers are the type codes stored in the file.
    /// </summary>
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
        /// <summary>
        /// Arrays grow by one through gbl.Append, so dimension indexes follow the order of AddDim
        /// calls, which is the order dimids rely on.
        /// </summary>
        public void AddDim(string name, uint length) { gbl.Append(ref dims, new Dim { name = gbl.Bytes(name), dimLength = length }); }
        /// <summary>
        /// Returns -1 when no dimension has the name, as Array.FindIndex does; with duplicate names
        /// the first match wins.
        /// </summary>
        public int IndexOf(string name) { return Array.FindIndex(dims, d => d.Name == name); }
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
        public void AddAttr(string name, object value)
        {
            Attr attr = new Attr { name = gbl.Bytes(name) };
            attr.data.SetValue(name, value);
            gbl.Append(ref attrs, attr);
        }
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
            /// <summary>Indexes of its dimensions in the file's DimArr; none for a scalar.</summary>
            public int[] dimids = new int[0];
        }
        public Var[] vars = new Var[0];
        public Var AddVar(string name, DimArr dims, params string[] dimNames)
        {
            Var var = new Var { Name = name };
            // Each name becomes its dimension index in order. With dims null, dimids stays empty,
            // which Load relies on before filling them itself.
            if (dims != null) var.dimids = Array.ConvertAll(dimNames, dims.IndexOf);
            gbl.Append(ref vars, var);
            return var;
        }
    }

    /// <summary>
    /// netCDF classic container: header (dimensions, global attributes, variables) and data.
    /// A dimension of length 0 is the record dimension. Load reads the records of the variables over
    /// it and gives the dimension their number; Save writes none (numrecs 0).
    /// </summary>
    public class aia : AiaBase
    {
        public const string version = "1";
        public DimArr gDimArr = new DimArr();
        public AttrArr gAttrArr = new AttrArr();
        public VarArr gVarArr = new VarArr();

        public virtual bool Load(string file, bool silence)
        {
            // Fresh containers are made each time, so nothing from an earlier file is kept; on
            // failure the partly filled ones stay.
            gDimArr = new DimArr();
            gAttrArr = new AttrArr();
            gVarArr = new VarArr();
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(file)))
                {
                    byte[] magic = br.ReadBytes(4);
                    // Accepts "CDF" followed by version byte 1 or 2.
                    if (!gbl.Str(magic).StartsWith("CDF") || magic[3] != 1 && magic[3] != 2) throw new Exception("CDF?");
                    // numrecs is the number of records along the record dimension.
                    uint numrecs = reverseRW.ReadUInt(br);
                    int n = ReadList(br, NC.NC_DIMENSION);
                    for (int i = 0; i < n; i++)
                        gDimArr.AddDim(gbl.Str(ReadBytes(br)), reverseRW.ReadUInt(br));
                    ReadAttrs(br, gAttrArr);
                    n = ReadList(br, NC.NC_VARIABLE);
                    long[] begins = new long[n];
                    for (int i = 0; i < n; i++)
                    {
                        VarArr.Var var = gVarArr.AddVar(gbl.Str(ReadBytes(br)), null);
                        var.dimids = new int[reverseRW.ReadInt(br)];
                        for (int k = 0; k < var.dimids.Length; k++) var.dimids[k] = reverseRW.ReadInt(br);
                        ReadAttrs(br, var.spAttrArr);
                        var.data.nc_type = (NC_Type)reverseRW.ReadInt(br);
                        reverseRW.ReadUInt(br);   // vsize
                        // Version 2 stores begin offsets as 64-bit values, high word first, then
                        // low word.
                        begins[i] = magic[3] == 2 ? (long)reverseRW.ReadUInt(br) << 32 | reverseRW.ReadUInt(br) : reverseRW.ReadUInt(br);
                    }
                    long recSize = RecordSize();
                    for (int i = 0; i < n; i++)
                    {
                        VarArr.Var var = gVarArr.vars[i];
                        int slab = SlabElems(var);
                        bool record = IsRecord(var);
                        // Example: a float variable over (record, 3) with numrecs 5 gets 15
                        // elements; record r is read at begins[i] + r*recSize and copied to
                        // position r*3.
                        var.data.ElemsNum = record ? slab * (int)numrecs : slab;
                        DataArr part = new DataArr { nc_type = var.data.nc_type, ElemsNum = slab };
                        for (int r = 0; r < (record ? numrecs : 1); r++)
                        {
                            br.BaseStream.Position = begins[i] + r * recSize;
                            part.Read(br);
                            Array.Copy((Array)part.Values, 0, (Array)var.data.Values, r * slab, slab);
                        }
                    }
                    foreach (DimArr.Dim dim in gDimArr.dims)
                        if (dim.dimLength == 0) dim.dimLength = numrecs;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (!silence) gbl.MsgE(Path.GetFileName(file), txts.U2000.ParseFail + ex.Message);
                return false;
            }
        }

        public virtual bool Save(ref string file)
        {
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Create(file)))
                {
                    // Always writes version 1, with 32-bit offsets and numrecs 0.
                    bw.Write(gbl.Bytes("CDF\x01"));
                    reverseRW.WriteInt(bw, 0);
                    WriteList(bw, NC.NC_DIMENSION, gDimArr.dims.Length);
                    foreach (DimArr.Dim dim in gDimArr.dims)
                    {
                        WriteBytes(bw, dim.name);
                        reverseRW.WriteUInt(bw, dim.dimLength);
                    }
                    WriteAttrs(bw, gAttrArr);
                    WriteList(bw, NC.NC_VARIABLE, gVarArr.vars.Length);
                    long[] beginAt = new long[gVarArr.vars.Length];
                    for (int i = 0; i < gVarArr.vars.Length; i++)
                    {
                        VarArr.Var var = gVarArr.vars[i];
                        WriteBytes(bw, var.name);
                        reverseRW.WriteInt(bw, var.dimids.Length);
                        foreach (int id in var.dimids) reverseRW.WriteInt(bw, id);
                        WriteAttrs(bw, var.spAttrArr);
                        reverseRW.WriteInt(bw, (int)var.data.nc_type);
                        reverseRW.WriteInt(bw, VSize(var));
                        // Remembers where each begin field sits; 0 is written now and replaced at
                        // the end.
                        beginAt[i] = bw.BaseStream.Position;
                        reverseRW.WriteInt(bw, 0);
                    }
                    // The data of each variable, sized to its dimensions (a string is padded with NULs
                    // or cut to its char dimensions). The record variables have no data (numrecs 0);
                    // each begins at its place in a record. Then the begin offsets are filled in.
                    long[] begins = new long[beginAt.Length];
                    for (int i = 0; i < gVarArr.vars.Length; i++)
                    {
                        VarArr.Var var = gVarArr.vars[i];
                        if (IsRecord(var)) continue;
                        begins[i] = bw.BaseStream.Position;
                        var.data.ElemsNum = SlabElems(var);
                        var.data.Write(bw);
                    }
                    long recBegin = bw.BaseStream.Position;
                    for (int i = 0; i < gVarArr.vars.Length; i++)
                        if (IsRecord(gVarArr.vars[i]))
                        {
                            // Record variables get consecutive offsets within one record, each
                            // step rounded up by VSize.
                            begins[i] = recBegin;
                            recBegin += VSize(gVarArr.vars[i]);
                        }
                    for (int i = 0; i < begins.Length; i++)
                    {
                        // Seeks back into the header and writes each offset as a 32-bit int,
                        // matching version 1.
                        bw.BaseStream.Position = beginAt[i];
                        reverseRW.WriteInt(bw, (int)begins[i]);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                gbl.MsgE(Path.GetFileName(file), ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A record variable has the zero-length dimension as its first dimension.
        /// </summary>
        bool IsRecord(VarArr.Var var) { return var.dimids.Length > 0 && gDimArr.dims[var.dimids[0]].dimLength == 0; }
        /// <summary>Elements of a variable, or of one record of a record variable.</summary>
        int SlabElems(VarArr.Var var)
        {
            int n = 1;
            // Skips the record dimension, and a scalar gives 1. Example: dims (record, 10, 4) give
            // 40.
            for (int k = IsRecord(var) ? 1 : 0; k < var.dimids.Length; k++) n *= (int)gDimArr.dims[var.dimids[k]].dimLength;
            return n;
        }
        /// <summary>
        /// Rounds the byte count up to a multiple of 4. Example: 5 one-byte chars give 8.
        /// </summary>
        int VSize(VarArr.Var var) { return (SlabElems(var) * var.data.TypeBytes + 3) / 4 * 4; }
        /// <summary>Bytes of one record: the record variables' slabs, padded to 4 unless there is only one.</summary>
        long RecordSize()
        {
            VarArr.Var[] recs = Array.FindAll(gVarArr.vars, IsRecord);
            // Example: a single short record variable gives 2 bytes, while a short and a float
            // together give 4 + 4 = 8.
            if (recs.Length == 1) return SlabElems(recs[0]) * recs[0].data.TypeBytes;
            long size = 0;
            foreach (VarArr.Var var in recs) size += VSize(var);
            return size;
        }

        static int ReadList(BinaryReader br, NC tag)
        {
            // A list starts with its tag and count. Tag 0 marks an absent list and must have count
            // 0; any other tag must match the expected one.
            int t = reverseRW.ReadInt(br), n = reverseRW.ReadInt(br);
            if (t != 0 && t != (int)tag || t == 0 && n != 0) throw new Exception("CDF " + tag + "?");
            return n;
        }
        static void WriteList(BinaryWriter bw, NC tag, int n)
        {
            // An empty list is written with tag 0, which ReadList accepts.
            reverseRW.WriteInt(bw, n == 0 ? 0 : (int)tag);
            reverseRW.WriteInt(bw, n);
        }
        static void ReadAttrs(BinaryReader br, AttrArr attrs)
        {
            int n = ReadList(br, NC.NC_ATTRIBUTE);
            for (int i = 0; i < n; i++)
            {
                AttrArr.Attr attr = new AttrArr.Attr { name = ReadBytes(br) };
                attr.data.nc_type = (NC_Type)reverseRW.ReadInt(br);
                // The element count comes before the values, and Read takes its size from nc_type
                // and ElemsNum.
                attr.data.ElemsNum = reverseRW.ReadInt(br);
                attr.data.Read(br);
                gbl.Append(ref attrs.attrs, attr);
            }
        }
        static void WriteAttrs(BinaryWriter bw, AttrArr attrs)
        {
            WriteList(bw, NC.NC_ATTRIBUTE, attrs.attrs.Length);
            foreach (AttrArr.Attr attr in attrs.attrs)
            {
                WriteBytes(bw, attr.name);
                reverseRW.WriteInt(bw, (int)attr.data.nc_type);
                reverseRW.WriteInt(bw, attr.data.ElemsNum);
                attr.data.Write(bw);
            }
        }
    }
}
