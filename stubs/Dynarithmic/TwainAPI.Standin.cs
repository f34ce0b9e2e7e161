// Stand-in for the DTWAIN library and a TWAIN scanner (Windows-only native library and a device, neither to be had
// here). It is the other part of the partial class Dynarithmic.TwainAPI and is compiled into TorlaTro.
// It offers one virtual source whose paper is the image files (PNG/TIF, by name) in the folder named by the
// environment variable TORLATRO_SCANNER_PAGES, by default the sample pages in the "scanner" folder beside the exe.
// Only the members that TorlaTro calls.
namespace Dynarithmic
{
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

public partial class TwainAPI
{
public const int DTWAIN_PT_DEFAULT = 1000;
public const int DTWAIN_TN_ACQUIREDONE = 1000;
public const int DTWAIN_TN_ACQUIREFAILED = 1001;
public const int DTWAIN_TN_ACQUIRECANCELLED = 1002;
public const int DTWAIN_TN_ACQUIRESTARTED = 1003;
public const int DTWAIN_TN_PAGECONTINUE = 1004;
public const int DTWAIN_TN_TRANSFERREADY = 1005;
public const int DTWAIN_TN_TRANSFERDONE = 1006;
public const int DTWAIN_TN_UICLOSING = 1007;
public const int DTWAIN_TN_UICLOSED = 1008;
public const int DTWAIN_TN_UIOPENED = 1009;
public const int DTWAIN_TN_PROCESSEDDIB = 1010;
public const int DTWAIN_TN_PROCESSDIBACCEPTED = 1011;
public const int DTWAIN_TN_SETCALLBACKINIT = 1012;
public const int DTWAIN_TN_SETCALLBACK64INIT = 1013;
public const int DTWAIN_TN_PROCESSEDDIBFINAL = 1014;
public const int DTWAIN_TN_BLANKPAGEDETECTED1 = 1015;
public const int DTWAIN_TN_BLANKPAGEDETECTED2 = 1016;
public const int DTWAIN_TN_GENERALERROR = 1038;
public const int DTWAIN_TN_QUERYPAGEDISCARD = 1053;
public const string VIRTUAL_SOURCE_NAME = "TorlaTro Virtual Scanner";

const int ERR_NOT_INITIALIZED = -1001;
const int ERR_BAD_HANDLE = -1002;
const int ERR_SOURCE_NOT_OPEN = -1003;
const int ERR_NO_SOURCE = -1004;
const int ERR_SOURCE_SELECTION_CANCELLED = -1050;
const int ERR_FILE_WRITE = -1051;
const int TRUE = 1;
const int FALSE = 0;

/// <summary>The state of the one virtual source.</summary>
class VirtualSource
{
/// <summary>
/// Duplex, AutoDeskew, AutoBorderDetect, BlankPageDetection and its threshold are only stored in
/// this stub. ScanPage never applies them, so no second side, deskew, border crop or
/// DTWAIN_TN_BLANKPAGEDETECTED notice ever comes, unlike a real TWAIN device with these features
/// on.
/// </summary>
public bool Open, FeederEnabled, AutoFeed, Duplex, AutoDeskew, AutoBorderDetect, BlankPageDetection;
public int PixelType = 2, PaperSize, Unit;
public double Brightness, Contrast, Resolution = 200, Rotation, BlankPageThreshold;
public double[] Area = new double[4];
public Queue<string> Feeder = new Queue<string>();
}

static readonly Dictionary<long, object> handles = new Dictionary<long, object>();
static long nextHandle = 1;
static readonly VirtualSource source = new VirtualSource();
static readonly IntPtr sourceHandle = Store(source);
static bool initialized;
static int lastError;
static DTwainCallback64 callback;
static long callbackUserData;
static bool notify;
static Bitmap currentImage;
static string twainLog;

static IntPtr Store(object value)
{
lock (handles)
{
handles[nextHandle] = value;
return new IntPtr(nextHandle++);
}
}

static T Get<T>(IntPtr handle) where T : class
{
lock (handles)
{
object value;
return handles.TryGetValue(handle.ToInt64(), out value) ? value as T : null;
}
}

static void Release(IntPtr handle)
{
lock (handles) handles.Remove(handle.ToInt64());
}

/// <summary>Logs a call; a log file that cannot be written gives false, never an exception (the library is native).</summary>
static bool Trace(string call)
{
if (twainLog == null) return true;
try
{
File.AppendAllText(twainLog, DateTime.Now.ToString("HH:mm:ss.fff ") + call + Environment.NewLine);
return true;
}
catch (Exception)
{
return false;
}
}

static int Fail(int error)
{
lastError = error;
return FALSE;
}

/// <summary>Checks that the handle is the virtual source and, where asked, that it is open.</summary>
static bool IsSource(IntPtr handle, bool mustBeOpen = true)
{
if (handle != sourceHandle) return Fail(ERR_BAD_HANDLE) == TRUE;
if (mustBeOpen && !source.Open) return Fail(ERR_SOURCE_NOT_OPEN) == TRUE;
return true;
}

static int Set(IntPtr handle, Action change)
{
if (!IsSource(handle)) return FALSE;
change();
return TRUE;
}

static IntPtr NewArray(IEnumerable<long> values)
{
return Store(values.Select(v => (object)new IntPtr(v)).ToList());
}

static string PageFolder()
{
return Environment.GetEnvironmentVariable("TORLATRO_SCANNER_PAGES") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scanner");
}

/// <summary>
/// Always 1 in this stub, unlike DTWAIN, which reports whether a TWAIN source manager is installed.
/// </summary>
public static int DTWAIN_IsTwainAvailable() { return TRUE; }
public static int DTWAIN_SysInitialize() { initialized = true; Trace("DTWAIN_SysInitialize"); return TRUE; }
public static int DTWAIN_SysDestroy() { Trace("DTWAIN_SysDestroy"); initialized = false; source.Open = false; return TRUE; }
/// <summary>
/// The argument is ignored here, so a selected source is not opened until DTWAIN_OpenSource is
/// called, whereas DTWAIN with this option on opens a source as it is selected.
/// </summary>
public static int DTWAIN_OpenSourcesOnSelect(int open) { return TRUE; }
public static int DTWAIN_SetAppInfo(string version, string manufacturer, string family, string product) { Trace("DTWAIN_SetAppInfo " + product + " " + version); return TRUE; }
public static int DTWAIN_GetLastError() { return lastError; }

public static int DTWAIN_GetErrorString(int error, StringBuilder buffer, int maxLength)
{
string text;
switch (error)
{
case ERR_NOT_INITIALIZED: text = "TWAIN session not initialized"; break;
case ERR_BAD_HANDLE: text = "Invalid source or array handle"; break;
case ERR_SOURCE_NOT_OPEN: text = "Source is not open"; break;
case ERR_NO_SOURCE: text = "No such source"; break;
case ERR_SOURCE_SELECTION_CANCELLED: text = "Source selection was cancelled"; break;
case ERR_FILE_WRITE: text = "The log file cannot be written"; break;
default: text = error == 0 ? "No error" : "Error " + error; break;
}
buffer.Clear().Append(text.Length > maxLength ? text.Substring(0, maxLength) : text);
return text.Length;
}

public static int DTWAIN_SetTwainLog(uint flags, string fileName)
{
twainLog = flags == 0 || string.IsNullOrEmpty(fileName) ? null : fileName;
if (Trace("DTWAIN_SetTwainLog " + flags)) return TRUE;
twainLog = null;
return Fail(ERR_FILE_WRITE);
}

public static int DTWAIN_EnumSources(ref IntPtr array)
{
if (!initialized) return Fail(ERR_NOT_INITIALIZED);
array = Store(new List<object> { sourceHandle });
return TRUE;
}

public static int DTWAIN_ArrayGetCount(IntPtr array)
{
var list = Get<List<object>>(array);
if (list == null) { Fail(ERR_BAD_HANDLE); return -1; }
return list.Count;
}

public static int DTWAIN_ArrayGetAt(IntPtr array, int index, ref IntPtr value)
{
var list = Get<List<object>>(array);
if (list == null || index < 0 || index >= list.Count || !(list[index] is IntPtr)) return Fail(ERR_BAD_HANDLE);
value = (IntPtr)list[index];
return TRUE;
}

public static IntPtr DTWAIN_ArrayCreate(int type, int size) { return NewArray(new long[size]); }

public static int DTWAIN_ArraySetAtLong(IntPtr array, int index, int value)
{
var list = Get<List<object>>(array);
if (list == null || index < 0 || index >= list.Count) return Fail(ERR_BAD_HANDLE);
list[index] = new IntPtr(value);
return TRUE;
}

public static int DTWAIN_ArrayDestroy(IntPtr array)
{
if (Get<List<object>>(array) == null) return Fail(ERR_BAD_HANDLE);
Release(array);
return TRUE;
}

public static int DTWAIN_GetSourceProductName(IntPtr handle, StringBuilder buffer, int maxLength)
{
if (!IsSource(handle, false)) return FALSE;
buffer.Clear().Append(VIRTUAL_SOURCE_NAME.Length > maxLength ? VIRTUAL_SOURCE_NAME.Substring(0, maxLength) : VIRTUAL_SOURCE_NAME);
return TRUE;
}

public static IntPtr DTWAIN_SelectSourceByName(string name)
{
Trace("DTWAIN_SelectSourceByName " + name);
if (initialized && name == VIRTUAL_SOURCE_NAME) return sourceHandle;
Fail(initialized ? ERR_NO_SOURCE : ERR_NOT_INITIALIZED);
return IntPtr.Zero;
}

/// <summary>Shows the list of sources; OK returns the chosen one, Cancel returns zero.</summary>
public static IntPtr DTWAIN_SelectSource()
{
// The dialog lists only the virtual source, unlike DTWAIN's selection dialog, which lists the
// TWAIN sources installed on the machine.
if (!initialized) { Fail(ERR_NOT_INITIALIZED); return IntPtr.Zero; }
using (var dialog = new Form { Text = "Select Source", Width = 320, Height = 220, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen })
{
var list = new ListBox { Dock = DockStyle.Top, Height = 120 };
list.Items.Add(VIRTUAL_SOURCE_NAME);
list.SelectedIndex = 0;
var ok = new Button { Text = "Select", DialogResult = DialogResult.OK, Left = 120, Top = 130 };
var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 210, Top = 130 };
dialog.Controls.AddRange(new Control[] { list, ok, cancel });
dialog.AcceptButton = ok;
dialog.CancelButton = cancel;
if (dialog.ShowDialog() != DialogResult.OK || list.SelectedIndex < 0)
{
Trace("DTWAIN_SelectSource cancelled");
Fail(ERR_SOURCE_SELECTION_CANCELLED);
return IntPtr.Zero;
}
}
Trace("DTWAIN_SelectSource " + VIRTUAL_SOURCE_NAME);
lastError = 0;
return sourceHandle;
}

/// <summary>Lays the pages of the page folder in the feeder.</summary>
static void LoadFeeder()
{
string folder = PageFolder();
var pages = Directory.Exists(folder) ? Directory.GetFiles(folder).Where(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase)
|| f.EndsWith(".tif", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase)) : new string[0];
source.Feeder = new Queue<string>(pages.OrderBy(f => f, StringComparer.Ordinal));
}

