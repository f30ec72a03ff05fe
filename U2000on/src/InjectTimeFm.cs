/*
 * Lets the user choose where the injection time comes from: the local clock, or the date header of
 * a web server picked from six radio buttons, the last of which takes an address typed into
 * tbTarget. The constructor fills the static addresses list so that a style number is also a list
 * index. GetTime passes a style and a callback to a single shared BackgroundWorker. bgw_DoWork
 * turns the style into a UTC time or an error text, and bgw_RunWorkerCompleted hands that result
 * to the callback. The chosen style is saved to InstruFm.InjTimeStyle only when the dialog closes
 * with OK.
 */
using System;

namespace U2000on
{
    /// <summary>
    /// Dialog for choosing where the injection time comes from. Index 0 is the local clock and 1 to
    /// 6 match rb1 to rb6; the chosen index is written to InstruFm.InjTimeStyle only when the
    /// dialog closes with OK.
    /// </summary>
    public class InjectTimeFm : System.Windows.Forms.Form
    {
        System.Windows.Forms.Label lbTest;
        System.Windows.Forms.Button btnOK;
        System.Windows.Forms.Button btnCancel;
        System.Windows.Forms.Button btnTest;
        System.Windows.Forms.RadioButton rb2;
        System.Windows.Forms.RadioButton rb5;
        System.Windows.Forms.RadioButton rb4;
        System.Windows.Forms.RadioButton rb3;
        System.Windows.Forms.RadioButton rbLocale;
        System.Windows.Forms.RadioButton rb6;
        System.Windows.Forms.RadioButton rb1;
        System.Windows.Forms.TextBox tbTarget;

        /// <summary>
        /// Holds the trimmed text of tbTarget. It is refreshed on load, on Test and on a click in
        /// the textbox, and because it is static the last value outlives the dialog.
        /// </summary>
        static string target;
        /// <summary>
        /// Static, so every new dialog appends seven more entries; only indices 0 to 6 are ever
        /// read or written here.
        /// </summary>
        static System.Collections.Generic.List<string> addresses = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Shared by all callers of GetTime, so only one time request can run at a time across the
        /// program.
        /// </summary>
        static System.ComponentModel.BackgroundWorker bgw;
        /// <summary>
        /// Carries a request into the worker and its result back out. GetTime sets style and
        /// callback, bgw_DoWork fills address, datetime or error, and the same object comes back as
        /// e.Result.
        /// </summary>
        private class BgwArgu
        {
            public int style;
            public DateTime datetime;
            public string address;
            /// <summary>
            /// Stays null on success and holds the exception message on failure; OnGetNetTime
            /// checks it with IsNullOrEmpty to decide what to show.
            /// </summary>
            public String error;
            public GetNetTimeHandler onGetNetTime;

