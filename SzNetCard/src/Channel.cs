/*
 * Represents one of the card's two measurement channels as an instrument control. It shows and
 * edits the detector unit held in its ChannelData and shows the card-wide sampling frequency.
 * ComProtocol hands it readings through Submit, and it passes them on to OnGetData subscribers.
 * SetZero only raises a static request flag; the next measurement frame that ComProtocol handles
 * captures the zero offset.
 */
using Common.ICtrls;

namespace SzNetCard
{
    class Channel : Ctrl, IChannel
    {
        ComProtocol comProtocol;
        /// <summary>
        /// Channel index on the card: 0 selects the first reading and zero flag, 1 the second;
        /// SetZero ignores any other value.
        /// </summary>
        int no;

        public Channel(ComProtocol comProtocol, string name, int no)
        {
            this.comProtocol = comProtocol;
            Name = name;
            this.no = no;

            Display = new ChannelUC(this);
            Method = new ChannelData();
        }

        #region --显示数据设置--
        /// <summary>
        /// With read true the stored unit is copied into the panel and btnAdopt is disabled; with
        /// read false the panel text is written back into the method data.
        /// </summary>
        public override bool DisplayMethodRefresh(bool read)
        {
            ChannelUC ucChannel = Display as ChannelUC;
            if (read)
            {
                ucChannel.tbDetectorUnit.Text = DetectorUnit;

                ucChannel.btnAdopt.Enabled = false;
            }
            else
            {
                (Method as ChannelData).DetectorUnit = ucChannel.tbDetectorUnit.Text;
            }

            return true;
        }

        #endregion

        #region --方法显示数据管理--
        public string DetectorUnit { get { return (Method as ChannelData).DetectorUnit; } }
        #endregion

        #region --接口实现--
        public float Frequence
        {
            get { return ComProtocol.Frequence; }
        }
        public event GetDataHandler OnGetData;
        public event GetScanHandler OnGetScan;
        #endregion

        #region --仪器登录时处理--
        public override void Instru_Login()
        {
            ShowFreq();
        }

        public void ShowFreq()
        {
            if (Display != null) (Display as ChannelUC).tbFreq.Text = ComProtocol.Frequence.ToString();                
        }

        /// <summary>
        /// Listeners get the values first; the key flag then triggers a key press on the instrument
        /// manager, if one is returned.
        /// </summary>
        public void Submit(bool key, params float[] values)
        {
            // The handler is read once, as another thread may unsubscribe the last one meanwhile.
            GetDataHandler handler = OnGetData;
            if (handler != null) handler(this, values);

            if (key)
            {
                Manage manage = RetInstruManage();
                if (manage != null) manage.PressKey(); 
            }
        }

        public void SetZero()
        {
            if (no == 0) Package.zeroRequested0 = true;
            if (no == 1) Package.zeroRequested1 = true;
        }
        #endregion
    }
}
