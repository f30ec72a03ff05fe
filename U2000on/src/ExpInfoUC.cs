/*
 * A user control that edits one ExpInfo record: project, department, analyst, summary, the save
 * path, a background file to deduct, and two export folders. Refresh copies values between the
 * controls and an ExpInfo in either direction. New, Open, Save and Saveas use it to load or write
 * .EI files, tracking the current file in ExpInfoFile. CheckExpInfo copies the controls into data,
 * checks the three paths and hands the loaded background to the hosting InstruFm. InitInstruFm
 * must run before CheckExpInfo or any folder button, since those dereference fmInstru.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using U2000;
using Common;
using Common.Data;


namespace U2000on
{
    public partial class ExpInfoUC : UserControl
    {
        /// <summary>
        /// Path of the .EI file last opened or saved; empty means nothing is bound yet, so Save
        /// routes to Saveas.
        /// </summary>
        public string ExpInfoFile = "";
        /// <summary>
        /// Filled from the controls only by CheckExpInfo; other methods build their own ExpInfo
        /// instances.
        /// </summary>
        public ExpInfo data = new ExpInfo();

        public ExpInfoUC()
        {
            InitializeComponent();
             
            lbProject.Text = Common.Txts.ExpInfo.Project;
            lbDepartment.Text = Common.Txts.ExpInfo.Department;
            lbAnalyst.Text = Common.Txts.ExpInfo.Analyst;
            lbInfoTime.Text = Common.Txts.ExpInfo.InfoTime;
            lbSummary.Text = Common.Txts.ExpInfo.Summary;

            lbSavePath.Text = Common.Txts.ExpInfo.SavePath;
            cbDeductBase.Text = Common.Txts.ExpInfo.DeductBkgnd;
            cbExportDat.Text = Common.Txts.ExpInfo.Export + "DAT";
            cbExportTxt.Text = Common.Txts.ExpInfo.Export + "TXT";
            // Display only: Refresh never reads or writes this label, so it always shows the date
            // the control was created.
            lbInfoTimeV.Text = DateTime.Now.ToLongDateString();
            // Starts from the defaults (save path Data\%M %D\...), not the designer's sample text.
            New();
        }


        /// <summary>
        /// Clears the bound file and pushes a fresh ExpInfo's default values into the controls.
        /// </summary>
        public void New()
        {
            ExpInfoFile = "";
            ExpInfo ei = new ExpInfo();
            Refresh(true, ei);
        }
        /// <summary>
        /// A null file shows a picker; a name that does not exist resets the form like New. If
        /// gbl.Load fails, the controls and ExpInfoFile are left unchanged.
        /// </summary>
        public void Open(string file)
        {
            if (file == null)
            {
                if (ofdEI == null)
                {
                    ofdEI = new OpenFileDialog();
                    ofdEI.Title = Common.Txts.ExpInfo.ExpInfo;
                    ofdEI.Filter = "(*.EI)|*.EI";
                    // Set only when the dialog is first created; later opens reuse the folder
                    // stored after the last pick.
                    ofdEI.InitialDirectory = File.Exists(ExpInfoFile) ? Path.GetDirectoryName(ExpInfoFile) : Application.StartupPath + "\\Data\\";
                }
                if (ofdEI.ShowDialog() != DialogResult.OK) return;
                // Assigns the chosen name to file so the existence check and load below handle it
                // like a passed-in path.
                ofdEI.InitialDirectory = Path.GetDirectoryName(file = ofdEI.FileName);
            }
            if (!File.Exists(file))
            {
                New();
            } 
            else
            {
                ExpInfo ei = new ExpInfo(); if (!gbl.Load(ei.Read, file, Path.GetFileName(file))) return;
                ExpInfoFile = file;
                Gbl.WriteLogFile(Common.Txts.Common.File, Common.Txts.Common.Open + Common.Txts.ExpInfo.ExpInfo, ExpInfoFile);

                Refresh(true, ei);
            }
        }
        public void Save()
        {
            // Saveas sets ExpInfoFile before calling back here, so the second pass takes the write
            // branch; a cancelled dialog leaves ExpInfoFile empty and nothing is written.
            if (string.IsNullOrEmpty(ExpInfoFile)) Saveas();
            else
            {
                ExpInfo ei = new ExpInfo();
                if (!Refresh(false, ei)) return;
                gbl.Save(ei.Write, ExpInfoFile);
                Gbl.WriteLogFile(Common.Txts.Common.File, Common.Txts.ExpInfo.ExpInfo, ExpInfoFile);
            }
        }
        public void Saveas()
        {
            if (sfdEI == null)
            {
                sfdEI = new SaveFileDialog();
                sfdEI.Title = Common.Txts.ExpInfo.ExpInfo;
                sfdEI.Filter = "(*.EI)|*.EI";
                sfdEI.InitialDirectory = File.Exists(ExpInfoFile) ? Path.GetDirectoryName(ExpInfoFile) : Application.StartupPath + "\\Data\\";
            }
            if (sfdEI.ShowDialog() != DialogResult.OK) return;
            sfdEI.InitialDirectory = Path.GetDirectoryName(ExpInfoFile = sfdEI.FileName);
            Save();
        }
        /// <summary>
        /// read = true fills the controls from expInfo; false copies the controls into expInfo. Any
        /// exception is shown to the user and reported as false, which makes Save and CheckExpInfo
        /// stop.
        /// </summary>
        public bool Refresh(bool read, ExpInfo expInfo)
        {
            try
            {
                if (read)
                {
                    tbProject.Text = expInfo.Project;
                    tbDepartment.Text = expInfo.Department;
                    lbAnalystV.Text = expInfo.Analyst;
                    tbSummary.Text = expInfo.Summary;

                    tbSavePath.Text = expInfo.SavePath;
                    cbDeductBase.Checked = expInfo.DeductBase;
                    tbBaseFile.Text = expInfo.BaseFile;
                    cbExportDat.Checked = expInfo.ExportDat;
                    tbExportDat.Text = expInfo.ExportDatDir;
                    cbExportTxt.Checked = expInfo.ExportTxt;
                    tbExportTxt.Text = expInfo.ExportTxtDir;
                }
                else
                {
                    expInfo.Project = tbProject.Text;
                    expInfo.Department = tbDepartment.Text;
                    // The analyst is held in a label, so it is written back unchanged from
                    // whatever Refresh(true) or the owner last put there.
                    expInfo.Analyst = lbAnalystV.Text;
                    expInfo.Summary = tbSummary.Text;

                    expInfo.SavePath = tbSavePath.Text;
                    expInfo.DeductBase = cbDeductBase.Checked;
                    expInfo.BaseFile = tbBaseFile.Text;
                    expInfo.ExportDat = cbExportDat.Checked;
                    expInfo.ExportDatDir = tbExportDat.Text;
                    expInfo.ExportTxt = cbExportTxt.Checked;
                    expInfo.ExportTxtDir = tbExportTxt.Text;
                }

                return true;
            }
            catch (Exception e)
            {
                gbl.MsgE(Common.Txts.ExpInfo.ExpInfo, e.Message);
                return false;
            }
        }

        /// <summary>
        /// The base-file box is read-only, so this .NCH picker is the only way the user sets it.
        /// </summary>
        private void tbBaseFile_Click(object sender, EventArgs e)
        {
            if (ofdU20 == null)
            {
                ofdU20 = new OpenFileDialog();
                ofdU20.Title = Common.Txts.ExpInfo.DeductBkgnd;
                ofdU20.Filter = "(*.NCH)|*.NCH";
                ofdU20.InitialDirectory = Application.StartupPath + "\\Data\\";
            }
            if (ofdU20.ShowDialog() != DialogResult.OK) return;
            ofdU20.InitialDirectory = Path.GetDirectoryName(tbBaseFile.Text = ofdU20.FileName);
        }

        /// <summary>
        /// One folder dialog shared by the save-path and both export buttons.
        /// </summary>
        FolderBrowserDialog dlgSavePath;
        private void InitPathDialog()
        {
            if (dlgSavePath == null)
            {
                dlgSavePath = new FolderBrowserDialog();
                dlgSavePath.Description = Common.Txts.ExpInfo.ChooseSaveFolder;
                dlgSavePath.RootFolder = Environment.SpecialFolder.MyComputer;
            }
        }

        private void btnSavePath_Click(object sender, EventArgs e)
        {
            InitPathDialog();
            // Preselects the expanded path for the current inject counter; GetPath creates that
            // folder even if the dialog is then cancelled.
            dlgSavePath.SelectedPath = GetSavePath(fmInstru.CurInjectCounter);
            // The chosen folder replaces the text literally, so any format pattern in the box is
            // lost.
            if (dlgSavePath.ShowDialog() == DialogResult.OK) tbSavePath.Text = dlgSavePath.SelectedPath;
        }

        protected InstruFm fmInstru { get; set; }
        /// <summary>
        /// Walks up the parent chain to the first InstruFm; if none is found the topmost ancestor
        /// is not one and fmInstru becomes null.
        /// </summary>
        public void InitInstruFm()
        {
            Control parent = Parent;
            while (!(parent is InstruFm) && parent.Parent != null) parent = parent.Parent;
            fmInstru = parent as InstruFm;
        }
        public bool CheckExpInfo()
        {
            // Paths are checked in order save, DAT, TXT; the first bad one is reported and stops
            // the check.
            if (!Refresh(false, data)) return false;

            string invalidPath = Gbl.InvalidPathChars(data.SavePath);
            if (invalidPath != null)
            {
                gbl.MsgE(Common.Txts.ExpInfo.SavePath, Common.Txts.OnMain.InvalidPath + "\n" + invalidPath);
                return false;
            }
            invalidPath = Gbl.InvalidPathChars(data.ExportDatDir);
            if (invalidPath != null)
            {
                gbl.MsgE(Common.Txts.ExpInfo.Export + "DAT", Common.Txts.OnMain.InvalidPath + "\n" + invalidPath);
                return false;
            }
            invalidPath = Gbl.InvalidPathChars(data.ExportTxtDir);
            if (invalidPath != null)
            {
                gbl.MsgE(Common.Txts.ExpInfo.Export + "TXT", Common.Txts.OnMain.InvalidPath + "\n" + invalidPath);
                return false;
            }

            // Cleared first so a background from an earlier check does not survive when deduction
            // is now off or fails to load.
            fmInstru.DeductBkgnd = null;

            if (data.DeductBase && File.Exists(data.BaseFile))
            {
                U20 u20 = new U20();
                // If loading fails, DeductBkgnd stays null but the checkbox stays ticked.
                if (!u20.Load(Gbl.users[0], data.BaseFile)) u20 = null;
                if (u20 != null)
                {
                    var background = new U2000.analysis.Background()
                    {
                        file = u20.fullname,
                        freq = u20.analyse.argu.freq,
                        ordinate_values = u20.ordinate_values
                    };
                    fmInstru.DeductBkgnd = background;
                }
            }
            else if (data.DeductBase) cbDeductBase.Checked = data.DeductBase = false;

            return true;
        }

        #region 取得导出路径
        public string GetSavePath(int counter)
        {
            return GetPath(tbSavePath, counter);
        }
        public string GetExportDatPath(int counter)
        {
            return GetPath(tbExportDat, counter);
        }
        public string GetExportTxtPath(int counter)
        {
            return GetPath(tbExportTxt, counter);
        }
        

        /// <summary>
        /// Trims the text and expands its format with counter; an empty result or a path
        /// DirectoryInfo rejects falls back to the startup folder. The folder is created if absent
        /// and its full path returned, e.g. blank text yields Application.StartupPath.
        /// </summary>
        string GetPath(TextBox tb, int counter)
        {
            string path = Gbl.ParseFmt(tb.Text.Trim(), counter);
            if (string.IsNullOrEmpty(path)) path = Application.StartupPath;
            DirectoryInfo dir;
            try { dir = new DirectoryInfo(path); }
            catch { dir = new DirectoryInfo(Application.StartupPath); }
            if (!dir.Exists) dir.Create();
            return dir.FullName;
        }
        #endregion

        private void btnExportDat_Click(object sender, EventArgs e)
        {
            InitPathDialog(); 
            dlgSavePath.SelectedPath = GetExportDatPath(fmInstru.CurInjectCounter);
            if (dlgSavePath.ShowDialog() == DialogResult.OK) tbExportDat.Text = dlgSavePath.SelectedPath;
        }

        private void btnExportTxt_Click(object sender, EventArgs e)
        {
            InitPathDialog();
            dlgSavePath.SelectedPath = GetExportTxtPath(fmInstru.CurInjectCounter);
            if (dlgSavePath.ShowDialog() == DialogResult.OK) tbExportTxt.Text = dlgSavePath.SelectedPath;
        }
        
    }
}
