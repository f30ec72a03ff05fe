/*
 * Edit panel for the sampler's method data. Each keystroke parses the fields into a private edited
 * copy, and the Adopt button is enabled when that copy differs from the Sampler's data or fails to
 * parse. Adopt writes the panel into the Sampler's data, then reloads it, and a 1000 ms timer
 * previews edited.Title.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Solvaro
{
    internal partial class SamplerUC : UserControl
    {
        /// <summary>
        /// A separate copy, so typing never changes the Sampler's method until Adopt.
        /// </summary>
        private SamplerData edited = new SamplerData();

        public SamplerUC( Sampler sampler )
        {
            InitializeComponent();
            this.sampler = sampler;
            // Default values apply until the first Refresh(true).
            this.edited.New();

        }
        /// <summary>
        /// read true fills the fields and edited, and disables Adopt. read false parses and
        /// validates into data, throwing on bad input.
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
                this.edited.From( data );

                btnAdopt.Enabled = false;
            }
            else
            {
                //装换字符串
                data.Volumn = Int32.Parse( this.tbVolumn.Text.Trim() );
                // Fields are written in order, so if a later check throws, Volumn and EndTime may
                // already be updated in data.
                data.EndTime = float.Parse( this.tbEndTime.Text.Trim() );
                if ( data.EndTime <= 0 )
                    throw new Exception( "要求大于零的采样时间" );
                // Any character from Path.GetInvalidFileNameChars, for example '/', rejects the
                // title format.
                string badchrs = InvalidNameChars( this.tbTitleFmt.Text );
                if ( !string.IsNullOrEmpty( badchrs ) ) 
                    throw new Exception( "标题含非法字符:\n" + badchrs );
                data.TitleFormat = this.tbTitleFmt.Text;
                data.Counter = Int32.Parse( this.tbCounter.Text.Trim() );
                data.Print = this.cbPrint.Checked;
            }

        }
        static private char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
        static private string InvalidNameChars( string name )
        {
            // Stays null when there are no bad characters, which the caller tests with
            // IsNullOrEmpty.
            string chrs = null;
            foreach ( char chr in invalidFileNameChars )
                if ( name.Contains( chr.ToString() ) ) 
                    chrs += chr;
            return chrs;
        }


        private void tmr_Tick( object sender, EventArgs e )
        {
            // Runs every 1000 ms, so the preview clock and counter stay current.
            this.lbTitle.Text = edited.Title;
        }

        private void tbVolumn_KeyUp( object sender, KeyEventArgs e )
        {
            try
            {
                // Parses into edited only; the Sampler's own data is untouched.
                Refresh( false, edited );
                btnAdopt.Enabled = !edited.SameAs( this.sampler.Method as SamplerData );
            }
            catch
            {
                // Any parse or validation failure enables Adopt, so clicking it shows the error
                // message.
                btnAdopt.Enabled = true;
            }
        }

        private void cbPrint_Click( object sender, EventArgs e )
        {
            // Reuses the keystroke handler; it ignores both arguments.
            tbVolumn_KeyUp( null, null );
        }

        private void btnAdopt_Click( object sender, EventArgs e )
        {
            try
            {
                // The reload runs only after a successful write; it also resyncs edited and
                // disables Adopt.
                if ( sampler.DisplayMethodRefresh( false ) )
                    sampler.DisplayMethodRefresh( true );
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message, sampler.Name );
            }
        }
    }
}
