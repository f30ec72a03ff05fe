/*
 * Declares an int-backed enum of six scaling options.
 */
using System.Windows.Forms;


namespace Quavivan
{
    public enum ScaleStyle : int
    {
        /// <summary>
        /// Value zero, so uninitialized ScaleStyle fields default here.
        /// </summary>
        MatchHeight,
        MatchWidth,
        s50,
        s75,
        s100,
        s200
    };
}
