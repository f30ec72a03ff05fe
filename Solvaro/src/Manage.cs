/*
 * Builds the trigger-management control and pairs its ManageUC panel with its ManageData.
 * DisplayMethodRefresh copies the trigger style in either direction between them. The events let
 * the host check readiness and start or end sampling.
 */
using System.Windows.Forms;
using Common.ICtrls;

namespace Solvaro
{
    /// <summary>
    /// 方法控制器管理模块
    /// </summary>
    public partial class Manage : Ctrl, Common.ICtrls.IManage
    {
        public Manage( string name )
        {
            Name = name;
            // The panel receives this instance so its radio-button clicks can call
            // DisplayMethodRefresh(false).
            Display = new ManageUC( this );
            Method = new ManageData();
        }

        /// <summary>
        /// 显示内容刷新
        /// </summary>
        /// <param name="read">为true时读取数据显示,为false时从显示面板更新数据</param>
        /// <returns></returns>
        public override bool DisplayMethodRefresh( bool read )
        {
            ManageUC uc = ( this.Display as ManageUC );
            ManageData data = ( this.Method as ManageData );

            // true pushes the stored style onto the radio buttons; false reads the checked button
            // back into the data.
            if ( read ) uc.Show( data.TriggerStyle );
            else data.TriggerStyle = uc.GetStyle();

            return true;
        }

        /// <summary>
        /// Fixed values: this control has no wave-scan compound and never shows wave scan.
        /// </summary>
        public string WaveScanCurCompound { get { return null; } }

        public bool WaveScanVisible { get { return false; } }

        public event Common.ICtrls.CheckInstruReadyHandler OnCheckInstruReady;
        public event Common.ICtrls.TriggerClick Sample;
        public event Common.ICtrls.TriggerClick ViewBase;
        public event Common.ICtrls.TriggerClick WaveScan;

    }

    
}
