namespace BranoLin
{
    using System.IO;
    using Common.ICtrls;

    /// <summary>
    /// One of the card's two signals: Product submits each frame's value of channel no (0 the
    /// first, 1 the second) and the host takes it through OnGetData.
    /// </summary>
    internal class Channel : Ctrl, IChannel
    {
        private int no;

        public Channel(Product product, string name, int no)
        {
            this.Name = name;
            this.no = no;

            this.Display = new ChannelUC(this);
            this.Method = new ChannelData();
        }

        public override bool DisplayMethodRefresh(bool read)
        {
            ChannelUC display = this.Display as ChannelUC;
            if (read)
            {
                display.tbDetectorUnit.Text = this.DetectorUnit;
                display.btnAdopt.Enabled = false;
            }
            else
            {
                (this.Method as ChannelData).DetectorUnit = display.tbDetectorUnit.Text;
            }
            return true;
        }

        public string DetectorUnit { get { return (this.Method as ChannelData).DetectorUnit; } }

        /// <summary>
        /// The rate the channel panel shows.
        /// </summary>
        public float Frequence { get { return 40; } }

        public event GetDataHandler OnGetData;
        public event GetScanHandler OnGetScan;

        /// <summary>
        /// The values go to OnGetData in one call; a set key runs the window's Manage key action
        /// once per frame that carries it.
        /// </summary>
        public void Submit(bool key, params float[] values)
        {
            // The handler is read once, as another thread may unsubscribe the last one meanwhile.
            GetDataHandler handler = this.OnGetData;
            if (handler != null) handler(this, values);

            if (key)
            {
                Manage manage = this.RetInstruManage();
                if (manage != null) manage.PressKey();
            }
        }

        /// <summary>
        /// Only raises the flag; the next frame's value of this channel becomes its zero.
        /// </summary>
        public void SetZero()
        {
            if (this.no == 0) Package.zeroRequested0 = true;
            if (this.no == 1) Package.zeroRequested1 = true;
        }
    }

    internal class ChannelData : IMethod
    {
        public string DetectorUnit { get; set; }

        public void New()
        {
            this.DetectorUnit = "mAU";
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(this.DetectorUnit);
        }

        public void Read(BinaryReader br)
        {
            this.DetectorUnit = br.ReadString();
        }
    }
}
