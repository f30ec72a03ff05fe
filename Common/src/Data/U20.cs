using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Common.Display;
using Common.ICtrls;
using Common.UserMgr;
using U2000;
using U2000.analysis;
using U2000.data;

namespace Common.Data
{
    /// <summary>
    /// The chromatogram document of both programs: the analysis pipeline and AIA fields of
    /// ChromatogramData, plus the sample file (.NCH) with its method, users, archives and backup state.
    /// .NCH layout (BinaryWriter, UTF-8 strings): Int32 version 0; Single frequency (Hz); the AIA
    /// attributes of Attrs (String or Single each); Int32 n + n Single signal; Boolean background, then
    /// its String file, Single frequency, Int32 n + n Single; Int32 n auxiliary curves (Int32 style,
    /// String name, String unit, Single maxV, Int32 m + m Int32 point index, Int32 m + m Single value);
    /// the method (Method.MtdWrite); String make stamp; sample user and holder (UserLabel each);
    /// Int32 n + n (UserLabel, Int64 time) signatures; Int32 n + n String holder changes; String
    /// exp-info; Int32 n + n Archive; Int32 idxCurArch; String backup target, folder and name.
    /// Results are not stored: processing the signal with the method gives them again.
    /// </summary>
    public partial class U20 : ChromatogramData
    {
        /// <summary>The grids of the window whose method tables the chromatograms read and write.</summary>
        public static DataGridView gvItgGlobal, gvItgTimeProg, gvItgManual, gvCmpds, gvCalibLevels, gvResult;
        /// <summary>The processing frequency (Hz) given to N2000 .DAT files, which carry none.</summary>
        public static float N2000DatFreq = 20;

        public Method method = new Method();
        /// <summary>The channel the data comes from while acquiring.</summary>
        public IChannel iChnl;
        /// <summary>The auxiliary curves recorded with the data.</summary>
        public List<ShowCurve> scAuxis = new List<ShowCurve>();
        /// <summary>Drawn as a background trace.</summary>
        public bool IsBkGnd;
        public Color MultiColor;
        /// <summary>The display range to keep for this file.</summary>
        public DisLg TempToSave;
        /// <summary>The save dialog kept for this document.</summary>
        public object fmSave;

        /// <summary>The user who opened the file.</summary>
        public User login;
        /// <summary>The user who holds the file.</summary>
        public User Current;
        /// <summary>The holder as last recorded in U2000_currents (or as loaded).</summary>
        User recorded;
        /// <summary>The user who acquired the sample.</summary>
        public UserLabel U2000_sample = new UserLabel();
        /// <summary>The experiment information, as ExpInfo.ToArchive gives it.</summary>
        public string U2000_expinfo;
        public List<UserLabelTime> U2000_chargers = new List<UserLabelTime>();
        /// <summary>The changes of holder, "user|date|modifier" each.</summary>
        public List<string> U2000_currents = new List<string>();
        public List<Archive> archives = new List<Archive>();
        public int idxCurArch = -1;
        /// <summary>The bytes of the file as last saved (or loaded).</summary>
        public byte[] SaveBytes;
        /// <summary>Who made the sample, where and when (SetMake); empty for a file made elsewhere.</summary>
        string make = "";

        public Image EiImage;
        public Image IcImage;
        /// <summary>The instrument-configuration tables the IcImage is drawn from.</summary>
        public List<Content> IcTables = new List<Content>();

        /// <summary>Acquired by this software (SetMake).</summary>
        public bool IsMy { get { return make != ""; } }
        /// <summary>Saved with changes after its acquisition: it holds more than the first archive.</summary>
        public bool Modified { get { return archives.Count > 1; } }
        /// <summary>A backup location is recorded in the file.</summary>
        public bool Backuped { get { return BackupTarget != ""; } }
        /// <summary>Where the file was backed up; kept in the file.</summary>
        public string BackupTarget { get; set; } = "";
        public string BackupFolder { get; set; } = "";
        public string BackupName { get; set; } = "";
        /// <summary>The status texts and download progress of the last backup commands.</summary>
        public string BackupVerify { get; set; } = "";
        public string BackupGetFile { get; set; } = "";
        public string BackupDelete { get; set; } = "";
        public string BackupInfo { get; set; } = "";
        public float BackupGetV { get; set; }
        ShowBackupInfoHandler showBackupInfo;

        /// <summary>
        /// The login user may write this file: an administrator always, the holder, and an assistant
        /// unless an administrator holds it.
        /// </summary>
        public bool rWrite
        {
            get { return login != null && (login.rank == -1 || Same(login, Current) || login.rank == -2 && Current != null && Current.rank != -1); }
        }
        static bool Same(User a, User b) { return a != null && b != null && a.name == b.name && a.rank == b.rank; }

