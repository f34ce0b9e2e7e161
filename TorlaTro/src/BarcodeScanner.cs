using System.Drawing;
using System.Linq;
using ZXing;
using ZXing.Common;

namespace TorlaTro
{
    /// <summary>
    /// Reads a page's barcode with ZXing and checks barcode texts against the barcode settings.
    /// </summary>
    class BarcodeScanner
    {
        // Set from the LiveConnect settings after sign-in; the first 4 characters of a barcode are
        // the company code.
        public static string[] saCompanyIdentifiers = new string[0];

        public class BarcodeValid
        {
            public bool IsValid { get; set; }
        }

        /// <summary>
        /// Returns the first barcode on the image, of the symbol types in the settings, that
        /// isValidBarcode accepts, else MainForm.TEXT_MISSING_BARCODE.
        /// </summary>
        public static string scan(ScanSettings settings, Image image, bool processedImage)
        {
            var reader = new BarcodeReader
            {
                AutoRotate = true,
                Options = new DecodingOptions { TryHarder = true, PossibleFormats = settings.BarcodeSymbolList.ToList() }
            };
            Result[] results = reader.DecodeMultiple((Bitmap)image) ?? new Result[0];
            foreach (Result result in results)
            {
                BarcodeValid valid = isValidBarcode(result.Text, settings.BarcodeAlphaNumericOnly,
                    settings.BarcodeCheckCompanyIdentifier, settings.BarcodeMinLength);
                Logger.WriteLine(string.Format("Barcode {0} '{1}' found on {2} image: {3}", result.BarcodeFormat, result.Text,
                    processedImage ? "processed" : "unprocessed", valid.IsValid ? "valid" : "not valid"), Logger.DEBUG);
                if (valid.IsValid) return result.Text;
            }
            return MainForm.TEXT_MISSING_BARCODE;
        }

        public static BarcodeValid isValidBarcode(string text, bool alphaNumericOnly, bool checkCompanyIdentifier, int minLength)
        {
            if (text == null || text.Length < minLength)
                return new BarcodeValid { IsValid = false };
            if (alphaNumericOnly && !text.All(c => (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')))
                return new BarcodeValid { IsValid = false };
            if (checkCompanyIdentifier && saCompanyIdentifiers != null && saCompanyIdentifiers.Length > 0
                && !saCompanyIdentifiers.Any(id => text.StartsWith(id)))
                return new BarcodeValid { IsValid = false };
            return new BarcodeValid { IsValid = true };
        }
    }
}
