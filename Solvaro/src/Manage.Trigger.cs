/*
 * Turns a trigger key press into sample start or end commands. The mode comes from the
 * TriggerStyle in ManageData, and the state is the last one passed to NotifyInstruChanged.
 * StartSample prefers a sibling Sampler and falls back to this Manage's own OnCheckInstruReady and
 * Sample events only when no sampler is found.
 */
using System;
using Common.ICtrls;

namespace Solvaro
{
    /// <summary>
    /// 管理仪器方法
    /// </summary>
    partial class Manage
    {
        /// <summary>
        /// Holds the enum default until the first state notification arrives.
        /// </summary>
        InstruState CurState;
        /// <summary>
        /// Does not call the base method, so the Manage display stays enabled in every state.
        /// </summary>
        public override void NotifyInstruChanged( InstruState old, InstruState state )
        {
            CurState = state;
        }

        private void StartSample()
        {
            // When a sampler exists, a not-ready result simply does nothing; the Manage's own
            // events are not tried.
            Sampler sampler = RetSampler();
            if ( sampler != null )
            {
                if ( sampler.CheckInstruReady() )
                    sampler.Pick_1_Inject();
            }
            else if ( this.OnCheckInstruReady != null && this.OnCheckInstruReady() )
                this.Sample( Common.ICtrls.TriggerStyle.Begin );
        }
        public void PressKey()
        {
            // A TriggerStyle outside 0 to 2 matches no case, so the press is ignored.
            switch ( ( this.Method as ManageData ).TriggerStyle )
            {
                case 0: //仅开始
                    // In only-start mode, presses in any state other than Wait or Process1 are
                    // ignored.
                    if ( this.CurState == InstruState.Wait || this.CurState == InstruState.Process1 ) 
                        StartSample();
                    break;
                case 1: //开始-开始
                    if ( this.CurState == InstruState.WaveScan ) return;
                    // Pressing during a run ends it, then starts a new one 2400 ms later from the
                    // timer tick.
                    if ( this.CurState == InstruState.Process0 )
                    {
                        this.Sample( TriggerStyle.End );
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Tick += tmWait_Tick;
                        // 2000 + 400 gives a delay of 2400 ms between ending the run and
                        // restarting.
                        timer.Interval = 2000 + 400;
                        timer.Enabled = true;
                    }
                    else StartSample();
                    break;
                case 2: //开始-停止
                    if ( CurState == InstruState.WaveScan ) return;
                    // In start-stop mode, any state other than Wait, Process1 or WaveScan sends
                    // End.
                    if ( CurState == InstruState.Wait || CurState == InstruState.Process1 )
                        StartSample();
                    else this.Sample( TriggerStyle.End );
                    break;
            }
            return;
        }

        /// <summary>
        /// Disabling the sender makes each timer fire only once.
        /// </summary>
        private void tmWait_Tick( object sender, EventArgs e )
        {
            ( sender as System.Windows.Forms.Timer ).Enabled = false;
            StartSample();
        }
    }
}
