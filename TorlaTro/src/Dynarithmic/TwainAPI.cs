/*
 * Declares marshaling layouts for the TWAIN identity and version records, plus delegate signatures
 * for callbacks passed to a native library. Both records use sequential layout packed on 2-byte
 * boundaries, and their strings are marshaled as fixed inline character arrays whose lengths come
 * from TWSTR.
 */
namespace Dynarithmic
{
using System;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

public partial class TwainAPI
{
public TwainAPI()
{
}

/// <summary>
/// Because this is a class, native calls receive it by reference, so its field order and packing
/// must match the native record exactly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 2)]
public class TW_IDENTITY
{
public UInt32 Id;
public TW_VERSION Version;
public UInt16 ProtocolMajor;
public UInt16 ProtocolMinor;
public UInt32 SupportedGroups;
/// <summary>
/// ByValTStr reserves SizeConst characters inline, and a longer string is cut so the terminating
/// null still fits.
/// </summary>
[MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)TWSTR.STR32)]
public string Manufacturer;
[MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)TWSTR.STR32)]
public string ProductFamily;
[MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)TWSTR.STR32)]
public string ProductName;

public TW_IDENTITY()
{
}
}

public delegate int  DTwainCallback(Int32 wParam, Int32 lParam, Int32 UserData);

public delegate int DTwainCallback64(int wParam, int lParam, Int64 UserData);

public delegate int DTwainDibUpdateCallback(IntPtr Source, int pagenum, IntPtr dibHandle);

public delegate void DTwainLoggerProc([MarshalAs(UnmanagedType.LPTStr)] string lpszName, Int64 UserData);

public enum TWSTR
{
STR32 = 34, STR64 = 66, STR128 = 130, STR255 = 256, STR1024 = 1026, UNI512 = 512
}

[StructLayout(LayoutKind.Sequential, Pack = 2)]
public struct TW_VERSION
{
public UInt16 MajorNum, MinorNum, Language, Country;
[MarshalAs(UnmanagedType.ByValTStr,SizeConst=(int)TWSTR.STR32)]
public string Info;
}
}
}
