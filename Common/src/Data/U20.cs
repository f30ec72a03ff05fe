using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common.Display;
using Common.ICtrls;
using Common.UserMgr;
using U2000.analysis;

namespace Common.Data
{
    /// <summary>
    /// The chromatogram document of both programs: the analysis pipeline and AIA fields of
    /// ChromatogramData, plus the sample file (.NCH) with its method, users, archives and backup state.
    /// </summary>
    public partial class U20 : U2000.data.ChromatogramData
    {
        /// <summary>The grids of the window whose method tables the chromatograms read and write.</summary>
        public static DataGridView gvItgGlobal, gvItgTimeProg, gvItgManual, gvCmpds, gvCalibLevels, gvResult;
        /// <summary>The processing frequency given to N2000 .DAT files.</summary>
        public static float N2000DatFreq;

        public Method method;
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
        /// <summary>The user who acquired the sample.</summary>
        public UserLabel U2000_sample;
        /// <summary>The experiment information, as ExpInfo.ToArchive gives it.</summary>
        public string U2000_expinfo;
        public List<UserLabelTime> U2000_chargers = new List<UserLabelTime>();
        /// <summary>The changes of holder, "user|date|modifier" each.</summary>
        public List<string> U2000_currents = new List<string>();
        public List<Archive> archives = new List<Archive>();
        public int idxCurArch = -1;
        /// <summary>The bytes of the file as last saved.</summary>
        public byte[] SaveBytes;

        public Image EiImage;
        public Image IcImage;
        /// <summary>The instrument-configuration tables the IcImage is drawn from.</summary>
        public List<Content> IcTables = new List<Content>();

        public bool IsMy { get { throw new NotImplementedException(); } }
        public bool Modified { get { throw new NotImplementedException(); } }
        public bool Backuped { get { throw new NotImplementedException(); } }
        public string BackupTarget { get; set; } // TEMP
        public string BackupFolder { get; set; } // TEMP
        public string BackupName { get; set; } // TEMP
        public string BackupVerify { get; set; } // TEMP
        public string BackupGetFile { get; set; } // TEMP
        public string BackupDelete { get; set; } // TEMP
        public string BackupInfo { get; set; } // TEMP
        public float BackupGetV { get; set; } // TEMP

        /// <summary>The login user may write this file.</summary>
        public bool rWrite { get { throw new NotImplementedException(); } }
        public Archive CurArchive { get { throw new NotImplementedException(); } }
        public string AmountUnit { get { throw new NotImplementedException(); } }
        public string PrefixName { get { throw new NotImplementedException(); } }
        /// <summary>The noise and drift text of the last BaseTest.</summary>
        public string BaseNoiseDrift { get { throw new NotImplementedException(); } }

        /// <summary>Reads an .NCH, .CDF, N2000 .DAT or .TXT file for that user.</summary>
        public bool Load(User login, string file)
        {
            throw new NotImplementedException();
        }

        /// <summary>Writes path\name.NCH.</summary>
        public bool Save()
        {
            throw new NotImplementedException();
        }

        /// <summary>Registers the callback for changes of the backup status.</summary>
        public void Set(ShowBackupInfoHandler handler)
        {
            sbi = handler; // TEMP
        }
        ShowBackupInfoHandler sbi; void backup_show() { if (sbi != null) sbi(this); } // TEMP

        public void OriSmooth(bool background)
        {
            throw new NotImplementedException();
        }

        /// <summary>Tests noise and drift over the baseline; true when BaseNoiseDrift holds a result.</summary>
        public bool BaseTest()
        {
            throw new NotImplementedException();
        }

        /// <summary>Stamps the creation information before the first save.</summary>
        public void SetMake()
        {
            throw new NotImplementedException();
        }

        public void ExportCDF()
        {
            throw new NotImplementedException();
        }

        public peak RetPeak(string name)
        {
            throw new NotImplementedException();
        }

        /// <summary>The login user signs as person in charge; false when refused.</summary>
        public bool ChargerSign()
        {
            throw new NotImplementedException();
        }

        /// <summary>Records the change of Current in U2000_currents.</summary>
        public void refresh_U2000_currents()
        {
            throw new NotImplementedException();
        }
    }
}