/// <summary>Opening the source loads its feeder from the page folder.</summary>
public static int DTWAIN_OpenSource(IntPtr handle)
{
Trace("DTWAIN_OpenSource");
if (!initialized) return Fail(ERR_NOT_INITIALIZED);
if (!IsSource(handle, false)) return FALSE;
LoadFeeder();
source.Open = true;
return TRUE;
}

public static int DTWAIN_CloseSource(IntPtr handle)
{
Trace("DTWAIN_CloseSource");
if (!IsSource(handle)) return FALSE;
source.Open = false;
return TRUE;
}

public static int DTWAIN_IsDeviceOnLine(IntPtr handle) { return IsSource(handle) ? TRUE : FALSE; }
public static bool DTWAIN_IsFeederSupported(IntPtr handle) { return IsSource(handle); }
/// <summary>An empty feeder takes the pages put in the page folder meanwhile, as paper added to a real feeder.</summary>
public static int DTWAIN_IsFeederLoaded(IntPtr handle)
{
if (!IsSource(handle)) return FALSE;
if (source.Feeder.Count == 0) LoadFeeder();
return source.Feeder.Count > 0 ? TRUE : FALSE;
}
public static int DTWAIN_EnableFeeder(IntPtr handle, bool enable) { Trace("DTWAIN_EnableFeeder " + enable); return Set(handle, () => source.FeederEnabled = enable); }
public static int DTWAIN_EnableAutoFeed(IntPtr handle, bool enable) { return Set(handle, () => source.AutoFeed = enable); }
public static bool DTWAIN_IsDuplexSupported(IntPtr handle) { return IsSource(handle); }
public static int DTWAIN_EnableDuplex(IntPtr handle, bool enable) { return Set(handle, () => source.Duplex = enable); }
public static int DTWAIN_IsUIControllable(IntPtr handle) { return IsSource(handle) ? TRUE : FALSE; }
public static int DTWAIN_IsAutoBorderDetectSupported(IntPtr handle) { return IsSource(handle) ? TRUE : FALSE; }
public static int DTWAIN_EnableAutoBorderDetect(IntPtr handle, bool enable) { return Set(handle, () => source.AutoBorderDetect = enable); }
public static int DTWAIN_IsAutoDeskewSupported(IntPtr handle) { return IsSource(handle) ? TRUE : FALSE; }
public static int DTWAIN_EnableAutoDeskew(IntPtr handle, bool enable) { return Set(handle, () => source.AutoDeskew = enable); }

