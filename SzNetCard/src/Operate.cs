/*
 * Settings page control that sends commands through a ComProtocol and shows results on its
 * OperateUC. Instru_Login fills the identify and frequency labels from static ComProtocol values,
 * selects the matching frequency in the combo box, then sends the A mode command. Every command
 * goes through Send, and AppendLV adds received rows to the list view.
 */
using System;
using Common;
using Common.ICtrls;
using System.Windows.Forms;

namespace SzNetCard {
    class Operate : Ctrl {
        private ComProtocol comProtocol;

        public Operate(ComProtocol comProtocol) {
            this.comProtocol = comProtocol;
            // Display is created here, so myUC stays non-null unless a derived class replaces
            // Display.
            Display = new OperateUC(this);
        }

        public override string Name {
            get { return "设置"; }
        }

        private OperateUC myUC {
            get { return Display as OperateUC; }
        }

        public override void Instru_Login() {
            ShowIdentify();
            ShowFreq();
            // The value is cast to byte because the combo box holds boxed bytes, and a boxed int
            // would never equal any item.
            myUC.cbFreqs.SelectedItem = (byte)ComProtocol.Frequence;
            CmdModeA();
        }

        public void ShowIdentify() {
            if (myUC != null) myUC.lbIdentifyV.Text = ComProtocol.Identify;
        }

        public void ShowFreq() {
            if (myUC != null) myUC.lbFreqV.Text = ComProtocol.Frequence.ToString();
        }


        /// <summary>
        /// paras is read as [0] FuncStyle, [1] parameter text, [2] data text. Rows go in at index 0
        /// so the newest entry is always on top.
        /// </summary>
        public void AppendLV(params object[] paras) {
            if(myUC == null) return;
            
            FuncStyle functionValue = (FuncStyle)paras[0];
            string functionName = functionValue.ToString();
            string paraValue = paras[1] as string;
            string datas = paras[2] as String;
            if(functionValue == FuncStyle.SerialWrite)
                datas = "<废 " + datas + ">";
            string[] item = new string[] { functionName, paraValue, datas };
            myUC.lvReceive.Items.Insert(0, new ListViewItem(item));

        }

        /// <summary>
        /// Any exception from the protocol is shown in a message box and swallowed, so callers
        /// never learn that a send failed.
        /// </summary>
        private void Send(bool response, FuncStyle function, ParamStyle parameter, params byte[] datas){
            try {
                comProtocol.Send(17, response, function, parameter, datas);
            } catch(Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        public void CmdIdentify(){
            // Identify carries an empty payload, and its parameter argument is only a placeholder.
            Send(true, FuncStyle.Identify, ParamStyle.Frequence, new Byte[0] { });
        }

        public void CmdFreqRead(){
            Send(true, FuncStyle.SerialRead, ParamStyle.Frequence, 1);
        }

        public void CmdFreqWrite(byte freq){
            Send(true, FuncStyle.SerialWrite, ParamStyle.Frequence, freq);
        }

        public void CmdModeA(){
            Send(true, FuncStyle.ModeA, ParamStyle.Frequence, 0);
        }
    }
}
