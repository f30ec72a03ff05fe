/*
 * Edits a sampler's method values: volume, end time, title format, counter and print flag.
 * Refresh(true) copies a SamplerData into the boxes and into a scratch copy, and Refresh(false)
 * parses the boxes back into a SamplerData. Each key-up in an edit box parses into the scratch
 * copy and enables Adopt only when it differs from the sampler's Method. Adopt writes through the
 * sampler and then reads back. A one-second timer shows the title the scratch copy would produce
 * at that moment.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace SzNetCard
{
    internal class SamplerUC : UserControl
    {
        /// <summary>
        /// Scratch copy of the edited values, compared with the sampler's method to decide whether
        /// Adopt is enabled.
        /// </summary>
        private SamplerData edited = new SamplerData();

        /// <summary>
        /// Seeding the scratch copy with New defaults lets the timer show a default title before
        /// the first Refresh(true) arrives.
        /// </summary>
        public SamplerUC( Sampler sampler )
        {
            InitializeComponent();
            this.sampler = sampler;
            this.edited.New();

        }
        /// <summary>
        /// With read false, parsing failures or a bad title throw before later fields are set, so
        /// data can be left partly updated.
        /// </summary>
        public void Refresh( bool read, SamplerData data )
        {
            if ( read )
            {
                this.tbVolumn.Text = data.Volumn.ToString();
                this.tbEndTime.Text = data.EndTime.ToString();
                this.tbTitleFmt.Text = data.TitleFormat;
                this.tbCounter.Text = data.Counter.ToString();
                this.cbPrint.Checked = data.Print;
                // Keeping the scratch copy equal to the shown values makes the next SameAs report
                // no change until the user edits something.
                this.edited.From( data );

                btnAdopt.Enabled = false;
            }
            else
            {
                //装换字符串
                data.Volumn = Int32.Parse( this.tbVolumn.Text.Trim() );
                data.EndTime = float.Parse( this.tbEndTime.Text.Trim() );
                // End time must be above zero, matching the "(>0)" hint beside the box.
                if ( data.EndTime <= 0 )
                    throw new Exception( "要求大于零的采样时间" );
                // The title becomes part of a file name, so any character invalid in file names is
                // rejected and listed.
                string badchrs = InvalidNameChars( this.tbTitleFmt.Text );
                if ( !string.IsNullOrEmpty( badchrs ) ) 
                    throw new Exception( "标题含非法字符:\n" + badchrs );
                data.TitleFormat = this.tbTitleFmt.Text;
                // Volume and counter accept any Int32, including zero or negative values; only the
                // end time is range-checked.
                data.Counter = Int32.Parse( this.tbCounter.Text.Trim() );
                data.Print = this.cbPrint.Checked;
            }

        }
        /// <summary>
        /// Fetched once for the type and reused on every key-up check.
        /// </summary>
        static private char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
        static private string InvalidNameChars( string name )
        {
            // Stays null when nothing is invalid, which the caller tests with IsNullOrEmpty.
            string chrs = null;
            // Each invalid character is listed once, in the order of the invalid-character array,
            // however often it appears; "a?b?" gives "?".
            foreach ( char chr in invalidFileNameChars )
                if ( name.Contains( chr.ToString() ) ) 
                    chrs += chr;
            return chrs;
        }


        private void tmr_Tick( object sender, EventArgs e )
        {
            // Refreshed every second because the title contains the current time.
            this.lbTitle.Text = edited.Title;
        }

        private void tbVolumn_KeyUp( object sender, KeyEventArgs e )
        {
            try
            {
                // Parses the panel into the scratch copy only; if parsing fails, Adopt stays
                // enabled so the error surfaces on click.
                Refresh( false, edited );
                btnAdopt.Enabled = !edited.SameAs( this.sampler.Method as SamplerData );
            }
            catch
            {
                btnAdopt.Enabled = true;
            }
        }

        private void cbPrint_Click( object sender, EventArgs e )
        {
            // Reuses the key-up handler, which ignores its arguments, so a checkbox toggle also
            // re-runs the change comparison.
            tbVolumn_KeyUp( null, null );
        }

        private void btnAdopt_Click( object sender, EventArgs e )
        {
            try
            {
                // Reading back after a successful write re-syncs the scratch copy and disables
                // Adopt.
                if ( sampler.DisplayMethodRefresh( false ) )
                    sampler.DisplayMethodRefresh( true );
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, sampler.Name );
            }
        }

        /// <summary>
        /// Owner whose Method is the baseline for SameAs and whose DisplayMethodRefresh performs
        /// the Adopt write and read-back.
        /// </summary>
        private Sampler sampler;
        private System.Windows.Forms.Label lbVolumn;
        private System.Windows.Forms.TextBox tbVolumn;
        private System.Windows.Forms.TextBox tbEndTime;
        private System.Windows.Forms.Label lbEndTime;
        private System.Windows.Forms.TextBox tbTitleFmt;
        private System.Windows.Forms.Label lbTitleFmt;
        private System.Windows.Forms.TextBox tbCounter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbPrint;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer tmr;
        public System.Windows.Forms.Button btnAdopt;
        private System.Windows.Forms.Label label1;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The volume, end-time, title-format and counter boxes all share tbVolumn_KeyUp. The timer
        /// starts enabled at 1000 ms, and the print checkbox is created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbVolumn = new System.Windows.Forms.Label();
            this.tbVolumn = new System.Windows.Forms.TextBox();
            this.tbEndTime = new System.Windows.Forms.TextBox();
            this.lbEndTime = new System.Windows.Forms.Label();
            this.tbTitleFmt = new System.Windows.Forms.TextBox();
            this.lbTitleFmt = new System.Windows.Forms.Label();
            this.tbCounter = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbPrint = new System.Windows.Forms.CheckBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tmr = new System.Windows.Forms.Timer( this.components );
            this.btnAdopt = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbVolumn
            // 
            this.lbVolumn.AutoSize = true;
            this.lbVolumn.Location = new System.Drawing.Point( 88, 23 );
            this.lbVolumn.Name = "lbVolumn";
            this.lbVolumn.Size = new System.Drawing.Size( 78, 14 );
            this.lbVolumn.TabIndex = 0;
            this.lbVolumn.Text = "进样体积[uL]";
            // 
            // tbVolumn
            // 
            this.tbVolumn.Location = new System.Drawing.Point( 178, 20 );
            this.tbVolumn.Name = "tbVolumn";
            this.tbVolumn.Size = new System.Drawing.Size( 100, 22 );
            this.tbVolumn.TabIndex = 1;
            this.tbVolumn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbVolumn_KeyUp);
            // 
            // tbEndTime
            // 
            this.tbEndTime.Location = new System.Drawing.Point( 178, 57 );
            this.tbEndTime.Name = "tbEndTime";
            this.tbEndTime.Size = new System.Drawing.Size( 100, 22 );
            this.tbEndTime.TabIndex = 3;
            this.tbEndTime.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbVolumn_KeyUp);
            // 
            // lbEndTime
            // 
            this.lbEndTime.AutoSize = true;
            this.lbEndTime.Location = new System.Drawing.Point( 88, 60 );
            this.lbEndTime.Name = "lbEndTime";
            this.lbEndTime.Size = new System.Drawing.Size( 84, 14 );
            this.lbEndTime.TabIndex = 2;
            this.lbEndTime.Text = "结束时间[min]";
            // 
            // tbTitleFmt
            // 
            this.tbTitleFmt.Location = new System.Drawing.Point( 178, 94 );
            this.tbTitleFmt.Name = "tbTitleFmt";
            this.tbTitleFmt.Size = new System.Drawing.Size( 252, 22 );
            this.tbTitleFmt.TabIndex = 5;
            this.tbTitleFmt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbVolumn_KeyUp);
            // 
            // lbTitleFmt
            // 
            this.lbTitleFmt.AutoSize = true;
            this.lbTitleFmt.Location = new System.Drawing.Point( 88, 97 );
            this.lbTitleFmt.Name = "lbTitleFmt";
            this.lbTitleFmt.Size = new System.Drawing.Size( 55, 14 );
            this.lbTitleFmt.TabIndex = 4;
            this.lbTitleFmt.Text = "标题格式";
            // 
            // tbCounter
            // 
            this.tbCounter.Location = new System.Drawing.Point( 178, 158 );
            this.tbCounter.Name = "tbCounter";
            this.tbCounter.Size = new System.Drawing.Size( 100, 22 );
            this.tbCounter.TabIndex = 7;
            this.tbCounter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbVolumn_KeyUp);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 88, 161 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 31, 14 );
            this.label4.TabIndex = 6;
            this.label4.Text = "计数";
            // 
            // cbPrint
            // 
            this.cbPrint.AutoSize = true;
            this.cbPrint.Location = new System.Drawing.Point( 178, 199 );
            this.cbPrint.Name = "cbPrint";
            this.cbPrint.Size = new System.Drawing.Size( 134, 18 );
            this.cbPrint.TabIndex = 8;
            this.cbPrint.Text = "采集结束时打印报告";
            this.cbPrint.UseVisualStyleBackColor = true;
            this.cbPrint.Visible = false;
            this.cbPrint.Click += new System.EventHandler(this.cbPrint_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Location = new System.Drawing.Point( 175, 129 );
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size( 55, 14 );
            this.lbTitle.TabIndex = 10;
            this.lbTitle.Text = "报告标题";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 88, 129 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 55, 14 );
            this.label2.TabIndex = 11;
            this.label2.Text = "报告标题";
            // 
            // tmr
            // 
            this.tmr.Enabled = true;
            this.tmr.Interval = 1000;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // btnAdopt
            // 
            this.btnAdopt.Location = new System.Drawing.Point( 367, 242 );
            this.btnAdopt.Name = "btnAdopt";
            this.btnAdopt.Size = new System.Drawing.Size( 75, 26 );
            this.btnAdopt.TabIndex = 12;
            this.btnAdopt.Text = "采用";
            this.btnAdopt.UseVisualStyleBackColor = true;
            this.btnAdopt.Click += new System.EventHandler(this.btnAdopt_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 284, 60 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 33, 14 );
            this.label1.TabIndex = 2;
            this.label1.Text = "(>0)";
            // 
            // SamplerUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 14F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.btnAdopt );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.lbTitle );
            this.Controls.Add( this.cbPrint );
            this.Controls.Add( this.tbCounter );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.tbTitleFmt );
            this.Controls.Add( this.lbTitleFmt );
            this.Controls.Add( this.tbEndTime );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.lbEndTime );
            this.Controls.Add( this.tbVolumn );
            this.Controls.Add( this.lbVolumn );
            this.Font = new System.Drawing.Font( "Tahoma", 9F );
            this.Name = "SamplerUC";
            this.Size = new System.Drawing.Size( 756, 371 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }
    }
}
