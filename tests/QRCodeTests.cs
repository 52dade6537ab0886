/*
 * Tests of the provider's QR code methods against the tests' own registry, each starting and
 * ending with the provider key cleared. A test sets the values it needs, decodes the returned
 * Base64 PNG into a Bitmap and checks chosen pixels. The window tests run on TestHost's UI thread.
 * Failures that the provider catches are found by reading only the log text written after a
 * recorded length.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZXing;

namespace Pelrino.CP.QR.Helper.Tests
{
    public class QRCodeTests : IDisposable
    {
        /// <summary>
        /// The decode check below expects exactly this text back from the image.
        /// </summary>
        private const string Url = "https://login.example.com/qr/authorize?session=8f14e45fceea167a5a36dedd4bea2543&n=123456";

        private readonly IPelriNoCPManaged_Interface provider = new IPelriNoCPManaged_Class();

        /// <summary>
        /// Clearing here and again in Dispose keeps colour or thumbnail values from reaching the
        /// next test. TestHost turns off parallel runs, so no two tests share the key at once.
        /// </summary>
        public QRCodeTests()
        {
            TestHost.ClearProviderValues();
        }

        public void Dispose()
        {
            TestHost.ClearProviderValues();
        }

        private static Bitmap Decode(string base64)
        {
            return new Bitmap(new MemoryStream(Convert.FromBase64String(base64)));
        }

        [Fact]
        public void AuthenticateReturnsOne()
        {
            Assert.Equal(1, provider.authenticate("user", "password"));
        }

        [Fact]
        public void UrlReadsBackInTheRegistryForegroundColour()
        {
            // An empty value counts as missing: the default black.
            TestHost.SetProviderValue("QRForegroundColor", "");
            using (Bitmap qr = Decode(provider.GetQRCodeBase64String(Url)))
            {
                // The pixel at 20 lies past the 12 px padding and 8 px into the first module of
                // the top-left finder pattern, which is dark. The empty foreground value therefore
                // gives black.
                Assert.Equal(Color.Black.ToArgb(), qr.GetPixel(12 + 8, 12 + 8).ToArgb());
            }

            TestHost.SetProviderValue("QRForegroundColor", "#1F3A93");
            using (Bitmap qr = Decode(provider.GetQRCodeBase64String(Url)))
            {
                // Reading the image back with ZXing shows that the coloured code still decodes to
                // Url.
                Assert.Equal(Url, new BarcodeReader().Decode(qr).Text);
                // The top left finder pattern is dark; the 12 px padding is background.
                Assert.Equal(ColorTranslator.FromHtml("#1F3A93").ToArgb(), qr.GetPixel(12 + 8, 12 + 8).ToArgb());
                Assert.Equal(Color.White.ToArgb(), qr.GetPixel(4, 4).ToArgb());
                // The width less the two 12 px paddings must be a whole number of 16 px modules. A
                // width of 424 gives (400 / 16) * 16 + 24 = 424 and passes, while 430 gives 424
                // and fails.
                Assert.Equal(qr.Width, (qr.Width - 24) / 16 * 16 + 24);
            }
        }

        /// <summary>
        /// Despite the name, the grey centre pixel is expected when QRThumbnailGrayscale is not
        /// set, and the stored red when it is "True".
        /// </summary>
        [Fact]
        public void ThumbnailIsGreyedOnlyWhenGrayscaleIsExactlyTrue()
        {
            using (Bitmap red = new Bitmap(8, 8))
            using (Graphics g = Graphics.FromImage(red))
            using (MemoryStream png = new MemoryStream())
            {
                g.Clear(Color.Red);
                red.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                // The thumbnail is a plain Base64 PNG of an 8×8 red square. Checking the centre
                // pixel shows it is drawn in the middle of the code.
                TestHost.SetProviderValue("QRThumbnail", Convert.ToBase64String(png.ToArray()));
            }

            using (Bitmap qr = Decode(provider.GetQRCodeBase64String(Url)))
            {
                Assert.Equal(Color.FromArgb(76, 76, 76).ToArgb(), qr.GetPixel(qr.Width / 2, qr.Height / 2).ToArgb());
            }

            TestHost.SetProviderValue("QRThumbnailGrayscale", "True");
            using (Bitmap qr = Decode(provider.GetQRCodeBase64String(Url)))
            {
                Assert.Equal(Color.Red.ToArgb(), qr.GetPixel(qr.Width / 2, qr.Height / 2).ToArgb());
            }
        }

        [Fact]
        public void ThumbnailThatIsNotAnImageGivesNullAndALogLine()
        {
            // Checking the round trip first means the stored value does decrypt to text, so the
            // null below comes from that text not being an image.
            string notAnImage = EncryptionHelper.Encrypt("not an image");
            Assert.Equal("not an image", EncryptionHelper.Decrypt(notAnImage));
            TestHost.SetProviderValue("QRThumbnail", notAnImage);
            // Only log text written after this length is searched, so older runs can't satisfy the
            // check.
            long logLength = TestHost.LogLength();

            Assert.Null(provider.GetQRCodeBase64String(Url));
            Assert.Contains("Unable to generate QR code", TestHost.ReadLogSince(logLength));
        }

        [Fact]
        public void MessageAndEmptyInputGiveA128PxImage()
        {
            // An input with the message:: prefix and an empty input each give a 128×128 image.
            // Each must have at least one non-white pixel along row 64.
            foreach (string input in new[] { "message::Wait", "" })
            {
                using (Bitmap image = Decode(provider.GetQRCodeBase64String(input)))
                {
                    Assert.Equal(new Size(128, 128), image.Size);
                    Assert.Contains(Enumerable.Range(0, 128), x => image.GetPixel(x, 64).ToArgb() != Color.White.ToArgb());
                }
            }
        }

        [Fact]
        public void ShowQRCodeOpensAWindowWithThatImage()
        {
            string base64 = provider.GetQRCodeBase64String(Url);
            TestHost.OnUiThread(() =>
            {
                provider.ShowQRCode(base64);

                // Single throws unless exactly one frmQRCode is open. OnUiThread closes every form
                // after each body, so none is left from an earlier test.
                frmQRCode form = Application.OpenForms.OfType<frmQRCode>().Single();
                Image shown = form.Controls.OfType<PictureBox>().Single().Image;
                using (Bitmap passed = Decode(base64))
                {
                    Assert.Equal(passed.Size, shown.Size);
                    // The client size matches the image because the form resizes itself to the
                    // picture as it is made visible.
                    Assert.Equal(passed.Size, form.ClientSize);
                    Assert.Equal(passed.GetPixel(20, 20), ((Bitmap)shown).GetPixel(20, 20));
                }
            });
        }

        [Fact]
        public void ShowQRCodeLogsABadImageInsteadOfThrowing()
        {
            long logLength = TestHost.LogLength();
            // The bad string throws from Show inside ShowQRCode. The test passes only if
            // ShowQRCode logs it and OnUiThread has nothing to rethrow.
            TestHost.OnUiThread(() => provider.ShowQRCode("not base64"));
            Assert.Contains("Unable to show QR code form", TestHost.ReadLogSince(logLength));
        }
    }
}