            public BgwArgu(int style, GetNetTimeHandler onGetNetTime)
            {
                this.style = style;
                this.onGetNetTime = onGetNetTime;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbTest = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb5 = new System.Windows.Forms.RadioButton();
            this.rb4 = new System.Windows.Forms.RadioButton();
            this.rb3 = new System.Windows.Forms.RadioButton();
            this.rbLocale = new System.Windows.Forms.RadioButton();
            this.rb6 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.tbTarget = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbTest
            // 
            this.lbTest.AutoSize = true;
            this.lbTest.Location = new System.Drawing.Point(12, 198);
            this.lbTest.Name = "lbTest";
            this.lbTest.Size = new System.Drawing.Size(32, 14);
            this.lbTest.TabIndex = 0;
            this.lbTest.Text = "Test";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(341, 119);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(341, 157);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(341, 47);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(100, 32);
            this.btnTest.TabIndex = 3;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Location = new System.Drawing.Point(29, 75);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(182, 18);
            this.rb2.TabIndex = 5;
            this.rb2.TabStop = true;
            this.rb2.Text = "(www.time.ac.cn/stime.asp)";
            this.rb2.UseVisualStyleBackColor = true;
            // 
            // rb5
            // 
            this.rb5.AutoSize = true;
            this.rb5.Location = new System.Drawing.Point(29, 144);
            this.rb5.Name = "rb5";
            this.rb5.Size = new System.Drawing.Size(138, 18);
            this.rb5.TabIndex = 8;
            this.rb5.TabStop = true;
            this.rb5.Text = "(time.windows.com)";
            this.rb5.UseVisualStyleBackColor = true;
            // 
            // rb4
            // 
            this.rb4.AutoSize = true;
            this.rb4.Location = new System.Drawing.Point(29, 121);
            this.rb4.Name = "rb4";
            this.rb4.Size = new System.Drawing.Size(205, 18);
            this.rb4.TabIndex = 7;
            this.rb4.TabStop = true;
            this.rb4.Text = "(www.beijing-time.org/time.asp)";
            this.rb4.UseVisualStyleBackColor = true;
            // 
            // rb3
            // 
            this.rb3.AutoSize = true;
            this.rb3.Location = new System.Drawing.Point(29, 98);
            this.rb3.Name = "rb3";
            this.rb3.Size = new System.Drawing.Size(263, 18);
            this.rb3.TabIndex = 6;
            this.rb3.TabStop = true;
            this.rb3.Text = "(www.time.ac.cn/timeflash.asp?user=flash)";
            this.rb3.UseVisualStyleBackColor = true;
            // 
            // rbLocale
            // 
            this.rbLocale.AutoSize = true;
            this.rbLocale.Checked = true;
            this.rbLocale.Location = new System.Drawing.Point(29, 12);
            this.rbLocale.Name = "rbLocale";
            this.rbLocale.Size = new System.Drawing.Size(59, 18);
            this.rbLocale.TabIndex = 9;
            this.rbLocale.TabStop = true;
            this.rbLocale.Text = "Locale";
            this.rbLocale.UseVisualStyleBackColor = true;
            // 
            // rb6
            // 
            this.rb6.AutoSize = true;
            this.rb6.Location = new System.Drawing.Point(29, 167);
            this.rb6.Name = "rb6";
            this.rb6.Size = new System.Drawing.Size(117, 18);
            this.rb6.TabIndex = 10;
            this.rb6.TabStop = true;
            this.rb6.Text = "(132.163.4.101)";
            this.rb6.UseVisualStyleBackColor = true;
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Location = new System.Drawing.Point(29, 35);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(161, 18);
            this.rb1.TabIndex = 11;
            this.rb1.TabStop = true;
            this.rb1.Text = "(www.labclock.example)";
            this.rb1.UseVisualStyleBackColor = true;
            // 
            // tbTarget
            // 
            this.tbTarget.Location = new System.Drawing.Point(46, 166);
            this.tbTarget.Name = "tbTarget";
            this.tbTarget.Size = new System.Drawing.Size(134, 22);
            this.tbTarget.TabIndex = 13;
            this.tbTarget.Text = "192.168.1.5";
            this.tbTarget.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbTarget_MouseClick);
            // 
            // InjectTimeFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 236);
            this.Controls.Add(this.tbTarget);
            this.Controls.Add(this.rb1);
            this.Controls.Add(this.rb5);
            this.Controls.Add(this.rbLocale);
            this.Controls.Add(this.rb4);
            this.Controls.Add(this.rb3);
            this.Controls.Add(this.rb2);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbTest);
            this.Controls.Add(this.rb6);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "InjectTimeFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InjectTimeFm";
            this.Load += new System.EventHandler(this.InjectTimeFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InjectTimeFm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Replaces the designer texts with localised ones, then appends this dialog's seven
        /// address entries.
        /// </summary>
        public InjectTimeFm()
        {
            InitializeComponent();
            this.Icon = Common.Imgs.GetIcon(Common.Imgs.OnMain.InjTime);
            this.Text = Common.Txts.ExpInfo.InjTime;
            rbLocale.Text = Common.Txts.ExpInfo.LocalTime;
            btnTest.Text = Common.Txts.ExpInfo.Test;
            btnOK.Text = Common.Txts.Common.Ok;
            btnCancel.Text = Common.Txts.Common.Cancel;

            // Slot 0 is a placeholder so that list indices line up with the style numbers returned
            // by RetStyle.
            addresses.Add(null);
            // Entries keep the parentheses of the button text, and bgw_DoWork trims them off
            // before it builds the URL.
            addresses.Add(rb1.Text);
            addresses.Add(rb2.Text);
            addresses.Add(rb3.Text);
            addresses.Add(rb4.Text);
            addresses.Add(rb5.Text);
            addresses.Add(rb6.Text);
            // Clears the designer's "Test" text so the label is empty until a result arrives.
            lbTest.Text = "";
        }

        private void InjectTimeFm_Load(object sender, EventArgs e)
        {
            // A stored style outside 0 to 6 matches no case, so the designer default rbLocale
            // stays checked.
            switch (InstruFm.InjTimeStyle)
            {
                case 0: rbLocale.Checked = true; break;
                case 1: rb1.Checked = true; break;
                case 2: rb2.Checked = true; break;
                case 3: rb3.Checked = true; break;
                case 4: rb4.Checked = true; break;
                case 5: rb5.Checked = true; break;
                case 6: rb6.Checked = true; break;
            }
            // Captures the textbox once at load; Test and a click on the textbox refresh it again.
            target = tbTarget.Text.Trim();
        }

        private void InjectTimeFm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set, so Escape reaches the form even when a child control has focus;
            // closing a modal dialog this way yields Cancel, so the style is not saved.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape) Close();
        }

