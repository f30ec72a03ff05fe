/*
 * Holds the sampler's method settings: injection volume, end time, a title pattern, a run counter
 * and a print flag. New gives the defaults, From and Clone copy every field, and SameAs compares
 * them all. Write and Read store the fields after a leading 0 that names their layout. Title
 * expands the pattern against the current clock and Counter each time it is read.
 */
using System;
using System.IO;
using Common.ICtrls;

namespace BranoLin
{
    class SamplerData : IMethod, IInjectInfo
    {
        public int Volumn { get; set; }         //体积
        public float EndTime { get; set; }      //结束时间
        /// <summary>
        /// Tokens %Y %M %D %h %m %s %C are replaced in that order; case matters, so %M is the month
        /// and %m the minute.
        /// </summary>
        public string TitleFormat = "";
        public string Title { 
            get {
                // Recomputed on every read, so two reads a second apart can differ.
                return ParseFmt( TitleFormat, this.Counter );
            } }
        public int Counter { get; set; }
        public bool Print { get; set; }

        public void New()
        {
            this.Volumn = 10;
            this.EndTime = 60;
            this.TitleFormat = "%h-%m-%s Sample-%C";
            this.Counter = 0;
            this.Print = false;
        }

        public void From( SamplerData data )
        {
            this.Volumn = data.Volumn;
            this.EndTime = data.EndTime;
            this.TitleFormat = data.TitleFormat;
            this.Counter = data.Counter;
            this.Print = data.Print;
        }

        public bool SameAs( SamplerData data )
        {
            if ( this.Volumn != data.Volumn ) return false;
            if ( this.EndTime != data.EndTime ) return false;
            if ( this.TitleFormat != data.TitleFormat ) return false;
            if ( Counter != data.Counter ) return false;
            if ( Print != data.Print ) return false;
            return true;
        }
        public void Write( BinaryWriter bw )
        {
            // Layout tag: Read matches it to decide how the following fields are laid out, and an
            // unknown tag leaves every field unchanged.
            bw.Write( 0 );
            bw.Write( this.Volumn );
            bw.Write( EndTime );
            bw.Write( TitleFormat );
            bw.Write( Counter );
            bw.Write( Print );
        }

        public void Read( BinaryReader br )
        {
            int type = br.ReadInt32();
            switch ( type )
            {
                case 0:
                    this.Volumn = br.ReadInt32();
                    this.EndTime = br.ReadSingle();
                    this.TitleFormat = br.ReadString();
                    this.Counter = br.ReadInt32();
                    this.Print = br.ReadBoolean();
                    break;
            }
        }

        public IInjectInfo Clone()
        {
            SamplerData data = new SamplerData();
            data.Volumn = this.Volumn;
            data.Counter = this.Counter;
            data.TitleFormat = this.TitleFormat;
            data.EndTime = this.EndTime;
            data.Print = this.Print;
            return data;
        }

        private string ParseFmt( string format, int counter )
        {
            DateTime time = DateTime.Now;
            // Year is written in full while the other parts are padded to two digits, e.g. 9:05:03
            // gives 09, 05 and 03.
            string Y = time.Year.ToString();
            string M = time.Month.ToString( "00" );
            string D = time.Day.ToString( "00" );
            string h = time.Hour.ToString( "00" );
            string m = time.Minute.ToString( "00" );
            string s = time.Second.ToString( "00" );
            // Counter pads to at least four digits: 7 gives 0007, 12345 stays 12345.
            string C = counter.ToString( "0000" );
            format = format.Replace( "%Y", Y );
            format = format.Replace( "%M", M );
            format = format.Replace( "%D", D );
            format = format.Replace( "%h", h );
            format = format.Replace( "%m", m );
            format = format.Replace( "%s", s );
            format = format.Replace( "%C", C );
            return format;
        }
    }
}