        public Archive CurArchive { get { return idxCurArch >= 0 && idxCurArch < archives.Count ? archives[idxCurArch] : null; } }

        /// <summary>The unit of the amounts: the scale unit when amounts are scaled, else the first unit of a calibration level.</summary>
        public string AmountUnit
        {
            get
            {
                if (method.Calculate.D.UseAmtScale) return method.Calculate.D.ScaleUnit;
                foreach (U2000.calibrate.Compound c in method.Compounds.D.List)
                    foreach (U2000.calibrate.Level l in c.levels)
                        if (!string.IsNullOrEmpty(l.unit)) return l.unit;
                return "";
            }
        }

        /// <summary>"*" while the method differs from the current archive's (or there is none), that is while a save would archive changes.</summary>
        public string PrefixName { get { return CurArchive == null || !CurArchive.method.Identical(method) ? "*" : ""; } }

        string baseNoiseDrift = "";
        /// <summary>The noise and drift text of the last BaseTest.</summary>
        public string BaseNoiseDrift { get { return baseNoiseDrift; } }

        /// <summary>Reads an .NCH, .CDF, N2000 .DAT or .TXT file for that user; false (with its message) when it does not parse.</summary>
        public bool Load(User login, string file)
        {
            this.login = login;
            ordinate_values.Clear();
            string kind = Path.GetExtension(file).ToUpper();
            bool ok;
            if (kind == ".CDF")
            {
                ok = base.Load(file, false);
                if (ok && actual_sampling_interval > 0) analyse.argu.freq = 1 / actual_sampling_interval;
            }
            else ok = gbl.Load(kind == ".NCH" ? Read : kind == ".DAT" ? ReadDat : kind == ".TXT" ? new ReadB(ReadTxt)
                : br => { throw new NotSupportedException(txts.U2000.ParseFail + kind); }, file, Path.GetFileName(file));
            if (!ok) return false;
            fullname = file;
            path = Path.GetDirectoryName(file);
            name = Path.GetFileNameWithoutExtension(file);
            ext = Path.GetExtension(file);
            if (kind == ".NCH") SaveBytes = File.ReadAllBytes(file);
            else Current = login;
            recorded = Current;
            return true;
        }

