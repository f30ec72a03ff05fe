/*
 * Reads and writes values in big-endian order with 4-byte alignment padding, through a shared
 * byte-overlay struct that reverses byte order as values pass through it. AiaBase supplies the
 * byte reversal, length-prefixed byte blocks and padding helpers. DataArr builds on them to hold
 * one typed array chosen by nc_type and to stream its elements. Read needs ElemsNum set
 * beforehand, because it fills an array that is already sized and never grows it. Every value read
 * or written passes through the single static reverseRW, whose fields each call overwrites before
 * it uses them.
 */
using System;
using System.IO;

namespace U2000.data{
    public class AiaBase {
        /// <summary>
        /// Tags for dimension, variable and attribute records, in an int-backed enum so the numeric
        /// codes can be compared with integers read from the stream.
        /// </summary>
        protected enum NC : int {
            NC_DIMENSION = 10,
            NC_VARIABLE  = 11,
            NC_ATTRIBUTE = 12
        }

        //  reverse Read/Write int16, int24, int32, single and double
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
        public struct ReverseReadWrite {
            /// <summary>
            /// Explicit layout places byte0..byte7 over the same memory as the numeric fields at
            /// offset 0, so filling the bytes in reverse order and then reading a numeric field
            /// reassembles a value from the opposite byte order.
            /// </summary>
            [System.Runtime.InteropServices.FieldOffset( 0)] byte    byte0;
            [System.Runtime.InteropServices.FieldOffset( 1)] byte    byte1;
            [System.Runtime.InteropServices.FieldOffset( 2)] byte    byte2;
            [System.Runtime.InteropServices.FieldOffset( 3)] byte    byte3;

            [System.Runtime.InteropServices.FieldOffset( 4)] byte    byte4;
            [System.Runtime.InteropServices.FieldOffset( 5)] byte    byte5;
            [System.Runtime.InteropServices.FieldOffset( 6)] byte    byte6;
            [System.Runtime.InteropServices.FieldOffset( 7)] byte    byte7;

            // result
            [System.Runtime.InteropServices.FieldOffset( 0)] short   int16;
            /// <summary>
            /// All numeric views start at offset 0. Int16 spans byte0..byte1, the 32-bit views span
            /// byte0..byte3 and double64 spans byte0..byte7.
            /// </summary>
            [System.Runtime.InteropServices.FieldOffset( 0)] int     int32;
            [System.Runtime.InteropServices.FieldOffset( 0)] uint    uint32;
            [System.Runtime.InteropServices.FieldOffset( 0)] float   float32;
            [System.Runtime.InteropServices.FieldOffset( 0)] double  double64;

            /// <summary>
            /// On a little-endian host, the first byte from the stream lands in byte3, the most
            /// significant position. Bytes 00 00 01 02 therefore give int32 = 258.
            /// </summary>
            void readBytes4 (BinaryReader br) {
                byte3 = br.ReadByte();
                byte2 = br.ReadByte();
                byte1 = br.ReadByte();
                byte0 = br.ReadByte();
            }
            void writeBytes4(BinaryWriter bw) {
                bw.Write(byte3);
                bw.Write(byte2);
                bw.Write(byte1);
                bw.Write(byte0);
            }
            /// <summary>
            /// The Write methods first store the value through the overlay, then emit its bytes
            /// highest first. They are the exact inverses of the Read methods.
            /// </summary>
            public int   ReadInt  (BinaryReader br) { readBytes4(br);  return int32 ; }
            public         void WriteInt  (BinaryWriter bw, int int32   ) { this.int32   = int32;    writeBytes4(bw); }
            
            public uint  ReadUInt (BinaryReader br) { readBytes4(br);  return uint32; }
            public         void WriteUInt (BinaryWriter bw, uint uint32  ) { this.uint32  = uint32;   writeBytes4(bw); }
            
            public float ReadFloat(BinaryReader br) { readBytes4(br);  return float32; }
            public         void WriteFloat(BinaryWriter bw, float float32) { this.float32 = float32;  writeBytes4(bw); }

