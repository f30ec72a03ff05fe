/*
 * Declares two enums of function and parameter kinds and a delegate that receives a Package.
 */
using System.IO.Ports;
using Common;
using Common.ICtrls;
using System.Windows.Forms;

namespace BranoLin
{
	public enum FuncStyle
	{
		Reserve,
		SerialWrite,
		SerialRead,
		ModeA,
		Identify,
		Error,
		Unknown
	};
	public enum ParamStyle
	{
        Frequence
	}

	public delegate void GetData(Package package);
}