/// <summary>The HP capabilities are not supported by the virtual source.</summary>
public static bool DTWAIN_IsCapSupported(IntPtr handle, int capability) { IsSource(handle); return false; }
/// <summary>
/// Always fails without setting the last error, because this stub sets no capability, unlike
/// DTWAIN, which passes the values to the source.
/// </summary>
public static int DTWAIN_SetCapValuesEx2(IntPtr handle, int capability, int setType, int containerType, int dataType, IntPtr values) { return FALSE; }

public static int DTWAIN_SetBlankPageDetection(IntPtr handle, double threshold, int options, bool enable)
{
return Set(handle, () => { source.BlankPageThreshold = threshold; source.BlankPageDetection = enable; });
}

public static int DTWAIN_EnumPixelTypes(IntPtr handle, ref IntPtr array)
{
if (!IsSource(handle)) return FALSE;
array = NewArray(new long[] { 0, 1, 2, 3 });
return TRUE;
}

public static int DTWAIN_SetPixelType(IntPtr handle, int pixelType, int bitDepth, bool setCurrent)
{
Trace("DTWAIN_SetPixelType " + pixelType + " " + bitDepth);
if (pixelType < 0 || pixelType > 3) return Fail(ERR_BAD_HANDLE);
return Set(handle, () => source.PixelType = pixelType);
}

