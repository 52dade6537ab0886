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

        private void frmQRCode_Load(object sender, EventArgs e)
        {
            byte[] imageBytes = Convert.FromBase64String(strqrCodeBase64);
            picQRCode.Image = Image.FromStream(new MemoryStream(imageBytes));
            ClientSize = picQRCode.Image.Size;
        }
    }
}
