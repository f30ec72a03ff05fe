/*
 * Models one frame of the card's protocol. ToBytes builds an outgoing frame from the address,
 * function byte, parameter byte and data. Parse fills a Package from a received frame, decodes
 * measurement values and updates ComProtocol's frequency. Function and NeedResp share the FuncID
 * byte, using its low four bits for the function and bit 7 for the response flag, while static
 * fields carry the identify challenge and the two channels' zero offsets and requests across
 * packages.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SzNetCard
{
    /// <summary>
    /// 功能码
    /// </summary>
    public enum FuncStyle { Reserve = 0, SerialWrite = 1, SerialRead = 2, ModeA=3, Identify=4, Error = 5, Unknown = 6 }
    /// <summary>
    /// 参数类型
    /// </summary>
    public enum ParamStyle { Frequence = 0 }

    public class Package
    {
        #region --成员--

        /// <summary>
        /// 设备MAC
        /// </summary>
        public byte DestMAC = 0xff;
        
        /// <summary>
        /// 功能码
        /// </summary>
        public byte FuncID = 0;
        //BIT7 BIT6 BIT5 BIT4    BIT3 BIT2 BIT1 BIT0
        // 应答                  功能码
        private FuncStyle function;

        public bool key0;
        public bool key1;
        public float value0;
        public float value1;
        public string express;

        /// <summary>
        /// 参数码
        /// </summary>
        public byte ParamID = 0;
        //BIT7 BIT6 BIT5 BIT4    BIT3 BIT2 BIT1 BIT0
        // 测量参数代码
        
        /// <summary>
        /// 数据域
        /// </summary>
        public List<byte> Data = new List<byte>();

        /// <summary>
        /// byIdentify is the expected reply to the latest Identify challenge; a newer challenge
        /// replaces it.
        /// </summary>
        private static Random r = new Random();
        private static byte byIdentify = 0;
        #endregion

        #region --收发--
        /// <summary>
        /// 转为字节数组
        /// </summary>
        public byte[] ToBytes
        {
            get
            {
                // An empty data field cannot be encoded, because the length byte holds Count-1.
                if (Data.Count == 0) throw new Exception("数据域空的");

                List<byte> frame = new List<byte>();
                frame.Add(0x68);
                frame.Add(DestMAC);
                frame.Add(FuncID);
                frame.Add(ParamID);
                // For example, 7 data bytes give a length byte of 6.
                frame.Add((byte)(Data.Count - 1));
                frame.AddRange(Data);

                UInt16 sum = 0;
                for (int i = 0; i < frame.Count; i++)
                    sum += frame[i];
                sum %= 65535;

                byte[] sumBytes = BitConverter.GetBytes(sum);
                // The checksum covers the start byte through the last data byte and is stored high
                // byte first; BitConverter is little-endian here, so index 1 is the high byte.
                frame.Add(sumBytes[1]);
                frame.Add(sumBytes[0]);

                frame.Add(0x16);

                return frame.ToArray();
            }
        }

        /// <summary>
        /// 收到的字节数组转为应答结构
        /// </summary>
        /// <param name="bytes"></param>
        public void Parse(byte[] bytes,int begin)
        {
            DestMAC = bytes[begin + 1];
            FuncID = bytes[begin + 2];            
            ParamID = bytes[begin + 3];

            Data.Clear();
            // A length byte N gives N+1 data bytes, starting at begin+5.
            for (int i = 0; i <= bytes[begin + 4]; i++)
                Data.Add(bytes[begin + 5 + i]);

            int identify = -1;
            switch (FuncID & 0x0f)
            { 
                case 0:
                    function = FuncStyle.Reserve;
                    break;
                case 1:
                    function = FuncStyle.SerialWrite;
                    // A write reply confirms the value sent last, which Send stored in freqSend.
                    if (Parameter == ParamStyle.Frequence)
                        ComProtocol.Frequence = ComProtocol.freqSend;
                    break;
                case 2:
                    function = FuncStyle.SerialRead;
                    if (Parameter == ParamStyle.Frequence)
                        ComProtocol.Frequence = Data[0];
                    break;
                case 3:
                    // A measurement frame holds a flags byte, then two signed 24-bit big-endian
                    // values in thousandths. The first byte is shifted to the top and back down by
                    // 8 to carry its sign: FF FF FF gives -1, that is -0.001, and 00 03 E8 gives
                    // 1.000.
                    if (Data.Count == 7)
                    {
                        // key0 needs bits 0 and 2 of the flags byte; key1 needs mask 80 (0x50),
                        // which is bits 4 and 6.
                        key0 = (Data[0] & 5) == 5;
                        key1 = (Data[0] & 80) == 80;
                        value0 = Data[1] << 24 >> 8;
                        value0 += Data[2] << 8;
                        value0 += Data[3];
                        value0 /= 1000.0f;

                        value1 = Data[4] << 24 >> 8;
                        value1 += Data[5] << 8;
                        value1 += Data[6];
                        value1 /= 1000.0f;
                    }
                    function = FuncStyle.ModeA;
                    break;
                case 4:
                    // Passes when the first reply byte equals byIdentify from the last challenge.
                    identify = (Data[0]==byIdentify)?1:0;
                    function = FuncStyle.Identify;
                    break;
                case 15:
                    function = FuncStyle.Error;
                    break;
                default:
                    function = FuncStyle.Unknown;
                    break;
            }

            if(function==FuncStyle.SerialRead || function==FuncStyle.SerialWrite)
            {
                if (Parameter == ParamStyle.Frequence) express ="频率: " + ComProtocol.Frequence;
            }
            if (function == FuncStyle.Identify) express = identify==1? "(通过)": "(失败)";
            if (function == FuncStyle.ModeA) express = "切换到模式A";
        }
        #endregion


        public bool NeedResp
        {
            // Bit 7 clear means a response is requested; setting true clears it and setting false
            // sets it.
            get { return (FuncID & 0x80) == 0; }
            set
            {
                if (value) FuncID &= (0x7f);
                else FuncID |= (0x80);
            }
        }
        /// <summary>
        /// 功能
        /// </summary>
        public FuncStyle Function
        {
            get { return function; }
            set
            {
                // Only the low four bits are replaced, so the response bit survives.
                FuncID &= 0xf0;
                switch (function = value)
                {
                    case FuncStyle.Reserve: break;
                    case FuncStyle.SerialWrite: FuncID |= 0x01; break;
                    case FuncStyle.SerialRead: FuncID |= 0x02; break;
                    case FuncStyle.ModeA: FuncID |= 0x03; break;
                    case FuncStyle.Identify:
                        FuncID |= 0x04;
                        // Identify challenge: four random bytes plus a fifth that XORs them with a
                        // seed, while byIdentify keeps their XOR with another seed for checking
                        // the reply. Data is replaced, so any earlier data is lost.
                        byte sum = 0x53;
                        byIdentify = 0x5A;

                        byte[] n = new byte[4];
                        r.NextBytes(n);
                        Data.Clear();
                        for (int i = 0; i < n.Length;i++ )
                        {
                            Data.Add(n[i]);
                            sum ^= n[i];
                            byIdentify ^= n[i];
                        }
                        Data.Add(sum);
                        break;
                    case FuncStyle.Error: FuncID |= 0x0f; break;
                }
            }
        }

        /// <summary>
        /// 参数
        /// </summary>
        public ParamStyle Parameter
        {
            get
            {
                // Only parameter 0x00 is known; any other ParamID throws, including when Parse
                // reads it for a write or read reply.
                switch (ParamID)
                {
                    default: throw new Exception("未知参数类型");
                    case 0x00: return ParamStyle.Frequence;
                }
            }
            set
            {
                switch (value)
                {
                    default: throw new Exception("未定义参数类型");
                    case ParamStyle.Frequence: ParamID = 0x00; break;
                }
            }
        }

        /// <summary>
        /// Raw values captured at the last zeroing and subtracted from each reading; SzNetCardArc
        /// saves and loads them.
        /// </summary>
        public static float zero0 = 0f;
        public static float zero1 = 0f;

        /// <summary>
        /// Set by Channel.SetZero and cleared by the next measurement frame, which takes its raw
        /// value as the offset.
        /// </summary>
        public static bool zeroRequested0 = false;
        public static bool zeroRequested1 = false; 

        /// <summary>
        /// AllBytes is a hex dump filled for checksum and end-byte failures; an error of null means
        /// the frame is usable.
        /// </summary>
        public string AllBytes;
        public string error;
    }
}
