// Plays the credential provider's part, which loads the library through COM on Windows:
// Example.exe URL USERID
using System;
using System.Threading;
using System.Windows.Forms;
using Pelrino.CP.QR.Helper;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// The forms opened below are created on this thread, which WinForms expects to be a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: mono Example.exe URL USERID");
                return;
            }

            IPelriNoCPManaged_Interface provider = new IPelriNoCPManaged_Class();
            Console.WriteLine("authenticate: " + provider.authenticate(args[1], ""));

            string qrCode = provider.GetQRCodeBase64String(args[0]);
            Console.WriteLine(qrCode);

            provider.ShowQRCode(qrCode);
            provider.ShowSessions(args[1]);

            // ShowQRCode and ShowSessions return with their windows open. This loop pumps messages
            // so the windows paint and the sessions request can finish, and the program ends once
            // every window is closed.
            while (Application.OpenForms.Count > 0)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