public static bool DTWAIN_GetBrightness(IntPtr handle, ref double value) { if (!IsSource(handle)) return false; value = source.Brightness; return true; }
public static int DTWAIN_SetBrightness(IntPtr handle, double value) { return value < -1000 || value > 1000 ? Fail(ERR_BAD_HANDLE) : Set(handle, () => source.Brightness = value); }
public static bool DTWAIN_GetContrast(IntPtr handle, ref double value) { if (!IsSource(handle)) return false; value = source.Contrast; return true; }
public static int DTWAIN_SetContrast(IntPtr handle, double value) { return value < -1000 || value > 1000 ? Fail(ERR_BAD_HANDLE) : Set(handle, () => source.Contrast = value); }
public static bool DTWAIN_GetResolution(IntPtr handle, ref double value) { if (!IsSource(handle)) return false; value = source.Resolution; return true; }
public static int DTWAIN_SetResolution(IntPtr handle, double value) { Trace("DTWAIN_SetResolution " + value); return value <= 0 ? Fail(ERR_BAD_HANDLE) : Set(handle, () => source.Resolution = value); }
public static int DTWAIN_GetRotation(IntPtr handle, ref double value) { if (!IsSource(handle)) return FALSE; value = source.Rotation; return TRUE; }
public static int DTWAIN_SetRotation(IntPtr handle, double value) { return value % 90 != 0 ? Fail(ERR_BAD_HANDLE) : Set(handle, () => source.Rotation = value); }

