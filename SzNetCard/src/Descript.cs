/*
 * Describes an instrument for the method: a control whose panel is a DescriptUC and whose method
 * data is a DescriptData. The data holds an instrument style chosen by InsStyle, an item list for
 * it, and per-style indices with their own item lists, plus a note. DisplayMethodRefresh hands the
 * data to the panel in either direction, and View passes content and data to the panel. The
 * instrument state decides through Set whether the panel is enabled. Write and Read share one
 * versioned layout that stores only the group of the current style, and SameAs compares only that
 * group.
 */
using System.Collections.Generic;
using System.IO;
using Common.ICtrls;

namespace SzNetCard
{
    class Descript : Ctrl
    {
        public Descript(string name)
        {
            Name = name;
            Display = new DescriptUC(this);
            Method = new DescriptData();
        }

        /// <summary>
        /// Both directions go to the panel together with the method data. The flag is passed on
        /// unchanged and the result is always true, so a refused value cannot be reported from
        /// here.
        /// </summary>
        public override bool DisplayMethodRefresh(bool read)
        {
            (Display as DescriptUC).Refresh(read, Method as DescriptData);
            return true;
        }

        public override void View(Content content)
        {
            (Display as DescriptUC).View(content, Method as DescriptData);
        }
        public override void NotifyInstruChanged(InstruState old, InstruState state)
        {
            // The panel gets Set(false) in Process0 and WaveScan, and Set(true) in every other
            // state.
            bool busy = (state == InstruState.Process0 || state == InstruState.WaveScan);
            (Display as DescriptUC).Set(!busy);
        }
    }

    /// <summary>
    /// Method data of the description. InsStyle picks which group is stored and compared: the Gc
    /// fields for 0, the Lc fields for 1 and the Ce fields for 3. Style 2 has no group of its own.
    /// </summary>
    class DescriptData : IMethod
    {
        /// <summary>
        /// Starts at 1, so a new description uses the Lc group; New resets it to the same value.
        /// </summary>
        public int InsStyle = 1;
        public List<string> InsItems = new List<string>();
        public int GcSampler = 0;
        public List<string> GcSamplerItems = new List<string>();
        public int GcDetector = 0;
        public List<string> GcDetectorItems = new List<string>();
        public int GcColumnT = 0;
        public List<string> GcColumnTItems = new List<string>();

        public int LcGradient = 0;
        /// <summary>
        /// Defaults to 2 here and in New. It is written right after LcGradient and is compared in
        /// SameAs only while InsStyle is 1.
        /// </summary>
        public int LcGradientCmpdN = 2;
        public List<string> LcGradientItems = new List<string>();
        public int LcDetector = 0;
        public List<string> LcDetectorItems = new List<string>();

        public int CeDetector = 0;
        public List<string> CeDetectorItems = new List<string>();

        public string Note = "";
        /// <summary>
        /// Restores the field initializers' values and empties every list. Read calls it first so
        /// that lists read from a stream never append to older items.
        /// </summary>
        public void New()
        {
            InsStyle = 1;
            InsItems.Clear();
            GcSampler = 0;
            GcSamplerItems.Clear();
            GcDetector = 0;
            GcDetectorItems.Clear();
            GcColumnT = 0;
            GcColumnTItems.Clear();
            LcGradient = 0;
            LcGradientCmpdN = 2;
            LcGradientItems.Clear();
            LcDetector = 0;
            LcDetectorItems.Clear();
            CeDetector = 0;
            CeDetectorItems.Clear();
            Note = "";
        }

