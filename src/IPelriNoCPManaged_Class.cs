using Pelrino.CP.QR.Helper;
using System;
using System.Linq;

using QRCoder;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices.ComTypes;

namespace Pelrino.CP.QR.Helper
{
    /// <summary>
    /// COM-visible class. Its GUID and ClassInterfaceType.None setting are what COM clients bind
    /// to, and events are exposed through IPelriNoCPManaged_Events.
    /// </summary>
    [ComVisible(true)]
    [Guid("0133CABD-42B6-4216-BC32-0000000003F7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IPelriNoCPManaged_Events))]
    public class IPelriNoCPManaged_Class : IPelriNoCPManaged_Interface
    {
        /// Default Constructor
        public IPelriNoCPManaged_Class()
        {
        }

        public int authenticate(string userid, string password)
        {
            return 1;
        }

        /// <summary>
        /// Generates a QR code as a Base64-encoded PNG string from a given input string.
        /// Strings starting with "message::" are rendered as plain text instead of a QR code.
        /// </summary>
        /// <param name="strUrl">The string to encode into the QR code.</param>
        /// <returns>Base64-encoded PNG image of the QR code, or null in case of failure.</returns>
        public string GetQRCodeBase64String(string strUrl)
        {
            try
            {
                // Handle empty URL case
                if (string.IsNullOrEmpty(strUrl))
                {
                    // Null or empty input produces a 128x128 placeholder image with text instead
                    // of an exception.
                    using (Bitmap bmp = new Bitmap(128, 128))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        using (var format = new StringFormat
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        })
                        using (var font = new Font("Arial", 12))
                        {
                            g.DrawString("Invalid URL", font, Brushes.Black, new RectangleF(0, 0, 128, 128), format);
                        }
                        using (var stream = new MemoryStream())
                        {
                            bmp.Save(stream, ImageFormat.Png);
                            return Convert.ToBase64String(stream.ToArray());
                        }
                    }
                }
                // Handle case where the string is a short message (non-URL)
                // This is used for displaying messages in QR code format
                else if (strUrl.StartsWith("message::"))
                {
                    // "message::" is 9 characters long, so Substring(9) keeps only the text after
                    // the prefix. For example, "message::Wait" shows "Wait".
                    using (Bitmap bmp = new Bitmap(128, 128))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        using (var format = new StringFormat
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        })
                        using (var font = new Font("Arial", 12))
                        {
                            g.DrawString(strUrl.Substring(9), font, Brushes.Black, new RectangleF(0, 0, 128, 128), format);
                        }
                        using (var stream = new MemoryStream())
                        {
                            bmp.Save(stream, ImageFormat.Png);
                            return Convert.ToBase64String(stream.ToArray());
                        }
                    }
                }

                // Main QR Code generation using QRCoder
                using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
                using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(strUrl, QRCodeGenerator.ECCLevel.L))
                using (Base64QRCode qrCode = new Base64QRCode(qrCodeData))
                {
                    // Colours are HTML hex strings. The same background value is parsed again
                    // below by ColorTranslator.FromHtml, so it must be in a form both accept.
                    string foreColor = Helpers.GetRegValue("QRForegroundColor", "#000000");
                    string backColor = Helpers.GetRegValue("QRBackgroundColor", "#FFFFFF");

                    // Generate QR code as Base64 string
                    string qrCodeBase64 = qrCode.GetGraphic(16, darkColorHtmlHex: foreColor, lightColorHtmlHex: backColor,
                                                            drawQuietZones: false, imgType: Base64QRCode.ImageType.Png);

                    // Convert Base64 string to Image
                    byte[] imageBytes = Convert.FromBase64String(qrCodeBase64);
                    // Each QR module is 16 pixels with no quiet zone. A 21-module code gives 336
                    // px, and the 12 px padding added below makes the final image 360 px.
                    using (Image qrImage = Image.FromStream(new MemoryStream(imageBytes)))
                    {
                        // The padding is filled with the background colour and acts as the quiet
                        // zone that was turned off above.
                        int paddingSize = 12;

                        // Calculate the total size for the new image (QR code + padding)
                        int totalWidth = qrImage.Width + (2 * paddingSize);
                        int totalHeight = qrImage.Height + (2 * paddingSize);

                        using (var finalBitmap = new Bitmap(totalWidth, totalHeight))
                        using (var g = Graphics.FromImage(finalBitmap))
                        {
                            // Clear with custom background color
                            g.Clear(ColorTranslator.FromHtml(backColor));


                            // Draw QR code in the center, leaving 12px margin
                            g.DrawImage(qrImage, paddingSize, paddingSize);

                                    



                            // The registry value, when set, replaces the built-in logo and must be
                            // Base64 image data. Bad data throws, is logged, and the method
                            // returns null.
                            string logoBase64 = Helpers.GetRegValue("QRThumbnail", Helpers.LogoBase64);
                            // The comparison is exact and case-sensitive, so only "true" enables
                            // greying. For example, "True" leaves the logo in colour.
                            bool grayscale = Helpers.GetRegValue("QRThumbnailGrayscale", "true") == "true";
                            using (Image logoImage = Image.FromStream(new MemoryStream(Convert.FromBase64String(logoBase64))))
                            {
                                // The logo is always drawn at 128x128, whatever its source size.
                                using (Bitmap resizedImage = new Bitmap(logoImage, new Size(128, 128)))
                                {

                                    // walk through the image and convert it to grayscale if needed
                                    if (grayscale)
                                    {
                                        for (int y = 0; y < resizedImage.Height; y++)
                                        {
                                            for (int x = 0; x < resizedImage.Width; x++)
                                            {
                                                Color pixel = resizedImage.GetPixel(x, y);
                                                // The weights add up to 1.0, so the result stays
                                                // between 0 and 255. A pure red pixel (255,0,0)
                                                // becomes 76. Alpha is kept so transparent areas
                                                // stay transparent.
                                                int grayValue = (int)(pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11);
                                                Color grayPixel = Color.FromArgb(pixel.A, grayValue, grayValue, grayValue);
                                                resizedImage.SetPixel(x, y, grayPixel);
                                            }
                                        }
                                    }

                                    // now put it in the center
                                    int logoX = (finalBitmap.Width - resizedImage.Width) / 2;
                                    // Centred on the padded image. For a 360 px image the logo
                                    // goes at (360-128)/2 = 116.
                                    int logoY = (finalBitmap.Height - resizedImage.Height) / 2;

                                    // Draw the resized logo image over the center of the QR code
                                    g.DrawImage(resizedImage, logoX, logoY, resizedImage.Width, resizedImage.Height);

                                }
                            }

                            // Returns null if encoding fails, the same as a failure in the rest of
                            // this method.
                            return ImageToBase64(finalBitmap, ImageFormat.Png);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and callers get null rather than an exception.
                LogHelper.WriteLog("Unable to generate QR code: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Encodes the image into the given format and returns it as Base64, or null after logging
        /// a failure.
        /// </summary>
        public static string ImageToBase64(Image image, ImageFormat format)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Save the image to the memory stream in the specified format
                    image.Save(ms, format);

                    // Convert the memory stream to a Base64 string
                    byte[] imageBytes = ms.ToArray();
                    return Convert.ToBase64String(imageBytes);
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("Unable to convert image to base64 string: " + e.Message);
            }
            return null;
        }

        public void ShowQRCode(string qrAsBase64)
        {
            try
            {
                // The form is shown non-modally and the method returns at once. It does not wait
                // for the form to close.
                frmQRCode qrCode = new frmQRCode();
                qrCode.strqrCodeBase64 = qrAsBase64;

                qrCode.Show();
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("Unable to show QR code form: " + e.Message);
            }
        }

        public void ShowSessions(string userId)
        {
            try
            {
                // Shown non-modally like the QR form. Errors while the form is being created are
                // logged and not rethrown.
                FrmSessions frm = new FrmSessions();
                frm.UserId = userId;
                frm.Show();
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("Unable to show Sessions. "+e.Message);
            }
        }
    }
}
