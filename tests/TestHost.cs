using System;
using System.Collections.Concurrent;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelrino.CP.QR.Helper.Tests
{
    /// <summary>
    /// What the credential provider's machine gives the library: a registry of the tests' own
    /// (Mono's MONO_REGISTRY_PATH), the Identity server stand-in on a free loopback port with
    /// ServerUrl pointing at it, and a thread that runs the windows.
    /// </summary>
    public static class TestHost
    {
        public const string ProviderKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\Credential Providers\{0133CABD-42B6-4216-BC32-0000000003F0}";

        public const string IdentityClientKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Ixratro\Identity Client";

        public static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", $"POLICY_{DateTime.Now:yyyyMMdd}.log");

        private static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();

        static TestHost()
        {
            string registry = Path.Combine(Path.GetTempPath(), "pelrino-tests-registry-" + Guid.NewGuid());
            Directory.CreateDirectory(registry);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);

            TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            new Thread(() => IdentityServer.Program.Main(new[] { $"http://127.0.0.1:{port}/" })) { IsBackground = true }.Start();
            for (int tries = 0; tries < 100; tries++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(50); }
            }
            Registry.SetValue(IdentityClientKey, "ServerUrl", $"http://127.0.0.1:{port}");

            Thread ui = new Thread(() =>
            {
                foreach (Action work in uiWork.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        public static void SetProviderValue(string name, string value)
        {
            Registry.SetValue(ProviderKey, name, value);
        }

        public static void ClearProviderValues()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ProviderKey.Substring(@"HKEY_LOCAL_MACHINE\".Length), false);
        }

        public static string ReadLogSince(long length)
        {
            using (FileStream log = File.OpenRead(LogFile))
            {
                log.Position = length;
                return new StreamReader(log).ReadToEnd();
            }
        }

        public static long LogLength()
        {
            return File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
        }

        /// <summary>
        /// Runs the body on the one thread that plays the host's UI thread, as Mono's WinForms
        /// posts every await of a window to the first thread that made one, and rethrows its failure.
        /// </summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                uiWork.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = e; }
                    finally
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            form.Close();
                        }
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Pumps the window messages until found returns true or ten seconds pass.
        /// </summary>
        public static void PumpUntil(Func<bool> found)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!found() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