        public void Write(BinaryWriter bw)
        {
            // The leading 0 is the layout version that Read switches on.
            bw.Write(0);
            bw.Write(InsStyle);
            bw.Write(InsItems.Count);
            for (int i = 0; i < InsItems.Count; i++)
                bw.Write(InsItems[i]);
            // Only the current style's group follows. For example, InsStyle 3 with CeDetector 1
            // and Ce items "a","b" writes 0, 3, the InsItems count and strings, then 1, 2, "a",
            // "b", and finally Note. Style 2 and any other value write nothing here.
            switch (InsStyle)
            {
                case 0:
                    bw.Write(GcSampler);
                    bw.Write(GcSamplerItems.Count);
                    for (int i = 0; i < GcSamplerItems.Count; i++)
                        bw.Write(GcSamplerItems[i]);
                    bw.Write(GcDetector);
                    bw.Write(GcDetectorItems.Count);
                    for (int i = 0; i < GcDetectorItems.Count; i++)
                        bw.Write(GcDetectorItems[i]);
                    bw.Write(GcColumnT);
                    bw.Write(GcColumnTItems.Count);
                    for (int i = 0; i < GcColumnTItems.Count; i++)
                        bw.Write(GcColumnTItems[i]);
                    break;
                case 1:
                    bw.Write(LcGradient);
                    bw.Write(LcGradientCmpdN);
                    bw.Write(LcGradientItems.Count);
                    for (int i = 0; i < LcGradientItems.Count; i++)
                        bw.Write(LcGradientItems[i]);
                    bw.Write(LcDetector);
                    bw.Write(LcDetectorItems.Count);
                    for (int i = 0; i < LcDetectorItems.Count; i++)
                        bw.Write(LcDetectorItems[i]);
                    break;
                case 2:
                    break;
                case 3:
                    bw.Write(CeDetector);
                    bw.Write(CeDetectorItems.Count);
                    for (int i = 0; i < CeDetectorItems.Count; i++)
                        bw.Write(CeDetectorItems[i]);
                    break;
            }
            bw.Write(Note);
        }

        public void Read(BinaryReader br)
        {
            // Only version 0 is parsed. For any other value the body is skipped and the next
            // string is taken as Note.
            int ver = br.ReadInt32();
            switch(ver)
            {
                case 0:
                    {
                        New();
                        InsStyle = br.ReadInt32();
                        int count = br.ReadInt32();
                        for (int i = 0; i < count; i++)
                            InsItems.Add(br.ReadString());
                        // Groups are read in the same order Write stores them. Style 2 matches no
                        // case and reads nothing, in step with Write.
                        switch (InsStyle)
                        {
                            case 0:
                                GcSampler = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    GcSamplerItems.Add(br.ReadString());
                                GcDetector = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    GcDetectorItems.Add(br.ReadString());
                                GcColumnT = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    GcColumnTItems.Add(br.ReadString());
                                break;
                            case 1:
                                LcGradient = br.ReadInt32();
                                LcGradientCmpdN = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    LcGradientItems.Add(br.ReadString());
                                LcDetector = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    LcDetectorItems.Add(br.ReadString());
                                break;
                            case 3:
                                CeDetector = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    CeDetectorItems.Add(br.ReadString());
                                break;
                        }
                    }
                    break;
            }
            // Note comes last in the layout, after the style group.
            Note = br.ReadString();
        }

        /// <summary>
        /// True when the style, the items, the current style's group and Note all match. Values in
        /// the groups of other styles are ignored, so two data that differ only there count as the
        /// same.
        /// </summary>
        public bool SameAs(DescriptData data)
        {
            if (InsStyle != data.InsStyle) return false;
            if (!SameAs(InsItems, data.InsItems)) return false;
            switch (InsStyle)
            {
                case 0:
                    if (GcSampler != data.GcSampler) return false;
                    if (!SameAs(GcSamplerItems, data.GcSamplerItems)) return false;
                    if (GcDetector != data.GcDetector) return false;
                    if (!SameAs(GcDetectorItems, data.GcDetectorItems)) return false;
                    if (GcColumnT != data.GcColumnT) return false;
                    if (!SameAs(GcColumnTItems, data.GcColumnTItems)) return false;
                    break;
                case 1:
                    if (LcGradient != data.LcGradient) return false;
                    if (LcGradientCmpdN != data.LcGradientCmpdN) return false;
                    if (!SameAs(LcGradientItems, data.LcGradientItems)) return false;
                    if (LcDetector != data.LcDetector) return false;
                    if (!SameAs(LcDetectorItems, data.LcDetectorItems)) return false;
                    break;
                case 2:
                    break;
                case 3:
                    if (CeDetector != data.CeDetector) return false;
                    if (!SameAs(CeDetectorItems, data.CeDetectorItems)) return false;
                    break;
            }
            if (Note != data.Note) return false;
            return true;
        }

        /// <summary>
        /// Two lists are equal when they have the same length and equal strings at each index,
        /// using ordinal string equality.
        /// </summary>
        private bool SameAs(List<string> items1, List<string> items2)
        {
            if (items1.Count != items2.Count) return false;
            for (int i = 0; i < items1.Count; i++)
                if (items1[i] != items2[i]) return false;
            return true;
        }
    }
}
