/*
 * Models the instrument's one signal channel as a control. It pairs a ChannelUC panel with a
 * ChannelData method that holds the detector unit. Product calls Submit for each decoded frame,
 * which raises OnGetData and, for key frames, asks the manage control to press its key.
 * DisplayMethodRefresh copies the unit between the panel's textbox and ChannelData, in either
 * direction. ChannelData stores the unit as one string, defaulting to "mAU".
 */
using System.IO;
using Common;
using Common.ICtrls;

namespace Solvaro
{
    class Channel : Ctrl, IChannel
    {
        Product product;
        int no;

        public Channel(Product product, string name, int no)
        {
            this.product = product;
            Name = name;
            this.no = no;

            Display = new ChannelUC(this);
            Method = new ChannelData();
        }

        /// <summary>
        /// With read true, the stored unit is shown and Adopt is disabled; with false, the typed
        /// text is stored. It always returns true.
        /// </summary>
        public override bool DisplayMethodRefresh(bool read)
        {
            ChannelUC display = Display as ChannelUC;

            if (read)
            {
                display.tbDetectorUnit.Text = DetectorUnit;

                display.btnAdopt.Enabled = false;
            }
            else
            {
                (Method as ChannelData).DetectorUnit = display.tbDetectorUnit.Text;
            }

            return true;
        }

        public string DetectorUnit { get { return (Method as ChannelData).DetectorUnit; } }
        /// <summary>
        /// Fixed at 40, the same figure the panel's read-only frequency box shows.
        /// </summary>
        public float Frequence { get { return 40; } }

        GetDataHandler onGetData;
        public event GetDataHandler OnGetData
        {
            add { lock (this) { onGetData += value; } }
            remove { lock (this) { onGetData -= value; } }
        }

        GetScanHandler onGetScan;
        public event GetScanHandler OnGetScan
        {
            add { lock (this) { onGetScan += value; } }
            remove { lock (this) { onGetScan -= value; } }
        }

        public override void Instru_Login() { }

        public void Submit(bool key, params float[] values)
        {
            // With no subscriber or no values, the key press is not forwarded either. The handler
            // is read once, as another thread may unsubscribe the last one meanwhile.
            GetDataHandler handler = onGetData;
            if (handler == null || values.Length == 0) return;
            handler(this, values);
            if (key)
            {
                var manage = RetInstruManage();
                if (manage != null) manage.PressKey();
            }
        }

        public void SetZero()
        {
            // Only raises the static flag; Product applies it to the next decoded frame, whose
            // value becomes the new zero.
            Product.zeroRequested0 = true;
        }
    }

    class ChannelData : IMethod
    {
        public string DetectorUnit { get; set; }

        public void New()
        {
            DetectorUnit = "mAU";
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(DetectorUnit);
        }

        public void Read(BinaryReader br)
        {
            DetectorUnit = br.ReadString();
        }
    }
}
