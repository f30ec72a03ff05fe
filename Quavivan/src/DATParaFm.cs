/*
 * Two small modal dialogs, built in code and shown at a screen point the caller passes in.
 * DATParaFm edits one shared setting, the static U20.N2000DatFreq: OnLoad puts its current value
 * in the text box, and OK writes it back only if the text parses as a float. TxtFm shows a
 * read-only sample of the tab-separated text format and has nothing to apply. In both forms, the
 * Cancel button and the Escape key close the form with a Cancel result.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using Common;
using U2000.data;
using Common.Data;

namespace Quavivan
{
    /// <summary>
    /// File parameter
    /// </summary>
    class DATParaFm : Form
    {
        /// <summary>
        /// Kept as a field because OnLoad fills it and btnOK_Click reads it.
        /// </summary>
        TextBox tbFreq = new TextBox();

        public DATParaFm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // KeyPreview sends keys to OnKeyDown first, so Escape works even while the text box
            // has focus.
            KeyPreview = true;
            Size = new Size(200, 180);
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.Manual;
            Text = Txts.OffMain.DATPara;
            Font = new Font("Tahoma", 9);
            // label frequency
            Label lbFreq = new Label();
            lbFreq.Text = Txts.OffMain.ProcFreq;
            Controls.Add(lbFreq);
            lbFreq.Location = new Point(20, 20);

            Controls.Add(tbFreq);
            tbFreq.Location = new Point(50, 50);
            // ok
            Button btnOK = new Button();
            btnOK.Text = Txts.Common.Ok;
            Controls.Add(btnOK);
            btnOK.Location = new Point(105, 100);
            btnOK.Click += new EventHandler(btnOK_Click);
            // cancel
            Button btnCancel = new Button();
            btnCancel.Text = Txts.Common.Cancel;
            // This DialogResult lets Cancel close the modal form without a click handler.
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnCancel);
            btnCancel.Location = new Point(15, 100);
            btnOK.Height = btnCancel.Height = 26;
        }

        public DialogResult ShowDialog(Point location)
        {
            // Location has to be set before ShowDialog is called, and it is honoured because
            // StartPosition is Manual.
            Location = location;
            return ShowDialog();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Shows the value currently stored in U20.N2000DatFreq.
            tbFreq.Text = U20.N2000DatFreq.ToString();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // float.Parse follows the current culture's number format; for example, "12.5"
                // gives 12.5f. Empty or invalid text throws, the message is shown and the form
                // stays open with the stored value unchanged, because the assignment happens only
                // after parsing succeeds.
                U20.N2000DatFreq = float.Parse(tbFreq.Text.Trim());
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }

    /// <summary>
    /// Text file format
    /// </summary>
    class TxtFm : Form
    {        
        TextBox tbFormat = new TextBox();
        /// <summary>
        /// One tab page holds the sample, and its title is the format label with "1" appended.
        /// </summary>
        TabControl tcFormat = new TabControl();

        public TxtFm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            Size = new Size(300, 260);
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.Manual;
            Text = Txts.OffMain.TXT + Txts.OffMain.Format;
            Font = new Font("Tahoma", 9);
            // label format
            Label lbFormat = new Label();
            lbFormat.Text = Txts.OffMain.Format + ":";
            Controls.Add(lbFormat);
            lbFormat.Location = new Point(20, 10);

            Controls.Add(tcFormat);
            tcFormat.Location = new Point(15, 40);
            tcFormat.Size = new Size(260, 140);
            tcFormat.TabPages.Add(Txts.OffMain.Format + "1");
            tcFormat.TabPages[0].Controls.Add(tbFormat);
            tbFormat.Multiline = true;
            tbFormat.Dock = DockStyle.Fill;
            // Read-only, because the sample only shows the expected layout.
            tbFormat.ReadOnly = true;
            tbFormat.ScrollBars = ScrollBars.Vertical;
            // A header line followed by rows of time in minutes and signal in millivolts,
            // separated by tabs and ended by CRLF.
            tbFormat.Text = "Time[min]\tSignal[mV]\r\n" +
                          "    0.0000\t  -0.045\r\n" +
                          "    0.0008\t  -0.046\r\n" +
                          "    0.0017\t  -0.047\r\n" +
                          "    0.0025\t  -0.046\r\n" +
                          "    0.0033\t  -0.047\r\n" +
                          "    0.0042\t  -0.047\r\n" +
                          "    0.0050\t  -0.047\r\n" +
                          "    0.0058\t  -0.046\r\n" +
                          "    0.0067\t  -0.046\r\n" +
                          "    0.0075\t  -0.044";

            // ok
            Button btnOK = new Button();
            btnOK.Text = Txts.Common.Ok;
            Controls.Add(btnOK);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnOK.Location = new Point(180, 190);
            // cancel
            Button btnCancel = new Button();
            btnCancel.Text = Txts.Common.Cancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnCancel);
            btnCancel.Location = new Point(60, 190);
            btnOK.Height = btnCancel.Height = 26;
        }

        public DialogResult ShowDialog(Point location)
        {
            Location = location;
            return ShowDialog();
        }

        /// <summary>
        /// The format is only shown, so OK closes the form as Cancel does.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Closing a modal form this way gives Cancel, just as the Cancel button does.
            if (e.KeyCode == Keys.Escape) Close();
        }
    }
}
