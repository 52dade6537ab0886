using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Pelrino.CP.QR.Helper
{
    /// <summary>
    /// Shows a QR code given as a Base64 PNG. strqrCodeBase64 is set before Show().
    /// </summary>
    public partial class frmQRCode : Form
    {
        public string strqrCodeBase64;

        public frmQRCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The picture is loaded as the window is made visible, inside Show(), so that a null or
        /// bad string throws to the caller of Show(). Mono raises Load from a window message, where
        /// the failure would not reach that caller.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value)
            {
                byte[] imageBytes = Convert.FromBase64String(strqrCodeBase64);
                picQRCode.Image = Image.FromStream(new MemoryStream(imageBytes));
                ClientSize = picQRCode.Image.Size;
            }
            base.SetVisibleCore(value);
        }
    }
}
