/*
 * Wraps a device control passed to the shared base class, adds a link to the instrument window,
 * and gives one subclass per device role that views the wrapped control through that role's
 * interface. Instru_Login and Instru_Closing set and clear the window link before passing each
 * event on to the wrapped control, and IsLocking reads that link.
 */
using Common.ICtrls;

namespace U2000on
{
    public class LocalCtrl : Common.MethodUC.Ctrl
    {
        public LocalCtrl(ICtrl iCtrl) : base(iCtrl) { }

        public override bool IsLocking
        {
            // Locked only while the instrument window exists and runs a sample or a wave scan; with no
            // window it is never locked.
            get { return fmInstru == null ? false : fmInstru.CurState == InstruState.Process0 || fmInstru.CurState == InstruState.WaveScan; }
        }

        public InstruFm fmInstru { get; private set; }

        public void Instru_Login(InstruFm instru) { fmInstru = instru; iCtrl.Instru_Login(); }
        /// <summary>
        /// The closing event arguments are not read; the window link is dropped before the wrapped
        /// control is told.
        /// </summary>
        public void Instru_Closing(System.Windows.Forms.FormClosingEventArgs e) { fmInstru = null; iCtrl.Instru_Closing(); }
    }

    public class CtrlSampler : LocalCtrl
    {
        /// <summary>
        /// Cast with as, so this is null rather than an exception when the wrapped control lacks
        /// the sampler interface; the other role views below behave the same way.
        /// </summary>
        public ISampler iSampler { get { return iCtrl as ISampler; } }
        public CtrlSampler(ICtrl iCtrl) : base(iCtrl) { }
    }

    public class CtrlOther : LocalCtrl
    {
        public CtrlOther(ICtrl iCtrl) : base(iCtrl) { }
    }

    public class CtrlChannel : LocalCtrl
    {
        public IChannel iChannel { get { return iCtrl as IChannel; } }
        public float CurValue = 0;
        public CtrlChannel(ICtrl iCtrl) : base(iCtrl) { }
    }

    public class CtrlManage : LocalCtrl
    {
        public IManage iManage { get { return iCtrl as IManage; } }
        public CtrlManage(ICtrl iCtrl) : base(iCtrl) { }
    }

    public class CtrlNotify : LocalCtrl
    {
        public INotify iNotify { get { return iCtrl as INotify; } }
        public CtrlNotify(ICtrl iCtrl) : base(iCtrl) { }
    }

    public class CtrlResult : LocalCtrl
    {
        public IResult iResult { get { return iCtrl as IResult; } }
        public CtrlResult(ICtrl iCtrl) : base(iCtrl) { }
    }
}
