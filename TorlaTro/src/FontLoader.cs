using System;
using System.Drawing.Text;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;
using System.Drawing.Imaging;
using OpenCvSharp;
using System.IO.Compression;
using EvnoTra;
using static TorlaTro.ScanProfileManager;
using BitMiracle.LibTiff.Classic;

namespace TorlaTro
{
    static class FontLoader
    {
        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);
        /// <summary>
        /// Gets an embedded font from the specified form and returns the font stream.
        /// </summary>
        /// <param name="mainForm">The Form to get the embedded font resource from e.g. logoAndHelpForm.</param>
        /// <param name="resourceName">The full name of the font resource including the file extension.</param>
        public static Stream GetFontStreamFromResource(Form mainForm, string resourceName)
        {
            return mainForm.GetType().Assembly.GetManifestResourceStream(resourceName);
        }

        /// <summary>
        /// Loads an embedded font from a stream into the specified PrivateFontCollection.
        /// </summary>
        /// <param name="fontStream">The embedded font stream from the GetFontStreamFromResource method.</param>
        /// <param name="pfc">The PrivateFontCollection to load the font into.</param>
        public static void LoadIntoCollection(Stream fontStream, PrivateFontCollection pfc)
        {
            // The whole stream is read into one buffer, so the font resource must fit in an
            // int-sized array.
            byte[] data = new byte[fontStream.Length];
            fontStream.Read(data, 0, (int)fontStream.Length);
            fontStream.Close();
            // First we need to create a pointer and allocate the required memory
            IntPtr fontPtr = Marshal.AllocCoTaskMem(data.Length);
            // Next, copy the unmanaged font data to the allocated memory
            Marshal.Copy(data, 0, fontPtr, data.Length);

            // Now add the font
            uint counter = 0;
            // The same unmanaged copy feeds both the private collection and GDI.
            pfc.AddMemoryFont(fontPtr, data.Length);
            // AddMemoryFont just adds it to the font collection. However, it won't be available for ordinary
            // use until we load it into GDI:
            AddFontMemResourceEx(fontPtr, (uint)data.Length, IntPtr.Zero, ref counter);

            // The collection reads the font from this buffer for as long as it is used, so the
            // buffer is not freed.
        }

        /// <summary>
        /// Creates a font from the specified PrivateFontCollection.
        /// </summary>
        /// <param name="pfc">The PrivateFontCollection that contains the desired font.</param>
        /// <param name="fontFamily">The specific string name of the font's FontFamily to use e.g. ComicSans MS.</param>
        public static Font UseFontFromCollection(PrivateFontCollection pfc, string fontFamily)
        {
            // Defaults to a 10-point regular font.
            return UseFontFromCollection(pfc, fontFamily, 10f);
        }

        /// <summary>
        /// Creates a font of the given size from the specified PrivateFontCollection.
        /// </summary>
        /// <param name="pfc">The PrivateFontCollection that contains the desired font.</param>
        /// <param name="fontFamily">The specific string name of the font's FontFamily to use e.g. ComicSans MS.k</param>
        /// <param name="size">The size to use for the new font.</param>
        public static Font UseFontFromCollection(PrivateFontCollection pfc, string fontFamily, float size)
        {
            // Family names are compared with an exact, case-sensitive match; returns null when no
            // family matches, so callers must check the result.
            Logger.WriteLine("Looking for font: " + fontFamily, Logger.INFO);
            // Search for the specified font in the collection
            for (int i = 0; i < pfc.Families.Length; i++)
            {
                Logger.WriteLine("...saw font: " + pfc.Families[i].Name, Logger.INFO);
                // If we find our font
                if (pfc.Families[i].Name.Equals(fontFamily))
                {
                    // By name: the font was loaded into GDI above, and Mono's libgdiplus cannot
                    // measure fonts made from a private collection's family.
                    return new Font(pfc.Families[i].Name, size, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
                }
            }
            return null;
        }
    }
}
