/*
 * Base class for the instrument controls: subclasses set Name, Display and Method, and the host
 * supplies the events. NotifyInstruChanged turns the shared display read-only during the Process0
 * and WaveScan states. RetSampler and RetInstruManage find sibling controls of a given type by
 * asking the host, through OnRetInstruCtrls, for the full control list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Common.ICtrls;

namespace Solvaro
{
    /// <summary>
    /// 仪器控件接口
    /// </summary>
    public class Ctrl : ICtrl
    {
        public event GetAuxiHandler OnGetAuxi;
        public event RetInstruCtrlsHandler OnRetInstruCtrls;
        public event InstruShowStatusHandler OnInstruShowStatus;
        public event WriteLogHandler OnWriteLog;
        public virtual string Name { get; protected set; }

        public virtual void Instru_Login()
        {
        }
        public virtual void Instru_Closing()
        {
        }
        /// <summary>
        ///     显示用控件
        /// </summary>
        public virtual UserControl Display { get; protected set; }

        /// <summary>
        /// 方法仪器数据
        /// </summary>
        public virtual IMethod Method { get; protected set; }

        /// <summary>
        ///  刷新此仪器方法编辑界面 : read为true则从DispaySetting读取并显示在DisplaySetting上；read为false则从读取DisplaySetting的命令
        /// </summary>
        /// <returns>true if success, false if fail</returns>
        public virtual bool DisplayMethodRefresh( bool read ) { return true; }

        /// <summary>
        /// 添加内容到报表中
        /// </summary>
        /// <param name="content">报表中的一个内容</param>
        public virtual void View( Content content ) { }

        /// <summary>
        /// 仪器状态发生变化时被调用的函数
        /// </summary>
        /// <param name="old">前一状态</param>
        /// <param name="state">当前状态</param>
        public virtual void NotifyInstruChanged( InstruState old, InstruState state )
        {
            // Only Process0 and WaveScan lock the display; every other state, including any new
            // enum value, re-enables it.
            bool readOnly =
                state == InstruState.Process0 ||
                state == InstruState.WaveScan;
            // Display may still be unset when a subclass has not assigned it, so the enable flag
            // is only touched when it exists.
            if ( this.Display != null )
                this.Display.Enabled = !readOnly;
        }


        /// <summary>
        /// 返回采样器对象
        /// </summary>
        /// <returns></returns>
        protected Sampler RetSampler()
        {
            // Returns null when no host has subscribed, so callers must handle a missing sampler.
            if ( OnRetInstruCtrls == null ) return null;
            // The host returns the full control list, and the first Sampler in list order wins.
            List<ICtrl> ctrls = this.OnRetInstruCtrls();
            foreach ( ICtrl ctrl in ctrls )
                if ( ctrl is Sampler ) return ( ctrl as Sampler );
            return null;
        }

        /// <summary>
        /// 返回管理对象
        /// </summary>
        /// <returns></returns>
        protected Manage RetInstruManage()
        {
            // Same lookup as RetSampler, but it returns the first Manage in the host's list.
            if ( OnRetInstruCtrls == null ) return null;
            List<ICtrl> ctrls = this.OnRetInstruCtrls();
            foreach ( ICtrl ctrl in ctrls )
                if ( ctrl is Manage ) return ( ctrl as Manage );
            return null;

        }
    }
}
