/*
 * Declares the managed side of a native token library loaded from CIPS.DLL: the uint status codes
 * its calls return, option constants for PINs, files, directories and device queries, and the
 * P/Invoke signatures. Every extern returns a uint status, and all but ETFormatErrorMessage take
 * the same caller-owned byte array as their first argument, so one context array is carried from
 * call to call. Msg runs a status through the library's own formatter and shows the text in a
 * dialog, and HexStr renders byte arrays as hex text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
namespace App.TokenInterop {
public class TokenApi {

	/// <summary>
	/// Library name shared by every DllImport below; the runtime loads it on the first call, so a
	/// missing library surfaces as DllNotFoundException at that call rather than at startup.
	/// </summary>
	public const String file = "CIPS.DLL";

	//
	// Define return value
	//
	public const uint S_SUCCESS = 0x00000000;                            // success
	//
	// Error code definition
	//
	public const uint E_KEY_REMOVED                         = 0xF0000001;    // normal error
	/// <summary>
	/// The externs below report failure by returning one of these codes instead of throwing, so
	/// each result has to be compared against S_SUCCESS or these values, or handed to Msg for text.
	/// </summary>
	public const uint E_INVALID_PARAMETER                   = 0xF0000002;    // normal error
	public const uint E_COMM_ERROR                          = 0xF0000003;    // normal error
	public const uint E_INSUFFICIENT_BUFFER                 = 0xF0000004;    // normal error
	public const uint E_NO_LIST                             = 0xF0000005;    // normal error
	public const uint E_DEVPIN_NOT_CHECK                    = 0xF0000006;    // normal error
	public const uint E_USERPIN_NOT_CHECK                   = 0xF0000007;    // normal error
	public const uint E_RSA_FILE_FORMAT_ERROR               = 0xF0000008;    // normal error
	public const uint E_DIR_NOT_FOUND                       = 0xF0000009;    // file error
	public const uint E_ACCESS_DENIED                       = 0xF000000A;    // file error
	public const uint E_ALREADY_INITIALIZED                 = 0xF000000B;    // chip error
	public const uint E_INCORRECT_PIN                       = 0xF0000C00;    // authentication error
	public const uint E_DF_SIZE                             = 0xF000000D;    // file error
	public const uint E_FILE_EXIST                          = 0xF000000E;    // file error
	public const uint E_UNSUPPORTED                         = 0xF000000F;    // token does not support the function
	public const uint E_FILE_NOT_FOUND                      = 0xF0000010;    // file error
	public const uint E_ALREADY_OPENED                      = 0xF0000011;    // file error
	public const uint E_DIRECTORY_EXIST                     = 0xF0000012;    // file error
	public const uint E_CODE_RANGE                          = 0xF0000013;    // file error
	public const uint E_INVALID_POINTER                     = 0xF0000014;    // normal error
	public const uint E_GENERAL_FILESYSTEM                  = 0xF0000015;    // file error
	public const uint E_OFFSET_BEYOND                       = 0xF0000016;    // file error
	public const uint E_FILE_TYPE_MISMATCH                  = 0xF0000017;    // file error
	public const uint E_PIN_BLOCKED                         = 0xF0000018;    // normal error
	public const uint E_INVALID_CONTEXT                     = 0xF0000019;    // normal error
	public const uint E_ERROR_UNKNOWN                       = 0xFFFFFFFF;    // unknown error

	//
	//Define ET Pin type
	//
	public const uint USER_PIN              = 0x00000000;
	/// <summary>
	/// Values for the dwPinType argument of ETVerifyPin and ETChangePin.
	/// </summary>
	public const uint DEV_PIN               = 0x00000001;

	//指示灯类型
	public const uint LED_UP                = 1;
	public const uint LED_DOWN              = 2;
	public const uint LED_WINK              = 3;

	/*设备信息*/
	/*获取参数*/
	public const uint GET_DEVICE_TYPE       = 17;
	/// <summary>
	/// The GET_ codes run 17 to 25, the SET_ codes 33 to 36 and RESET_DEVICE is 49, so no value in
	/// one group repeats in another.
	/// </summary>
	public const uint GET_SERIAL_NUMBER     = 18;
	public const uint GET_DEVICE_USABLE_SPACE = 19;
	public const uint GET_DEVICE_ATR        = 20;
	public const uint GET_CUSTOMER_NAME     = 21;
	public const uint GET_MANUFACTURE_DATE  = 22;
	public const uint GET_DF_AVAILABLE_SPACE = 23;
	public const uint GET_EF_INFO           = 24;
	public const uint GET_COS_VERSION       = 25;

	/*设置参数*/
	public const uint SET_DEVICE_ATR        = 33;
	public const uint SET_DEVICE_TYPE       = 34;
	public const uint SET_SHELL_KEY         = 35;
	public const uint SET_CUSTOMER_NAME     = 36;
	public const uint RESET_DEVICE          = 49;

	/*ETServiceSystem类型*/
	public const uint CREATE_ROOT_DIR       = 0;    // ET usage
	/// <summary>
	/// CREATE_ROOT_DIR/CREATE_SUB_DIR and CREATE_NEW/UPDATE_FILE share the values 0 and 1, so a
	/// value's meaning depends on the call it is passed to.
	/// </summary>
	public const uint CREATE_SUB_DIR        = 1;    // user usage

	/*ETCreateFile类型*/
	public const uint CREATE_NEW            = 0;
	public const uint UPDATE_FILE           = 1;

	//
	// File types
	//
	public const byte FILE_TYPE_EXE             = 0;
	/// <summary>
	/// Byte-sized to match the bFileType parameter of ETCreateFile.
	/// </summary>
	public const byte FILE_TYPE_DATA            = 1;
	public const byte FILE_TYPE_RSA_PUBLIC      = 2;
	public const byte FILE_TYPE_RSA_PRIVATE     = 3;
	public const byte FILE_TYPE_INTERNAL_EXE    = 4;

	//
	// P/Invoke declarations
	//
	static StringBuilder sbMsg = new StringBuilder(100);

	/// <summary>
	/// All imports use the platform's default calling convention (Winapi); a blittable byte[] is
	/// pinned for the duration of the call, so bytes the library writes into the context array are
	/// visible afterwards, and the device count comes back through the ref argument.
	/// </summary>
	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETEnum")]
	public static extern uint    ETEnum(byte[] pETCtx, ref uint pdwDeviceCount);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETOpen")]
	public static extern uint    ETOpen(byte[] pETCtx);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETClose")]
	public static extern uint    ETClose(byte[] pETCtx);

	/// <summary>
	/// String arguments use DllImport's default ANSI marshalling, so paths and IDs reach the
	/// library as null-terminated 8-bit text and characters outside the current code page may not
	/// survive.
	/// </summary>
	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETChangeDir")]
	public static extern uint    ETChangeDir(byte[] pETCtx, String lpszPath);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETEraseDir")]
	public static extern uint	ETEraseDir(byte[] pETCtx, String lpszDirID);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETCreateDir")]
	public static extern uint ETCreateDir(byte[] pETCtx, String lpszDirID, uint dwDirSize, uint dwFlags);

	/// <summary>
	/// Each PIN travels as a byte array plus an explicit length, so the length passed, not the
	/// array's size, is what the call receives as the PIN length.
	/// </summary>
	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETChangePin")]
	public static extern uint ETChangePin(byte[] pETCtx, byte[] pbOldPin, uint dwOldPinLen, byte[] pbNewPin, uint dwNewPinLen, uint dwPinType, byte byPinTryCount);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETVerifyPin")]
	public static extern uint ETVerifyPin(byte[] pETCtx, byte[] pbPin, uint dwPinLen, uint dwPinType);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETCreateFile")]
	public static extern uint ETCreateFile(byte[] pETCtx, String /*LPCTSTR*/ lpszFileID, uint dwFileSize, byte bFileType);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETWriteFile")]
	public static extern uint ETWriteFile(byte[] pETCtx, String /*LPCTSTR*/ lpszFileID, uint dwOffset, byte[] pBuffer, int dwBufferSize);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETExecute")]
	public static extern uint ETExecute(byte[] pETCtx, String /*LPCTSTR*/ lpszFileID, byte[] pInBuffer, int dwInbufferSize,
		byte[] pOutBuffer, int dwOutBufferSize, ref uint pdwBytesReturned);

	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETControl")]
	public static extern uint ETControl(byte[] pETCtx, uint dwCtlCode, byte[] pInBuffer, uint dwInbufferSize,
		byte[] pOutBuffer, uint dwOutBufferSize, ref uint pdwBytesReturned);

	/// <summary>
	/// Private, so callers reach the formatter only through Msg.
	/// </summary>
	[DllImport(file, CallingConvention = CallingConvention.Winapi, EntryPoint = "ETFormatErrorMessage")]
	static extern uint ETFormatErrorMessage(uint dwRet, StringBuilder lpszMessage, uint dwMsgBufLen);

	/// <summary>
	/// Formats dwRet into the shared static StringBuilder of capacity 100, passing that capacity as
	/// the buffer length, then shows the text in a modal message box titled caption that blocks
	/// until closed.
	/// </summary>
	public static void Msg(uint dwRet, string caption) {
		ETFormatErrorMessage(dwRet, sbMsg, (uint)sbMsg.Capacity);
		System.Windows.Forms.MessageBox.Show(sbMsg.ToString(), caption);
	}
	/// <summary>
	/// Concatenates each byte's uppercase hex digits with no padding or separator, so {0x0A, 0xFF}
	/// gives "AFF" and {0x00} gives "0"; a null array throws NullReferenceException.
	/// </summary>
	public static string HexStr(byte[] bytes) {
		string bytes_hex = "";
		for(int i=0;i<bytes.Length;i++)
			bytes_hex += $"{bytes[i].ToString("X")}";
		return bytes_hex;
	}
}}
