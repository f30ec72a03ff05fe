/*
 * Holds the trigger style as an int (0, 1 or 2), which defaults to 2 and is stored as a single
 * Int32.
 */
using System.IO;
using Common.ICtrls;

namespace Solvaro
{
    class ManageData : IMethod
    {
        public int TriggerStyle { get; set; }
        public void New()
        {
            this.TriggerStyle = 2;
        }

        public void Write( BinaryWriter bw )
        {
            bw.Write( TriggerStyle );
        }

        public void Read( BinaryReader br )
        {
            this.TriggerStyle = br.ReadInt32();
        }
    }
}