            /// <summary>
            /// The two-byte variant reverses only byte0 and byte1, so only int16 is valid
            /// afterwards.
            /// </summary>
            public short ReadShort(BinaryReader br) { byte1 = br.ReadByte(); byte0 = br.ReadByte(); return int16; }
            public         void WriteShort(BinaryWriter bw, short int16 ) {
                this.int16 = int16;
                bw.Write(byte1);
                bw.Write(byte0);
            }

            /// <summary>
            /// All eight bytes are reversed, with byte7 filled first, so double64 covers the whole
            /// overlay.
            /// </summary>
            public double ReadDouble (BinaryReader br) {
                byte7 = br.ReadByte();
                byte6 = br.ReadByte();
                byte5 = br.ReadByte();
                byte4 = br.ReadByte();

                byte3 = br.ReadByte();
                byte2 = br.ReadByte();
                byte1 = br.ReadByte();
                byte0 = br.ReadByte();

                return double64;
            }
            public void WriteDouble(BinaryWriter bw, double double64) {
                this.double64 = double64;

                bw.Write(byte7);
                bw.Write(byte6);
                bw.Write(byte5);
                bw.Write(byte4);
                
                bw.Write(byte3);
                bw.Write(byte2);
                bw.Write(byte1);
                bw.Write(byte0);
            }
        }
        
        /// <summary>
        /// Single shared scratch value. Each Read or Write call overwrites the fields it needs
        /// before returning a result, so no value carries over between calls.
        /// </summary>
        protected static ReverseReadWrite reverseRW = new ReverseReadWrite();
        /// <summary>
        /// Reads a block laid out as a 4-byte big-endian length, then that many bytes, then
        /// padding. A 5-byte block starting at position 0 ends at 9 and is padded to 12.
        /// </summary>
        protected static byte[] ReadBytes(BinaryReader br) {
            int  len   = reverseRW.ReadInt(br);
            byte[] bytes = br.ReadBytes(len);
            read_mod4(br);
            return bytes;
        }
        /// <summary>
        /// Mirror of ReadBytes: writes the length prefix, the raw bytes and zero padding up to the
        /// next multiple of 4.
        /// </summary>
        protected static void WriteBytes(BinaryWriter bw, byte[] bytes) {
            reverseRW.WriteInt(bw, bytes.Length);
            bw       .Write(bytes);
            write_mod4(bw);
        }

        // Access a multiple of 4 bytes
        protected static void read_mod4 (BinaryReader br) {
            // Alignment is measured from the start of the stream, not from the start of a block.
            // At position 13, over is 1, so the position jumps 3 bytes to 16. Already aligned
            // positions are left unchanged.
            long over = br.BaseStream.Position % 4;
            if (over != 0) br.BaseStream.Position += 4 - over;
        }
        protected static void write_mod4(BinaryWriter bw) {
            // Writes 4 - over zero bytes, for example 3 zeros at position 13. It writes nothing
            // when the position is already a multiple of 4.
            long over = bw.BaseStream.Position % 4;
            if (over != 0) for (int i=0; i < 4 - over; i++) bw.Write((byte)0);
        }
    }

    /// <summary>
    /// Holds one typed array at a time. nc_type decides which of the five arrays ElemsNum,
    /// FirstValue, Values, Read, Write and ToString use, and the other arrays are ignored.
    /// </summary>
    public class DataArr : AiaBase {
        //  Flexible parameter, read/write any data type
        public NC_Type  nc_type = NC_Type.NC_BYTE;
        /// <summary>
        /// Arrays start empty, so ElemsNum is 0 and Read and Write do nothing until the active
        /// array is resized or assigned.
        /// </summary>
        public byte[]  bytes   = new   byte[0];
        public short[] shorts  = new  short[0];
        public int[]   ints    = new    int[0];
        public float[] floats  = new  float[0];
        public double[] doubles = new double[0];
        