        /// <summary>Writes path\name.NCH.</summary>
        public bool Save()
        {
            string file = (path.EndsWith("\\") ? path : path + "\\") + name + ".NCH";
            MemoryStream ms = new MemoryStream();
            using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8)) Write(bw);
            byte[] bytes = ms.ToArray();
            if (!gbl.Save(bw => bw.Write(bytes), file)) return false;
            SaveBytes = bytes;
            fullname = file;
            ext = ".NCH";
            return true;
        }

        /// <summary>The AIA attributes kept in an .NCH.</summary>
        static readonly string[] Attrs = { "experiment_title", "sample_amount", "sample_injection_volume", "sample_id_comments",
            "detection_method_name", "detector_name", "detection_method_comments", "injection_date_time_stamp", "detector_unit",
            "operator_name", "peak_amount_unit", "actual_delay_time" };

        void Write(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(analyse.argu.freq);
            foreach (string a in Attrs)
            {
                object v = typeof(CdfDataFile).GetField(a).GetValue(this);
                if (v is float) bw.Write((float)v); else bw.Write((string)v ?? "");
            }
            WriteFloats(bw, ordinate_values);
            bw.Write(background != null);
            if (background != null)
            {
                bw.Write(background.file ?? "");
                bw.Write(background.freq);
                WriteFloats(bw, background.ordinate_values);
            }
            bw.Write(scAuxis.Count);
            foreach (ShowCurve c in scAuxis)
            {
                bw.Write(c.style);
                bw.Write(c.name ?? "");
                bw.Write(c.unit ?? "");
                bw.Write(c.maxV);
                bw.Write(c.auxNs.Count);
                foreach (int n in c.auxNs) bw.Write(n);
                WriteFloats(bw, c.values);
            }
            method.MtdWrite(bw);
            bw.Write(make);
            U2000_sample.Write(bw);
            (Current != null ? Current.UI : new UserLabel()).Write(bw);
            bw.Write(U2000_chargers.Count);
            foreach (UserLabelTime t in U2000_chargers)
            {
                t.Write(bw);
                bw.Write(t.time.ToBinary());
            }
            bw.Write(U2000_currents.Count);
            foreach (string s in U2000_currents) bw.Write(s);
            bw.Write(U2000_expinfo ?? "");
            bw.Write(archives.Count);
            foreach (Archive a in archives) a.Write(bw);
            bw.Write(idxCurArch);
            bw.Write(BackupTarget);
            bw.Write(BackupFolder);
            bw.Write(BackupName);
        }

        void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            if (ver != 0) throw new InvalidDataException(txts.U2000.ParseFail + ver);
            analyse.argu.freq = br.ReadSingle();
            foreach (string a in Attrs)
            {
                FieldInfo f = typeof(CdfDataFile).GetField(a);
                f.SetValue(this, f.FieldType == typeof(float) ? (object)br.ReadSingle() : br.ReadString());
            }
            ordinate_values = ReadFloats(br);
            background = null;
            if (br.ReadBoolean())
                background = new Background { file = br.ReadString(), freq = br.ReadSingle(), ordinate_values = ReadFloats(br) };
            scAuxis.Clear();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                ShowCurve c = new ShowCurve(false) { style = br.ReadInt32(), name = br.ReadString(), unit = br.ReadString(), maxV = br.ReadSingle() };
                int m = br.ReadInt32();
                for (int k = 0; k < m; k++) c.auxNs.Add(br.ReadInt32());
                c.values = ReadFloats(br);
                scAuxis.Add(c);
            }
            method = new Method();
            method.MtdRead(br);
            make = br.ReadString();
            U2000_sample = new UserLabel();
            U2000_sample.Read(br);
            UserLabel holder = new UserLabel();
            holder.Read(br);
            Current = holder.name == "" ? null : Gbl.users.Find(u => u.name == holder.name && u.rank == holder.rank)
                ?? new User { name = holder.name, rank = holder.rank };
            U2000_chargers.Clear();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                UserLabelTime t = new UserLabelTime();
                t.Read(br);
                t.time = DateTime.FromBinary(br.ReadInt64());
                U2000_chargers.Add(t);
            }
            U2000_currents.Clear();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++) U2000_currents.Add(br.ReadString());
            U2000_expinfo = br.ReadString();
            archives.Clear();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                Archive a = new Archive();
                a.Read(br);
                archives.Add(a);
            }
            idxCurArch = br.ReadInt32();
            BackupTarget = br.ReadString();
            BackupFolder = br.ReadString();
            BackupName = br.ReadString();
        }

        static void WriteFloats(BinaryWriter bw, List<float> vs)
        {
            bw.Write(vs.Count);
            foreach (float v in vs) bw.Write(v);
        }

        static List<float> ReadFloats(BinaryReader br)
        {
            int n = br.ReadInt32();
            List<float> vs = new List<float>(n);
            for (int i = 0; i < n; i++) vs.Add(br.ReadSingle());
            return vs;
        }

        /// <summary>
        /// N2000 .DAT: no header, 8 bytes a point, Int32 signal × 1000 then Int32 0 (as U2000on exports
        /// it); the frequency is N2000DatFreq.
        /// </summary>
        void ReadDat(BinaryReader br)
        {
            long length = br.BaseStream.Length;
            if (length % 8 != 0 || N2000DatFreq <= 0) throw new InvalidDataException(txts.U2000.ParseFail + "DAT");
            for (long i = 0; i < length / 8; i++)
            {
                ordinate_values.Add(br.ReadInt32() / 1000f);
                br.ReadInt32();
            }
            analyse.argu.freq = N2000DatFreq;
        }

        /// <summary>
        /// Text: an optional header line "Time[min] Signal[unit]", then rows of time (min) and signal,
        /// separated by tabs or spaces; the frequency follows from the times.
        /// </summary>
        void ReadTxt(BinaryReader br)
        {
            List<float> ts = new List<float>();
            StreamReader sr = new StreamReader(br.BaseStream);
            for (string line = sr.ReadLine(); line != null; line = sr.ReadLine())
            {
                string[] cs = line.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (cs.Length == 0) continue;
                float t, v;
                if (cs.Length == 2 && float.TryParse(cs[0], NumberStyles.Float, CultureInfo.InvariantCulture, out t)
                    && float.TryParse(cs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                {
                    ts.Add(t);
                    ordinate_values.Add(v);
                }
                else if (ts.Count == 0 && cs[cs.Length - 1].EndsWith("]") && cs[cs.Length - 1].Contains("["))
                {
                    string s = cs[cs.Length - 1];
                    detector_unit = s.Substring(s.IndexOf('[') + 1).TrimEnd(']');
                }
                else throw new InvalidDataException(txts.U2000.ParseFail + line);
            }
            if (ts.Count < 2 || ts[ts.Count - 1] <= ts[0]) throw new InvalidDataException(txts.U2000.ParseFail + "TXT");
            analyse.argu.freq = (ts.Count - 1) / ((ts[ts.Count - 1] - ts[0]) * 60);
        }

        /// <summary>Registers the callback for changes of the backup status.</summary>
        public void Set(ShowBackupInfoHandler handler)
        {
            showBackupInfo = handler;
        }

        /// <summary>Tells the registered callback that the backup status changed (from any thread).</summary>
        void backup_show()
        {
            ShowBackupInfoHandler h = showBackupInfo;
            if (h != null) h(this);
        }

        /// <summary>Takes the method's integration, compounds and calculation into the analysis.</summary>
        public override void ParasFromMethod()
        {
            analyse.Integral = method.ItgResult.D;
            cmpds = method.Compounds.D;
            calcu = method.Calculate.D;
        }

        /// <summary>A peak identified as a compound takes the compound's name, unless a Name command named it.</summary>
        public override void PrepareRltPeaks()
        {
            base.PrepareRltPeaks();
            foreach (List<peak> ps in new List<peak>[] { analyse.mpeaks, RltPeaks })
                foreach (peak p in ps)
                    if (p.cmpd != null && string.IsNullOrEmpty(p.manu_name)) p.name = p.cmpd.name;
        }

        /// <summary>Smooths the signal without detecting peaks (from the start when init).</summary>
        public void OriSmooth(bool init)
        {
            ParasFromMethod();
            analysis(init, true, false);
        }

        /// <summary>Tests noise and drift over the smoothed baseline; true when BaseNoiseDrift holds a result.</summary>
        public bool BaseTest()
        {
            Argument argu = analyse.argu;
            Window w = new Window();
            int len = Math.Max(2, (int)Math.Round(argu.horz_s * argu.freq));
            List<float> s = analyse.smooth;
            for (int n = 0; n < s.Count; n++) w.Add(n, s[n], len, argu.NoiseScaleFactor);
            if (w.Count < Argument.MinWinNum) return false;
            Noise = w.Noise;
            Drift = (w.BaseDot.value - w.BaseDot0.value) / ((w.BaseDot.n - w.BaseDot0.n) / analyse.Freq60 / 60);
            baseNoiseDrift = txts.U2000.Noise + ": " + analyse.sigvalue(Noise, detector_unit) + ",  "
                + txts.U2000.Drift + ": " + analyse.sigvalue(Drift, detector_unit) + "/hr";
            return true;
        }

        /// <summary>Stamps the creation information before the first save.</summary>
        public void SetMake()
        {
            make = gbl.SoftName + "|" + Environment.MachineName + "|" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>Writes the signal and result peaks as an AIA netCDF file, path\name.CDF.</summary>
        public void ExportCDF()
        {
            float f = analyse.argu.freq;
            actual_sampling_interval = 1 / f;
            actual_run_time_length = ordinate_values.Count / f;
            detector_maximum_value = ordinate_values.Count > 0 ? gbl.Max(ordinate_values.ToArray()) : 0;
            detector_minimum_value = ordinate_values.Count > 0 ? gbl.Min(ordinate_values.ToArray()) : 0;
            peak_retention_time = RltPeaks.ConvertAll(p => p.PeakPoint.X * 60).ToArray();
            peak_start_time = RltPeaks.ConvertAll(p => p.LeftFootPoint.X * 60).ToArray();
            peak_end_time = RltPeaks.ConvertAll(p => p.RightFootPoint.X * 60).ToArray();
            peak_width = RltPeaks.ConvertAll(p => p.width).ToArray();
            peak_area = RltPeaks.ConvertAll(p => p.area).ToArray();
            peak_height = RltPeaks.ConvertAll(p => p.height).ToArray();
            peak_amount = RltPeaks.ConvertAll(p => p.amount).ToArray();
            string file = (path.EndsWith("\\") ? path : path + "\\") + name + ".CDF";
            Save(ref file);
        }

        /// <summary>The result peak of that name (a compound's), or null.</summary>
        public peak RetPeak(string name)
        {
            return string.IsNullOrEmpty(name) ? null : RltPeaks.Find(p => p.name == name);
        }

        /// <summary>The login user signs as person in charge; false when refused (only an administrator is a charger).</summary>
        public bool ChargerSign()
        {
            if (login == null || login.rank != -1) return false;
            UserLabel ui = login.UI;
            U2000_chargers.Add(new UserLabelTime { name = ui.name, rank = ui.rank, owName = ui.owName, owRank = ui.owRank, time = DateTime.Now });
            return true;
        }

        /// <summary>Records a change of Current in U2000_currents: "holder|date|login".</summary>
        public void refresh_U2000_currents()
        {
            if (Current == null || Same(Current, recorded)) return;
            U2000_currents.Add(Current.Text + "|" + DateTime.Now + "|" + (login != null ? login.Text : ""));
            recorded = Current;
        }
    }
}