        /// <summary>
        /// Hides Form.ShowDialog and returns nothing; a caller holding this type sees only whether
        /// the style was saved, not the dialog result.
        /// </summary>
        new public void ShowDialog()
        {
            // Only btnOK carries DialogResult.OK, so Cancel, Escape or the close box all leave
            // InjTimeStyle unchanged.
            if (base.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            InstruFm.InjTimeStyle = RetStyle();
        }

        private int RetStyle()
        {
            // Falls through to 6 when no other button is checked, so the entered address is the
            // default.
            return rbLocale.Checked ? 0 : rb1.Checked ? 1 : rb2.Checked ? 2 : rb3.Checked ? 3 : rb4.Checked ? 4 : rb5.Checked ? 5 : 6;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            lbTest.Text = "";
            target = tbTarget.Text.Trim();
            addresses[6] = "(" + target + ")";
            // GetTime returns false while an earlier request is still running; the dots tell the
            // user to wait.
            if (!GetTime(RetStyle(), OnGetNetTime))
                lbTest.Text = "......";
        }

        private void OnGetNetTime(DateTime dateTime, string address, string error)
        {
            // datetime arrives in UTC from bgw_DoWork and is shown in local time followed by its
            // source; on failure only the error text appears. RunWorkerCompleted is raised on the
            // UI thread that called RunWorkerAsync, which lets this write lbTest directly.
            lbTest.Text = string.IsNullOrEmpty(error) ? dateTime.ToLocalTime() + " " + address : error;
        }

        /// <summary>
        /// Returns false without queuing anything when the worker is busy. The callback runs from
        /// RunWorkerCompleted and receives the date, the source address and an error text.
        /// </summary>
        public static bool GetTime(int style, GetNetTimeHandler onGetNetTime)
        {
            // The worker is created once and its handlers are attached once, so later calls never
            // add duplicate handlers.
            if (bgw == null)
            {
                bgw = new System.ComponentModel.BackgroundWorker();
                bgw.DoWork += bgw_DoWork;
                bgw.RunWorkerCompleted += bgw_RunWorkerCompleted;
            }

            // RunWorkerAsync throws if the worker is busy, so this check must come before it.
            if (bgw.IsBusy) return false;

            bgw.RunWorkerAsync(new BgwArgu(style, onGetNetTime));

            return true;
        }

        static void bgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BgwArgu argu = (BgwArgu)e.Argument;
            // The style indexes addresses, so the constructor must have run at least once for the
            // index to exist; style 0 reads the null placeholder, which the local-clock branch
            // never uses.
            argu.address = addresses[argu.style];
            try
            {
                // The local clock for style 0; else the time the server's web answer is dated with
                // (the HTTP Date header, in UTC).
                if (argu.style == 0) argu.datetime = DateTime.UtcNow;
                else
                {
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(
                        "http://" + argu.address.Trim('(', ')'));
                    // A HEAD request asks only for headers. The 5000 ms timeout, a name lookup
                    // failure, an error status or a missing Date header all end in the catch
                    // below.
                    request.Method = "HEAD";
                    request.Timeout = 5000;
                    using (System.Net.WebResponse response = request.GetResponse())
                        argu.datetime = DateTime.Parse(response.Headers["Date"],
                            System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
                }
            }
            catch (Exception ex) { argu.error = ex.Message; }
            // The result is set on both success and failure, so the completed handler receives the
            // filled argument either way.
            e.Result = argu;
        }

        static void bgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            BgwArgu argu = e.Result as BgwArgu;
            // Skipped when e.Result is not a BgwArgu, so the callback is not called at all in that
            // case.
            if (argu != null) argu.onGetNetTime(argu.datetime, argu.address, argu.error);
        }

        private void tbTarget_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Clicking the address box selects it as the source.
            rb6.Checked = true;
            // The typed address takes slot 6, the same slot Test writes, so the rb6 style uses it.
            target = tbTarget.Text.Trim();
            addresses[6] = "(" + target + ")";
        }
    }
}