        /// <summary>
        /// Size in bytes of one element of the current type. Unknown types fall back to 1.
        /// </summary>
        public  int TypeBytes {
            get {
                switch (nc_type) {
                case NC_Type.NC_BYTE:
                case NC_Type.NC_CHAR:      return 1;
                case NC_Type.NC_SHORT:     return 2;
                case NC_Type.NC_INT:
                case NC_Type.NC_FLOAT:     return 4;
                case NC_Type.NC_DOUBLE:    return 8;
                default:                   return 1;
                }
            }
        }
        /// <summary>
        /// Length of the active array, or -1 for an unknown type. With -1, the Read, Write and
        /// ToString loops never run.
        /// </summary>
        public  int ElemsNum {
            get {
                switch (nc_type) {
                case NC_Type.NC_BYTE:
                case NC_Type.NC_CHAR:      return bytes .Length;
                case NC_Type.NC_SHORT:     return shorts.Length;
                case NC_Type.NC_INT:       return ints  .Length;
                case NC_Type.NC_FLOAT:     return floats.Length;
                case NC_Type.NC_DOUBLE:     return doubles.Length;
                default:                   return -1;
                }
            }
            // Resizes only the array selected by nc_type. Existing elements are kept, new ones are
            // zero, and an unknown type leaves every array untouched.
            set {
                switch (nc_type) {
                case NC_Type.NC_BYTE:
                case NC_Type.NC_CHAR:      Array.Resize(ref bytes,  value); break;
                case NC_Type.NC_SHORT:     Array.Resize(ref shorts, value); break;
                case NC_Type.NC_INT:       Array.Resize(ref ints,   value); break;
                case NC_Type.NC_FLOAT:     Array.Resize(ref floats, value); break;
                case NC_Type.NC_DOUBLE:    Array.Resize(ref doubles, value); break;
                }
            }
        }
        /// <summary>
        /// Decodes the byte array whatever nc_type is, keeping any NUL characters. ToString strips
        /// them.
        /// </summary>
        public string Text { get { return gbl.Str(bytes); } }
        /// <summary>
        /// Indexes element 0, so the active array must hold at least one element.
        /// </summary>
        public object FirstValue { get {
            switch (nc_type) {
            case NC_Type.NC_BYTE:
            case NC_Type.NC_CHAR:      return bytes [0];
            case NC_Type.NC_SHORT:     return shorts[0];
            case NC_Type.NC_INT:       return ints  [0];
            case NC_Type.NC_FLOAT:     return floats[0];
            case NC_Type.NC_DOUBLE:     return doubles[0];
            default:                   return bytes [0];
            }
        } }
        /// <summary>
        /// Returns the active array itself, so changes made through the result change this object.
        /// </summary>
        public object Values { get {
            switch (nc_type) {
            case NC_Type.NC_BYTE:
            case NC_Type.NC_CHAR:      return bytes ;
            case NC_Type.NC_SHORT:     return shorts;
            case NC_Type.NC_INT:       return ints  ;
            case NC_Type.NC_FLOAT:     return floats;
            case NC_Type.NC_DOUBLE:     return doubles;
            default:                   return bytes ;
            }
        } }
        /// <summary>
        /// Always stores a NUL-terminated string. Null or empty input becomes a single "\0", and
        /// "ab" becomes "ab\0".
        /// </summary>
        private void SetValue(string str   ) {
            nc_type = NC_Type.NC_CHAR;
            if (string.IsNullOrEmpty(str)) str = "\0";
            else if (!str.EndsWith("\0")) str += "\0";
            bytes  = gbl.Bytes(str);
        }
        private void SetValue(float value  ) { nc_type = NC_Type.NC_FLOAT;     floats = new float[]{value};}
        /// <summary>
        /// Array overloads keep the caller's array reference rather than a copy.
        /// </summary>
        private void SetValue(float[] values) { nc_type = NC_Type.NC_FLOAT;     floats = values   ; }
        private void SetValue(int  [] values) { nc_type = NC_Type.NC_INT;       ints   = values   ; }
        private void SetValue(byte [] values) { nc_type = NC_Type.NC_BYTE;      bytes  = values   ; }
        /// <summary>
        /// Dispatches on the runtime type. Only string, float, float[], int[] and byte[] are
        /// accepted, and no overload sets short or double data.
        /// </summary>
        public  void SetValue(string name, object value) {
            if      (value is String  ) SetValue(value as string);
            else if (value is float   ) SetValue((float)value);
            else if (value is float[] ) SetValue((float[])value);
            else if (value is int[]   ) SetValue((int[])value);
            else if (value is byte[]  ) SetValue((byte[])value);
            else {
                // The name and value are appended to the message so the rejected entry can be
                // identified.
                string s = "\n[Name]" + name + ": " + value.ToString();
                throw new Exception(txts.U2000.NoImplValue + s);
            }
        }
        /// <summary>
        /// Fills the already sized active array, converting each element from big-endian, then
        /// skips padding to a 4-byte boundary.
        /// </summary>
        public void Read(BinaryReader br) {
            for (int i=0; i  <  ElemsNum; i++) {
                // Stops at end of stream. Elements not yet reached keep their previous values.
                if (br.BaseStream.Position >= br.BaseStream.Length) break;
                switch (nc_type) {
                case NC_Type.NC_BYTE:
                case NC_Type.NC_CHAR:      bytes [i] = br.ReadByte();             break;
                case NC_Type.NC_SHORT:     shorts[i] = reverseRW.ReadShort (br);  break;
                case NC_Type.NC_INT:       ints  [i] = reverseRW.ReadInt   (br);  break;
                case NC_Type.NC_FLOAT:     floats[i] = reverseRW.ReadFloat (br);  break;
                case NC_Type.NC_DOUBLE:     doubles[i] = reverseRW.ReadDouble (br);  break;
                }
            }
            read_mod4(br);
        }
        /// <summary>
        /// Writes ElemsNum elements of the active type in big-endian order, then pads with zeros so
        /// the next record starts 4-byte aligned.
        /// </summary>
        public void Write(BinaryWriter bw) {
            for (int i=0; i  <  ElemsNum; i++) {
                switch (nc_type) {
                case NC_Type.NC_BYTE:
                case NC_Type.NC_CHAR:      bw.Write     (bytes [i]);           break;
                case NC_Type.NC_SHORT:     reverseRW.WriteShort  (bw, shorts[i]);  break;
                case NC_Type.NC_INT:       reverseRW.WriteInt    (bw, ints  [i]);  break;
                case NC_Type.NC_FLOAT:     reverseRW.WriteFloat  (bw, floats[i]);  break;
                case NC_Type.NC_DOUBLE:     reverseRW.WriteDouble  (bw, doubles[i]);  break;
                }
            }
            write_mod4(bw);
        }

