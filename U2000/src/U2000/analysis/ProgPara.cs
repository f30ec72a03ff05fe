/*
 * Holds the settings used for integration in the analysis: global values on Integral, plus a list
 * of ProgPara entries that each carry thresholds for a time window [TimeA, TimeB), and a list of
 * ManuCommand entries. Integral.RearrangeTime puts each window in order and then sorts the entries
 * by start time. Identical compares fields and then list entries by index. From makes a copy by
 * cloning each list entry. Read and Write use a leading version number followed by fields in a
 * fixed order, so the two methods must be changed together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace U2000.analysis
{
    /// <summary>
    /// Sorting orders instances only by TimeA; the other fields play no part in the order.
    /// </summary>
    public class ProgPara : IComparable
    {

        public float TimeA = -1;
        public float TimeB = -1;
        public float MinWidth = 0;
        public float MinHeight = 1;
        public float Drift = 0;
        public float MinArea = 10;
        public float Negtive = -10;
        public bool Lock = false;
        public bool Tail = false;
        public bool Hold = false;
        /// <summary>
        /// Half-open window: a time equal to TimeB falls outside. With the default TimeA = TimeB =
        /// -1, no time is contained. Assumes TimeA &lt;= TimeB (see RearrangeTime).
        /// </summary>
        public bool Contain(float time)
        {
            return TimeA <= time && time < TimeB;

        }//Contain
        public override string ToString()
        {
            // TimeA and TimeB are left out, and flags are shown as check or cross marks, so the
            // defaults give "0,1,0,10,-10,×,×,×".
            return MinWidth + "," +
                                MinHeight + "," +
                                Drift + "," +
                                  MinArea + "," +
                                  Negtive + "," +
                                  (Lock ? "√" : "×") + "," +
                                   (Tail ? "√" : "×") + "," +
                                    (Hold ? "√" : "×");
        }//ToString

        /// <summary>
        /// Swaps the bounds when they are reversed, so (5, 2) becomes (2, 5); equal bounds are left
        /// as they are. Contain needs this order to match anything.
        /// </summary>
        public void RearrangeTime()
        {
            if (TimeA <= TimeB) return;
            float f = TimeA;
            TimeA = TimeB;
            TimeB = f;
        }//RearrangeTime
        public int CompareTo(object obj)
        {
            ProgPara para = obj as ProgPara;
            // Entries with equal TimeA compare as equal, and List.Sort does not keep the relative
            // order of equal entries.
            return TimeA.CompareTo(para.TimeA);
        }//CompareTo
        public bool Identical(ProgPara para)
        {
            // Float fields are compared exactly, so values that differ only by rounding count as
            // different.
            if (TimeA != para.TimeA) return false;
            if (TimeB != para.TimeB) return false;
            if (MinWidth != para.MinWidth) return false;
            if (MinHeight != para.MinHeight) return false;
            if (Drift != para.Drift) return false;
            if (MinArea != para.MinArea) return false;
            if (Negtive != para.Negtive) return false;
            if (Lock != para.Lock) return false;
            if (Tail != para.Tail) return false;
            if (Hold != para.Hold) return false;
            return true;
        }//Identical
        /// <summary>
        /// All fields are value types, so the copy shares no state with the source. Called on an
        /// Argument, this still returns a plain ProgPara without the Argument fields.
        /// </summary>
        public ProgPara Clone()
        {
            ProgPara para = new ProgPara();
            para.From(this);
            return para;
        }//Clone
            public void From(ProgPara para)
        {
            TimeA = para.TimeA;
            TimeB = para.TimeB;
            MinWidth = para.MinWidth;
            MinHeight = para.MinHeight;
            Drift = para.Drift;
            MinArea = para.MinArea;
            Negtive = para.Negtive;
            Lock = para.Lock;
            Tail = para.Tail;
            Hold = para.Hold;
        }//From
        public void Read(BinaryReader br)
        {
            // Only version 0 is understood; for any other version nothing more is read and the
            // current field values stay as they were.
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    TimeA = br.ReadSingle();
                    TimeB = br.ReadSingle();
                    MinWidth = br.ReadSingle();
                    MinHeight = br.ReadSingle();
                    Drift = br.ReadSingle();
                    MinArea = br.ReadSingle();
                    Negtive = br.ReadSingle();
                    Lock = br.ReadBoolean();
                    Tail = br.ReadBoolean();
                    Hold = br.ReadBoolean();
                    break;

            }//switch

        }//Read
        /// <summary>
        /// The layout is an int version, then seven singles, then three booleans, in the same order
        /// that Read expects.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            const int ver = 0;
            bw.Write(ver);
            bw.Write(TimeA);
            bw.Write(TimeB);
            bw.Write(MinWidth);
            bw.Write(MinHeight);
            bw.Write(Drift);
            bw.Write(MinArea);
            bw.Write(Negtive);
            bw.Write(Lock);
            bw.Write(Tail);
            bw.Write(Hold);
        }//Write
    }//class ProgPara

    /// <summary>
    /// Adds tuning fields to ProgPara. Identical, From, Clone, Read and Write here cover only the
    /// inherited fields, so these values are not copied, compared or saved by them.
    /// </summary>
    public class Argument : ProgPara
    {
        public const int MinWinNum = 2;

        public int Merge;
        public int hfMerge;
        public float merge;
        public float slope;
        public int FROM;

		/// <summary>
		/// Static, so one value is shared by all instances, unlike the per-instance fields around
		/// it.
		/// </summary>
		public static int filter=1;
        public float freq=20;
        public float horz_l=2;
        public float horz_s=3;
        public float NoiseScaleFactor=0.8f;
        public float pnLine;
        public float lstWidthT;
        public float horzL;
        public float horzL5;
        public float againstK=0.05f;
        public float againstWH=0.1f;
        public float tgntAreaF=5;
        public float tgntSlopeF=3;
    }//class Argument

    public class Integral
    {
        public void RearrangeTime()
        {
            // Each window is put in order before sorting because Sort keys on TimeA, which must be
            // the lower bound. For example, entries (8, 3) and (5, 6) become (3, 8) and (5, 6),
            // then sort as (3, 8), (5, 6).
            for (int i = 0; i < ProgParas.Count; i++) ProgParas[i].RearrangeTime();
            ProgParas.Sort();
        }//RearrangeTime
        public bool Identical(Integral integral)
        {
            if (MinWidth != integral.MinWidth) return false;
            if (MinHeight != integral.MinHeight) return false;
            if (SampleAmount != integral.SampleAmount) return false;
            if (MinArea != integral.MinArea) return false;
            if (LockTime != integral.LockTime) return false;
            if (AutoWidthT != integral.AutoWidthT) return false;
            if (Drift != integral.Drift) return false;
            if (Negtive != integral.Negtive) return false;
            if (DeductBkgnd != integral.DeductBkgnd) return false;

            // Lists are compared entry by entry at the same index, so the same entries in a
            // different order count as different.
            if (ProgParas.Count != integral.ProgParas.Count) return false;
            for (int i = 0; i < ProgParas.Count; i++) if (!ProgParas[i].Identical(integral.ProgParas[i])) return false;

            if (ManuCommands.Count != integral.ManuCommands.Count) return false;
            for (int i = 0; i < ManuCommands.Count; i++) if (!ManuCommands[i].Identical(integral.ManuCommands[i])) return false;

            return true;
        }//Identical
        public void From(Integral integral)
        {
            this.MinWidth = integral.MinWidth;
            this.MinHeight = integral.MinHeight;
            this.SampleAmount = integral.SampleAmount;
            this.MinArea = integral.MinArea;
            this.LockTime = integral.LockTime;
            this.AutoWidthT = integral.AutoWidthT;
            this.Drift = integral.Drift;
            this.Negtive = integral.Negtive;
            this.DeductBkgnd = integral.DeductBkgnd;
            // The lists are cleared first so that they are replaced rather than added to. Each
            // entry is a Clone result, so editing a ProgPara in one Integral does not change the
            // other.
            ProgParas.Clear();
            for (int i = 0; i < integral.ProgParas.Count; i++) ProgParas.Add(integral.ProgParas[i].Clone());
            ManuCommands.Clear();
            for (int i = 0; i < integral.ManuCommands.Count; i++) ManuCommands.Add(integral.ManuCommands[i].Clone());
        }
        public void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    MinWidth = br.ReadSingle();
                    MinHeight = br.ReadSingle();
                    SampleAmount = br.ReadSingle();
                    MinArea = br.ReadSingle();
                    LockTime = br.ReadSingle();
                    AutoWidthT = br.ReadSingle();
                    Drift = br.ReadSingle();
                    Negtive = br.ReadSingle();
                    DeductBkgnd = br.ReadBoolean();

                    // Each list is read as an int count followed by that many entries. Clearing
                    // first makes Read replace the lists instead of adding to them.
                    ProgParas.Clear();
                    int count = br.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        ProgPara pp = new ProgPara();
                        pp.Read(br);
                        ProgParas.Add(pp);
                    }//for i

                    ManuCommands.Clear();
                    count = br.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        ManuCommand mc = new ManuCommand();
                        mc.Read(br);
                        ManuCommands.Add(mc);
                    }//for i

                    break;

            }//switch
        }//Read
        /// <summary>
        /// Each entry writes its own version number. The order of the global fields and the
        /// count-prefixed lists must match Read's case 0.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            const int ver = 0;
            bw.Write(ver);
            bw.Write(MinWidth);
            bw.Write(MinHeight);
            bw.Write(SampleAmount);
            bw.Write(MinArea);
            bw.Write(LockTime);
            bw.Write(AutoWidthT);
            bw.Write(Drift);
            bw.Write(Negtive);
            bw.Write(DeductBkgnd);

            bw.Write(ProgParas.Count);
            for (int i = 0; i < ProgParas.Count; i++) ProgParas[i].Write(bw);

            bw.Write(ManuCommands.Count);
            for (int i = 0; i < ManuCommands.Count; i++) ManuCommands[i].Write(bw);
        }//Write

        /// <summary>
        /// These defaults differ from ProgPara's: MinWidth is 1 here against 0, and MinHeight is
        /// 0.1 against 1.
        /// </summary>
        public float MinWidth =1;
        public float MinHeight =0.1f;
        public float SampleAmount = 100;
        public float MinArea=10;
        public float LockTime = 0.1f;
        public float AutoWidthT = 0;
        public float Drift=0;
        public float Negtive=-10;
        public bool DeductBkgnd=false;

        /// <summary>
        /// Both lists are created with the object, so From, Read and Identical can use them without
        /// a null check unless the fields are reassigned.
        /// </summary>
        public List<ProgPara> ProgParas = new List<ProgPara>();
        public List<ManuCommand> ManuCommands = new List<ManuCommand>();
    }//class Integral
}//namespace analysis
