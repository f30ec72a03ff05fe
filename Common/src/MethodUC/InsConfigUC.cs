using System;
using System.Drawing;
using System.Windows.Forms;
using Common.ICtrls;

namespace Common.MethodUC
{
    /// <summary>
    /// The instrument configuration page: one tab per control of the instrument, holding the
    /// plug-in's own panel. Each panel adopts its edits itself, so the page's Adopt stays hidden;
    /// showing the part shows each control's method in its panel.
    /// </summary>
    public class InsConfigUC : mPartUC
    {
        public TabControl tcInsConfig = new TabControl();
        /// <summary>The seconds after a change of state during which triggers are refused.</summary>
        public int SecuritySeconds = 2;
        /// <summary>The image indices of the tabs by kind of control.</summary>
        public int idxSampler, idxManage, idxOther, idxDetector, idxNotify, idxResult;

        public InsConfigUC()
        {
            btnAdopt.Visible = false;
            tcInsConfig.Dock = DockStyle.Fill;
            Controls.Add(tcInsConfig);
            part = new InsConfigPart();
        }

        /// <summary>
        /// Told of each change of state before the controls are. The page holds nothing that
        /// follows the state: each plug-in locks its own panel in NotifyInstruChanged, and the
        /// window refreshes the panels from their methods after every change.
        /// </summary>
        public void OnInstruStateChanged(InstruState oldState, InstruState newState)
        {
        }

        /// <summary>Gives the tabs their images, once.</summary>
        public void InitImageList()
        {
            if (tcInsConfig.ImageList != null) return;
            ImageList il = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            il.Images.AddRange(new Image[] { Imgs.OnMain.InjTime, Imgs.OnMain.Manage, Imgs.OnMain.InsConfig,
                Imgs.OnMain.Chnl1, Imgs.Log.Report, Imgs.Log.Chrom });
            idxSampler = 0; idxManage = 1; idxOther = 2; idxDetector = 3; idxNotify = 4; idxResult = 5;
            tcInsConfig.ImageList = il;
        }

        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;
            if (read)
                foreach (Ctrl ctrl in (part as InsConfigPart).ctrls) ctrl.iCtrl.DisplayMethodRefresh(true);
            return true;
        }
    }
}