        /// <summary>
        /// After Clear, an array must be assigned again before ElemsNum, Read, Write or ToString
        /// are used, since they dereference the active array.
        /// </summary>
        public  void Clear() {
            bytes  = null;
            shorts = null;
            ints   = null;
            floats = null;
            doubles = null;
        }
        /// <summary>
        /// Joins the values with single spaces. Only float and double values use the chosen format
        /// string.
        /// </summary>
        public  override string ToString() {
            string s = "";
            string format = "";
            if (ElemsNum > 100)  format = "0.00";
            // Because && binds tighter than ||, this applies only when the type matches. "E2"
            // replaces "0.00" when the first float or double exceeds 100000, so 200000 prints as
            // 2.00E+005.
            if (ElemsNum != 0)  if (nc_type==NC_Type.NC_FLOAT && floats[0] > 100000 || 
                                    nc_type==NC_Type.NC_DOUBLE && doubles[0] > 100000) format = "E2";
            string sep = "";
            if (nc_type != NC_Type.NC_CHAR) {
                bool first = true;
                for (int i=0; i<ElemsNum; i++) {
                    if (first) {
                        sep = "";
                        first = false;
                    } else {
                        sep = " ";
                    }
                    switch (nc_type) {
                    case NC_Type.NC_BYTE:      s += sep + bytes [i].ToString       ();  break;
                    case NC_Type.NC_SHORT:     s += sep + shorts[i].ToString       ();  break;
                    case NC_Type.NC_INT:       s += sep + ints  [i].ToString       ();  break;
                    case NC_Type.NC_FLOAT:     s += sep + floats[i].ToString(format);  break;
                    case NC_Type.NC_DOUBLE:     s += sep + doubles[i].ToString(format);  break;
                    }
                }
            } else {
                // Character data is shown as text with every NUL removed, so the terminator added
                // by SetValue does not appear.
                s = gbl.Str(bytes).Replace("\0", "");
            }
            return s;
        }
    }
}
