/*
 * Tests the Start form. A mouse click must open the match, and each line sent by the stub
 * WebSocket server must appear in label1. The server test starts the stub as a separate dotnet
 * process. It pumps messages until the expected text shows up.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static WindowsFormsApp1.Tests.Reflect;

namespace WindowsFormsApp1.Tests
{
    public class StartTests
    {
        [Fact]
        public void ClickOpensTheMatchAndHidesStart()
        {
            using (var start = new Start())
            {
                start.Show();
                // The click must open the match, hide Start and ask backgroundWorker1 to cancel.
                Call(start, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));

                var match = Application.OpenForms.OfType<twoplayer>().Single();
                Assert.True(match.Visible);
                Assert.False(start.Visible);
                Assert.True(Field<BackgroundWorker>(start, "backgroundWorker1").CancellationPending);
                // The using block covers only Start, so the match is disposed here.
                match.Dispose();
            }
        }

        [Fact]
        public void ShowsEachLineTheServerSends()
        {
            var url = new Uri(ConfigurationManager.AppSettings["ServerUrl"]);
            using (var server = StartServer(url))
            using (var start = new Start())
            {
                var output = "";
                // This handler runs off the UI thread as each line of server output arrives.
                server.OutputDataReceived += (sender, e) => output += e.Data + "\n";
                server.BeginOutputReadLine();
                try
                {
                    // The form is shown only after Kestrel reports that it is listening, so its
                    // connection has a server to reach.
                    WaitFor(() => output.Contains("Now listening"));
                    start.Show();
                    // The stub sends only to clients it already has, so lines written earlier
                    // would be lost.
                    WaitFor(() => output.Contains("Client connected."));
                    var label = Field<Label>(start, "label1");
                    foreach (var line in new[] { "first line", "second line" })
                    {
                        server.StandardInput.WriteLine(line);
                        // Each line must reach the label before the next line is sent.
                        WaitFor(() => label.Text == line);
                    }
                }
                finally
                {
                    // Runs in finally so that a failed wait does not leave the server running.
                    server.Kill();
                }
            }
        }

        /// <summary>
        /// Runs the stand-in game server that the test project builds beside it, at the setting's address.
        /// </summary>
        static Process StartServer(Uri url)
        {
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            // For a BaseDirectory ending in bin\Debug\tfm\, trimming the separator and taking the
            // parent's name gives "Debug".
            var configuration = Path.GetFileName(Path.GetDirectoryName(bin.TrimEnd(Path.DirectorySeparatorChar)));
            // Four levels up from the test output folder is the repository root.
            var dll = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/Server/bin", configuration, "net10.0/Server.dll"));
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://{url.Host}:{url.Port}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Both redirects are needed for StandardInput and BeginOutputReadLine.
            return Process.Start(info);
        }

        /// <summary>
        /// Pumps the form's messages until the condition holds, so that the socket's Invoke runs.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                // Handles the queued messages on this thread, which runs UI updates marshalled by
                // Invoke. The assert above it fails the test after 30 seconds.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
