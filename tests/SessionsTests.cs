using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Pelrino.CP.QR.Helper.Tests
{
    public class SessionsTests
    {
        private readonly IPelriNoCPManaged_Interface provider = new IPelriNoCPManaged_Class();

        /// <summary>
        /// The form loads in an async Load handler, so this pumps messages for up to ten seconds.
        /// It waits until either the grid is bound or the label has text. Load binds the grid on
        /// every path except an exception, where it only writes the label, so both conditions are
        /// needed.
        /// </summary>
        private static (DataGridView grid, Label message) Show(IPelriNoCPManaged_Interface provider, string userId)
        {
            provider.ShowSessions(userId);
            FrmSessions form = Application.OpenForms.OfType<FrmSessions>().Single();
            DataGridView grid = form.Controls.OfType<DataGridView>().Single();
            Label message = form.Controls.OfType<Label>().Single();
            TestHost.PumpUntil(() => grid.DataSource != null || message.Text != "");
            return (grid, message);
        }

        [Fact]
        public void ListsTheUsersSessionsFromTheServer()
        {
            TestHost.OnUiThread(() =>
            {
                var (grid, message) = Show(provider, "6d1f3c2a-8b4e-4f0a-9c21-5e7a1b2c3d4e");

                Assert.Equal("", message.Text);
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal("Istanbul, Marmara, TR", grid.Rows[0].Cells["colLocation"].Value);
                Assert.Equal("Lock - Pending", grid.Rows[0].Cells["colAction"].Value);
            });
        }

        [Fact]
        public void ShowsTheServersMessageWhenItRefuses()
        {
            TestHost.OnUiThread(() =>
            {
                var (grid, message) = Show(provider, "");

                Assert.Equal(0, grid.Rows.Count);
                Assert.Contains("userId is not a valid GUID.", message.Text);
            });
        }

        [Fact]
        public void LogsAndShowsAFailedRequestWhenServerUrlIsNotSet()
        {
            long logLength = TestHost.LogLength();
            string serverUrl = (string)Registry.GetValue(TestHost.IdentityClientKey, "ServerUrl", null);
            // Without ServerUrl the load fails inside its try, so the catch logs and shows the
            // exception message. The grid keeps no rows.
            Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ixratro\Identity Client", true).DeleteValue("ServerUrl");
            try
            {
                TestHost.OnUiThread(() =>
                {
                    var (grid, message) = Show(provider, "6d1f3c2a-8b4e-4f0a-9c21-5e7a1b2c3d4e");

                    Assert.Equal(0, grid.Rows.Count);
                    Assert.NotEqual("", message.Text);
                });
                Assert.Contains("Unable to load sessions", TestHost.ReadLogSince(logLength));
            }
            finally
            {
                Registry.SetValue(TestHost.IdentityClientKey, "ServerUrl", serverUrl);
            }
        }
    }
}
