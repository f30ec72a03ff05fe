/*
 * Converts fixed-layout packets to and from byte arrays. The Input structs write their fields in
 * declaration order, each value's bytes reversed from BitConverter host order, which gives
 * big-endian output on a little-endian machine. The Out structs do the inverse: Parse walks a
 * reply from the front, cutting off one field's width at a time, reversing it and converting it.
 * Field order in Parse must therefore match the sender's layout exactly.
 */
using System;
using System.Windows.Forms;

namespace App.TokenInterop
{
    public struct Input02Packet
    {
        public double time;
        public float version;
        public float JxryValue;
        public float WinLength;
        public float freq;
        public float horz_l;
        public float LockSeconds;

        /// <summary>
        /// Reallocates and copies on every call, so array grows by exactly arr.Length bytes and
        /// keeps its earlier contents.
        /// </summary>
        private void append(ref byte[] array, byte[] arr)
        {
            int offset = array.Length;
            Array.Resize<Byte>(ref array, offset + arr.Length);
            Array.Copy(arr, 0, array, offset, arr.Length);
        }

        private void _double(double v, ref byte[] array)
        {
            byte[] b = BitConverter.GetBytes(v);
            // This reversal must match the one in the Out structs' left, or values come back with
            // their bytes scrambled.
            Array.Reverse(b);
            append(ref array, b);
        }

        private void _float(float v, ref byte[] array)
        {
            byte[] b = BitConverter.GetBytes(v);
            Array.Reverse(b);
            append(ref array, b);
        }

        public byte[] Bytes
        {
            get
            {
                // The layout is 8 bytes of time followed by six 4-byte floats, so the result is
                // always 32 bytes.
                byte[] array = new Byte[0];
                _double(time, ref array);
                _float(version, ref array);
                _float(JxryValue, ref array);
                _float(WinLength, ref array);
                _float(freq, ref array);
                _float(horz_l, ref array);
                _float(LockSeconds, ref array);
                return array;
            }
        }
    }

    public struct Out02
    {
        public bool ok;

        public float version;

        public float FROM;
        public float horzL;

        public float horzL5;

        /// <summary>
        /// Returns the first L bytes reversed and replaces array with a new array holding the rest,
        /// so each call moves forward through the data. An array shorter than L makes Array.Copy
        /// throw.
        /// </summary>
        private byte[] left(ref byte[] array, int L)
        {
            byte[] arr = new byte[L];
            Array.Copy(array, 0, arr, 0, L);
            Array.Reverse(arr);

            byte[] newArr = new byte[array.Length - L];
            Array.Copy(array, L, newArr, 0, newArr.Length);
            array = newArr;
            return arr;
        }

        private bool _bool(ref byte[] array)
        {
            byte[] arr = left(ref array, 1);
            // Any nonzero byte reads as true.
            return BitConverter.ToBoolean(arr, 0);
        }

        private float _float(ref byte[] array)
        {
            byte[] arr = left(ref array, 4);
            return BitConverter.ToSingle(arr, 0);
        }

        /// <summary>
        /// Reads 17 bytes: one flag byte, then four floats. Extra trailing bytes are ignored.
        /// Because array is a by-value parameter, the caller's array is not shortened. Fields
        /// already read stay set if a later read throws on short input.
        /// </summary>
        public void Parse(byte[] array)
        {
            ok = _bool(ref array);
            version = _float(ref array);
            FROM = _float(ref array);
            horzL = _float(ref array);

            // The fifth float is scaled by ten, so a received 1.5 is stored as 15.
            horzL5 = _float(ref array) * 10;
        }
    }

    public struct Input03Packet
    {
        public double time;
        public float version;
        public float time1;
        public float time2;

        private void append(ref byte[] array, byte[] arr)
        {
            int offset = array.Length;
            Array.Resize<Byte>(ref array, offset + arr.Length);
            Array.Copy(arr, 0, array, offset, arr.Length);
        }

        private void _int(int v, ref byte[] array)
        {
            byte[] b = BitConverter.GetBytes(v);
            Array.Reverse(b);
            append(ref array, b);
        }

        private void _double(double v, ref byte[] array)
        {
            byte[] b = BitConverter.GetBytes(v);
            Array.Reverse(b);
            append(ref array, b);
        }

        private void _float(float v, ref byte[] array)
        {
            byte[] b = BitConverter.GetBytes(v);
            Array.Reverse(b);
            append(ref array, b);
        }

        public byte[] Bytes
        {
            get
            {
                // The layout is 8 bytes of time followed by three 4-byte floats, 20 bytes in
                // total.
                byte[] array = new Byte[0];
                _double(time, ref array);
                _float(version, ref array);
                _float(time1, ref array);
                _float(time2, ref array);
                return array;
            }
        }
    }

    public struct Out03
    {
        public bool ok;

        public float version;

        public float FirstValue;
        public float SecondValue;

        private byte[] left(ref byte[] array, int L)
        {
            byte[] arr = new byte[L];
            Array.Copy(array, 0, arr, 0, L);
            Array.Reverse(arr);

            byte[] newArr = new byte[array.Length - L];
            Array.Copy(array, L, newArr, 0, newArr.Length);
            array = newArr;
            return arr;
        }

        private bool _bool(ref byte[] array)
        {
            byte[] arr = left(ref array, 1);
            return BitConverter.ToBoolean(arr, 0);
        }

        private float _float(ref byte[] array)
        {
            byte[] arr = left(ref array, 4);
            return BitConverter.ToSingle(arr, 0);
        }

        /// <summary>
        /// Uses the same scheme as Out02.Parse and reads 13 bytes: one flag byte, then three
        /// floats.
        /// </summary>
        public void Parse(byte[] array)
        {
            ok = _bool(ref array);

            version = _float(ref array);

            FirstValue = _float(ref array);
            SecondValue = _float(ref array);
        }
    }
}
