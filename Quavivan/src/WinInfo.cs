/*
 * Holds one window's saved view state: column item lists for the combined results and the
 * summaries, graph and print options, the scale style, the chosen target, folder and filter with
 * their history lists, a date range and folder options. Read and Write store it on a binary stream
 * as a version number followed by every field, so the two methods must keep the same order field
 * for field. Each list is stored as its count followed by its items. ViewPrint and GraphOpt are
 * written inside this stream through their own Read and Write.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Common;
using U2000.data;
using Common.MethodUC;

namespace Quavivan
{
    class WinInfo
    {
        public List<gvColumnItem> CombRltCIs = new List<gvColumnItem>();
        public List<gvColumnItem> SmyComCIs = new List<gvColumnItem>();
        public List<gvColumnItem> SmyRltCIs = new List<gvColumnItem>();
        public bool Overlap = false;
        public string SstFile = "";
        public int Sensor = 20;
        public int SmyViewStyle;
        public GraphOpt GraphOpt = new GraphOpt();
        public ViewPrint ViewPrint = new ViewPrint();
        public ScaleStyle ScaleStyle = ScaleStyle.s100;
        public string Target = "";
        public string Folder = "";
        public string Filter = "";
        public List<string> Targets = new List<string>();
        public List<string> Folders = new List<string>();
        public List<string> Filters = new List<string>();
        /// <summary>
        /// Both dates default to the moment the object is created.
        /// </summary>
        public DateTime dtFrom = DateTime.Now;
        public DateTime dtTo = DateTime.Now;
        public bool IncludeSub = false;
        public string DownFolder = "";

        public void Read(BinaryReader br)
        {
            // Only version 0 is read; for any other value nothing more is read and every field
            // keeps its current value.
            int ver = br.ReadInt32();
            if (ver == 0)
            {
                Overlap = br.ReadBoolean();
                // Each list is cleared before loading, so Read replaces its contents rather than
                // adding to them.
                CombRltCIs.Clear();
                // A count is followed by that many records; for example, a count of 2 is followed
                // by two gvColumnItem blocks.
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    gvColumnItem gvci = new gvColumnItem();
                    gvci.Read(br);
                    CombRltCIs.Add(gvci);
                }
                SmyComCIs.Clear();
                count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    gvColumnItem gvci = new gvColumnItem();
                    gvci.Read(br);
                    SmyComCIs.Add(gvci);
                }
                SmyRltCIs.Clear();
                count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    gvColumnItem gvci = new gvColumnItem();
                    gvci.Read(br);
                    SmyRltCIs.Add(gvci);
                }
                SmyViewStyle = br.ReadInt32();
                SstFile = br.ReadString();
                Sensor = br.ReadInt32();
                GraphOpt.Read(br);
                // ViewPrint reads its base data and then its own versioned block at this point in
                // the stream.
                ViewPrint.Read(br);
                // The scale style is stored by name, not by number, so reordering the enum keeps
                // old files valid; an unknown name falls back to s100.
                int idx = Array.IndexOf(Enum.GetNames(typeof(ScaleStyle)), br.ReadString());
                // The cast uses the name's position in Enum.GetNames, which lists names in value
                // order, so it matches while ScaleStyle's values run 0, 1, 2 in sequence; for
                // example, position 2 becomes (ScaleStyle)2.
                ScaleStyle = idx >= 0 ? (ScaleStyle)idx : ScaleStyle.s100;
                Target = br.ReadString();
                Folder = br.ReadString();
                Filter = br.ReadString();
                count = br.ReadInt32();
                Targets.Clear();
                for (int i = 0; i < count; i++) Targets.Add(br.ReadString());
                count = br.ReadInt32();
                Folders.Clear();
                for (int i = 0; i < count; i++) Folders.Add(br.ReadString());
                count = br.ReadInt32();
                Filters.Clear();
                for (int i = 0; i < count; i++) Filters.Add(br.ReadString());
                // FromBinary and ToBinary carry the DateTime's Kind along with its ticks.
                dtFrom = DateTime.FromBinary(br.ReadInt64());
                dtTo = DateTime.FromBinary(br.ReadInt64());
                IncludeSub = br.ReadBoolean();                
                DownFolder = br.ReadString();
            }
        }

        public void Write(BinaryWriter bw)
        {
            // Version 0 matches the only branch Read accepts.
            int ver = 0;
            bw.Write(ver);
            bw.Write(Overlap);
            bw.Write(CombRltCIs.Count);
            for (int i = 0; i < CombRltCIs.Count; i++) CombRltCIs[i].Write(bw);
            bw.Write(SmyComCIs.Count);
            for (int i = 0; i < SmyComCIs.Count; i++) SmyComCIs[i].Write(bw);
            bw.Write(SmyRltCIs.Count);
            for (int i = 0; i < SmyRltCIs.Count; i++) SmyRltCIs[i].Write(bw);
            bw.Write(SmyViewStyle);
            bw.Write(SstFile);
            bw.Write(Sensor);
            GraphOpt.Write(bw);
            ViewPrint.Write(bw);
            // The enum is written by name, and Read maps the name back to a value.
            bw.Write(ScaleStyle.ToString());
            bw.Write(Target);
            bw.Write(Folder);
            bw.Write(Filter);
            bw.Write(Targets.Count);
            for (int i = 0; i < Targets.Count; i++) bw.Write(Targets[i]);
            bw.Write(Folders.Count);
            for (int i = 0; i < Folders.Count; i++) bw.Write(Folders[i]);
            bw.Write(Filters.Count);
            for (int i = 0; i < Filters.Count; i++) bw.Write(Filters[i]);
            bw.Write(dtFrom.ToBinary());
            bw.Write(dtTo.ToBinary());
            bw.Write(IncludeSub);
            bw.Write(DownFolder);
        }
    }
}
