/*
 * Sampler control with readiness and injection-finish events whose add and remove accessors are
 * synchronized. CheckInstruReady asks the subscriber, and Pick_1_Inject hands the current
 * SamplerData to injection subscribers. The method data is edited through SamplerUC, and a
 * finished run advances the sample counter.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Common.ICtrls;

namespace Solvaro
{
    /// <summary>
    /// 控制仪器采样部件
    /// </summary>
    public class Sampler : Ctrl, ISampler
    {
        private CheckInstruReadyHandler onCheckInstruReady;
        public event CheckInstruReadyHandler OnCheckInstruReady
        {
            // Synchronized locks on the instance, so adding or removing a handler cannot
            // interleave with another add or remove.
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { onCheckInstruReady += value; }
            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { onCheckInstruReady -= value; }
        }
        
        private InjectFinishHandler onInjectFinish;
        public event InjectFinishHandler OnInjectFinish
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { onInjectFinish += value; }
            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { onInjectFinish -= value; }
        }

        /// <summary>
        /// 模拟用户按进样键
        /// </summary>
        public void Pick_1_Inject()
        {
            // With no subscriber, the simulated injection does nothing.
            if ( onInjectFinish != null )
                this.onInjectFinish( data );
        }

        /// <summary>
        /// 检查仪器是否准备好，要求在准备好时才被调用
        /// </summary>
        /// <returns></returns>
        public bool CheckInstruReady()
        {
            // Reports not ready when nobody has subscribed.
            return this.onCheckInstruReady != null ? onCheckInstruReady() : false;
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">仪器名称</param>
        public Sampler(string name )
        {
            this.Name = name;
            this.Display = new Solvaro.SamplerUC( this );
            this.Method = new Solvaro.SamplerData();
        }

        /// <summary>
        /// 采样器方法数据
        /// </summary>
        private SamplerData data
        {
            // Typed view of Method; it is null if Method has been replaced by a type other than
            // SamplerData.
            get { return this.Method as SamplerData; }
        }

        /// <summary>
        /// 显示内容刷新
        /// </summary>
        /// <param name="read">为true时读取数据显示,为false时从显示面板更新数据</param>
        /// <returns></returns>
        public override bool DisplayMethodRefresh( bool read )
        {
            // Parse errors, a non-positive end time or bad title characters from SamplerUC.Refresh
            // are shown in a message box titled with Name, and the method then returns false.
            try
            {
                ( this.Display as Solvaro.SamplerUC ).Refresh( read, this.data );
                return true;
            }
            catch ( Exception err )
            {
                MessageBox.Show( err.Message, this.Name );
            }
            return false;
        }

        /// <summary>
        /// 进样体积加入报表
        /// </summary>
        /// <param name="content"></param>
        public override void View( Content content )
        {
            content.Append( "进样体积[uL]:", ( this.Method as SamplerData ).Volumn.ToString() );
            return;
        }

        //仪器状态改变时
        public override void NotifyInstruChanged( InstruState old, InstruState state )
        {
            // The base call keeps the display locked during Process0 and WaveScan.
            base.NotifyInstruChanged( old, state );
            // Only the Process0 to Wait change advances the counter, so each finished run bumps
            // the title's %C, for example from 4 to 5.
            if ( ( old == InstruState.Process0 && state == InstruState.Wait ) )
                this.data.Counter += 1;
        }


    }
}
