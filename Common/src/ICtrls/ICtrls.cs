/*
 * Defines the contracts between the host program and its pluggable instrument controls. ICtrl is
 * the base every control implements: a display, a method block that is saved with the method file,
 * report content, and notices of login, closing and state changes. It talks back to the host only
 * through the delegate-typed events declared here. ISampler, IChannel, IManage, INotify and
 * IResult add what samplers, detector channels, run management, notification and result display
 * need. IProduct groups one product's controls into online and offline lists and reports its
 * connection state.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Common.ICtrls
{
    /// <summary>The four states of an instrument window's state machine; an unset field reads as Wait.</summary>
    public enum InstruState { Wait = 0, Process1 = 1, Process0 = 2, WaveScan = 3 }

    /// <summary>What a trigger asks of a run: start it, end it normally, abort it, or leave a wave scan.</summary>
    public enum TriggerStyle { Begin = 0, End = 1, Abort = 2, Exit = 3 }

    /// <summary>
    /// Raised with an auxiliary signal and one reading of it.
    /// </summary>
    public delegate void GetAuxiHandler(IAuxiSignal iAuxiSignal, float value);
    /// <summary>
    /// Lets a control ask the host for the list of controls it is running with.
    /// </summary>
    public delegate List<ICtrl> RetInstruCtrlsHandler();
    public delegate void InstruShowStatusHandler(string action, string expression, int seconds);
    public delegate void WriteLogHandler(string item, string content, byte[] data);
    public delegate bool CheckInstruReadyHandler();
    public delegate bool InjectFinishHandler(IInjectInfo injInfo);
    /// <summary>
    /// A channel can pass any number of readings in one call through params.
    /// </summary>
    public delegate void GetDataHandler(IChannel iChannel, params float[] values);
    /// <summary>
    /// One scan point: the wave position and the value read there.
    /// </summary>
    public delegate void GetScanHandler(IChannel iChannel, float wave, float value);
    /// <summary>
    /// The bool result tells the raising control whether the host accepted the trigger.
    /// </summary>
    public delegate bool TriggerClick(TriggerStyle style);

    /// <summary>A control's block of method settings, written into and read from the method file.</summary>
    public interface IMethod
    {
        void New();
        /// <summary>
        /// Write and Read must handle the same fields in the same order for a method file to load
        /// back.
        /// </summary>
        void Write(BinaryWriter bw);
        void Read(BinaryReader br);
    }

    public interface IInjectInfo
    {
        int Counter { get; }
        float EndTime { get; }
        bool Print { get; }
        string Title { get; }
        int Volumn { get; }
        /// <summary>
        /// Lets a caller keep injection details that later changes to the source will not affect.
        /// </summary>
        IInjectInfo Clone();
    }

    public interface IAuxiSignal
    {
        string Name { get; }
        string Unit { get; }
        int Style { get; }
    }

    /// <summary>Report content: caption and value lines that a control adds to the printed report.</summary>
    public class Content
    {
        public List<string[]> Lines = new List<string[]>();
        /// <summary>
        /// Each line is stored as a two-element array of caption and value, in the order it was
        /// appended.
        /// </summary>
        public void Append(string caption, string value) { Lines.Add(new string[] { caption, value }); }
    }

    public interface ICtrl
    {
        string Name { get; }
        UserControl Display { get; }
        IMethod Method { get; }
        bool DisplayMethodRefresh(bool read);
        void View(Content content);
        /// <summary>
        /// Gets both the old and the new state, so a control can react to a particular change.
        /// </summary>
        void NotifyInstruChanged(InstruState old, InstruState state);
        void Instru_Login();
        void Instru_Closing();
        event GetAuxiHandler OnGetAuxi;
        event RetInstruCtrlsHandler OnRetInstruCtrls;
        event InstruShowStatusHandler OnInstruShowStatus;
        event WriteLogHandler OnWriteLog;
    }

    public interface ISampler : ICtrl
    {
        event CheckInstruReadyHandler OnCheckInstruReady;
        event InjectFinishHandler OnInjectFinish;
        void Pick_1_Inject();
    }

    public interface IChannel : ICtrl
    {
        string DetectorUnit { get; }
        float Frequence { get; }
        event GetDataHandler OnGetData;
        event GetScanHandler OnGetScan;
        /// <summary>
        /// Declared for channels only, unlike the members every ICtrl shares.
        /// </summary>
        void SetZero();
    }

    public interface IManage : ICtrl
    {
        string WaveScanCurCompound { get; }
        bool WaveScanVisible { get; }
        event CheckInstruReadyHandler OnCheckInstruReady;
        /// <summary>
        /// Sample, ViewBase and WaveScan are the three buttons whose clicks a manage control raises
        /// as TriggerClick events.
        /// </summary>
        event TriggerClick Sample;
        event TriggerClick ViewBase;
        event TriggerClick WaveScan;
    }

    public interface INotify : ICtrl { }

    public interface IResult : ICtrl
    {
        IChannel Channel { get; }
        void ShowResultPeaks(System.Data.DataTable peaks);
    }

    public interface IProduct
    {
        string Company { get; }
        string Name { get; }
        string Descript { get; }
        /// <summary>
        /// Given as an int, whose meaning is left to each product.
        /// </summary>
        int ConnState { get; }
        string ConnInfo { get; }
        Form ConnFm { get; }
        /// <summary>
        /// The controls used online; OffCtrls holds those used offline.
        /// </summary>
        List<ICtrl> OnCtrls { get; }
        List<ICtrl> OffCtrls { get; }
        void Main_Load();
        void Main_FormClosing();
        event WriteLogHandler OnWriteLog;
    }
}