public static int DTWAIN_EnumPaperSizes(IntPtr handle, ref IntPtr array)
{
if (!IsSource(handle)) return FALSE;
array = NewArray(new long[] { 1, 2, 3, 4, 5 });
return TRUE;
}

public static int DTWAIN_SetPaperSize(IntPtr handle, int paperSize, int setCurrent) { Trace("DTWAIN_SetPaperSize " + paperSize); return Set(handle, () => source.PaperSize = paperSize); }

public static int DTWAIN_EnumSourceUnits(IntPtr handle, ref IntPtr array)
{
if (!IsSource(handle)) return FALSE;
array = NewArray(new long[] { 0, 1, 5 });
return TRUE;
}

public static bool DTWAIN_GetAcquireArea2(IntPtr handle, ref double left, ref double top, ref double right, ref double bottom, ref int unit)
{
if (!IsSource(handle)) return false;
left = source.Area[0]; top = source.Area[1]; right = source.Area[2]; bottom = source.Area[3]; unit = source.Unit;
return true;
}

public static int DTWAIN_SetAcquireArea2(IntPtr handle, double left, double top, double right, double bottom, int unit, int flags)
{
Trace(string.Format("DTWAIN_SetAcquireArea2 {0} {1} {2} {3} unit {4}", left, top, right, bottom, unit));
// Paper size and acquire area are only stored; ScanPage never crops or resizes a page to them,
// unlike a scanner, which scans just the chosen area and size.
return Set(handle, () => { source.Area = new[] { left, top, right, bottom }; source.Unit = unit; });
}

public static int DTWAIN_EnableMsgNotify(int enable) { notify = enable != FALSE; return TRUE; }

public static int DTWAIN_SetCallback64(DTwainCallback64 fn, long userData)
{
callback = fn;
callbackUserData = userData;
return TRUE;
}

static int Notify(int message)
{
return notify && callback != null ? callback(message, 0, callbackUserData) : TRUE;
}

public static IntPtr DTWAIN_CreateAcquisitionArray() { return Store(new List<object>()); }

public static int DTWAIN_DestroyAcquisitionArray(IntPtr array, int destroyImages)
{
var list = Get<List<object>>(array);
if (list == null) return Fail(ERR_BAD_HANDLE);
if (destroyImages != FALSE) foreach (var page in list.OfType<Bitmap>()) page.Dispose();
Release(array);
return TRUE;
}

public static int DTWAIN_GetNumAcquiredImages(IntPtr array, int acquisition)
{
var list = Get<List<object>>(array);
if (list == null || acquisition != 0) { Fail(ERR_BAD_HANDLE); return ERR_BAD_HANDLE; }
return list.Count;
}

public static IntPtr DTWAIN_GetCurrentAcquiredImage(IntPtr handle)
{
return IsSource(handle) && currentImage != null ? Store(currentImage) : IntPtr.Zero;
}

public static IntPtr DTWAIN_ConvertDIBToBitmap(IntPtr dib, IntPtr palette)
{
var image = Get<Bitmap>(dib);
Release(dib);
return image == null ? IntPtr.Zero : image.GetHbitmap();
}

/// <summary>
/// Feeds the pages one by one: each is made the current image and offered to the callback with
/// DTWAIN_TN_QUERYPAGEDISCARD; a page answered 0 is discarded, the others go into the acquisition array.
/// Without the feeder, one page is scanned (the flatbed).
/// </summary>
public static int DTWAIN_AcquireBufferedEx(IntPtr handle, int pixelType, int maxPages, int showUI, int closeSource, IntPtr acquisitionArray, ref int status)
{
Trace(string.Format("DTWAIN_AcquireBufferedEx pixelType {0} maxPages {1} showUI {2}", pixelType, maxPages, showUI));
var acquired = Get<List<object>>(acquisitionArray);
if (acquired == null || !IsSource(handle) || source.Feeder.Count == 0)
{
if (acquired != null && lastError == 0) lastError = ERR_SOURCE_NOT_OPEN;
status = DTWAIN_TN_ACQUIREFAILED;
Notify(DTWAIN_TN_ACQUIREFAILED);
return FALSE;
}
// With showUI, a plain OK/Cancel message box is shown in place of the source driver's own scanning
// dialog that DTWAIN would open.
if (showUI != FALSE && MessageBox.Show(source.Feeder.Count + " page(s) in the feeder. Scan now?", VIRTUAL_SOURCE_NAME, MessageBoxButtons.OKCancel) != DialogResult.OK)
{
status = DTWAIN_TN_ACQUIRECANCELLED;
Notify(DTWAIN_TN_ACQUIRECANCELLED);
return FALSE;
}
Notify(DTWAIN_TN_ACQUIRESTARTED);
int pages = source.FeederEnabled ? (maxPages < 0 ? source.Feeder.Count : Math.Min(maxPages, source.Feeder.Count)) : 1;
for (int i = 0; i < pages; i++)
{
Bitmap page = ScanPage(source.Feeder.Dequeue(), pixelType == DTWAIN_PT_DEFAULT ? source.PixelType : pixelType);
Trace("page " + (i + 1) + ": " + page.Width + "x" + page.Height + " at " + source.Resolution + " dpi");
currentImage = page;
if (Notify(DTWAIN_TN_QUERYPAGEDISCARD) == FALSE) page.Dispose();
else acquired.Add(page);
currentImage = null;
}
status = DTWAIN_TN_ACQUIREDONE;
Notify(DTWAIN_TN_ACQUIREDONE);
if (closeSource != FALSE) source.Open = false;
return TRUE;
}

/// <summary>Reads one sheet as the source's settings ask: rotation, brightness, contrast, pixel type, resolution.</summary>
static Bitmap ScanPage(string file, int pixelType)
{
Bitmap page;
using (var original = Image.FromFile(file))
{
if (source.Rotation == 90) original.RotateFlip(RotateFlipType.Rotate90FlipNone);
else if (source.Rotation == 180) original.RotateFlip(RotateFlipType.Rotate180FlipNone);
else if (source.Rotation == 270) original.RotateFlip(RotateFlipType.Rotate270FlipNone);
page = new Bitmap(original.Width, original.Height, PixelFormat.Format24bppRgb);
float contrast = (float)(1 + source.Contrast / 1000), offset = (float)(source.Brightness / 1000);
float[][] matrix;
if (pixelType == 0 || pixelType == 1)
{
// gray: the luminance in every colour
float r = 0.299f * contrast, g = 0.587f * contrast, b = 0.114f * contrast;
matrix = new[] { new[] { r, r, r, 0, 0 }, new[] { g, g, g, 0, 0 }, new[] { b, b, b, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new[] { offset, offset, offset, 0, 1 } };
}
else
{
matrix = new[] { new[] { contrast, 0, 0, 0, 0 }, new[] { 0, contrast, 0, 0, 0 }, new[] { 0, 0, contrast, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new[] { offset, offset, offset, 0, 1 } };
}
using (var attributes = new ImageAttributes())
using (var g = Graphics.FromImage(page))
{
attributes.SetColorMatrix(new ColorMatrix(matrix));
g.Clear(Color.White);
g.DrawImage(original, new Rectangle(0, 0, page.Width, page.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
}
}
if (pixelType == 0) Threshold(page);
// The resolution only becomes the bitmap's dpi metadata, and the pixel size stays that of the page
// file, unlike a scanner, which gives more pixels at a higher resolution.
page.SetResolution((float)source.Resolution, (float)source.Resolution);
return page;
}

/// <summary>Black and white: every pixel becomes black or white.</summary>
static void Threshold(Bitmap page)
{
var data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
var bytes = new byte[data.Stride * page.Height];
System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
for (int y = 0; y < page.Height; y++)
for (int x = 0; x < page.Width; x++)
{
int i = y * data.Stride + x * 3;
byte v = bytes[i + 1] < 128 ? (byte)0 : (byte)255;
bytes[i] = bytes[i + 1] = bytes[i + 2] = v;
}
System.Runtime.InteropServices.Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
page.UnlockBits(data);
}
}
}
