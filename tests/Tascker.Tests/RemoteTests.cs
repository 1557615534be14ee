using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LanteRix;
using LanteRix.FormWindows;
using Xunit;

namespace Tascker.Tests
{
    public class RemoteTests
    {
        /// <summary>
        /// Serves one file on a free loopback port; every other path is 404.
        /// </summary>
        sealed class LoopbackServer : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            public readonly string Url;

            public LoopbackServer(string path, string body)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)probe.LocalEndpoint).Port);
                probe.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                var bytes = Encoding.UTF8.GetBytes(body);
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var context = _listener.GetContext();
                            var found = context.Request.Url.AbsolutePath == "/" + path;
                            context.Response.StatusCode = found ? 200 : 404;
                            if (found) context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                        // the listener was closed
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                _listener.Close();
            }
        }

        static bool NewerVersionShown(Func<string, string> published)
        {
            using (var dialog = new CheckForUpdates())
            using (var server = new LoopbackServer("version.txt", published(dialog.ProductVersion)))
            {
                dialog.VersionBaselineURL = server.Url + "version.txt";
                dialog.Show();
                var result = Ui.Get<Label>(dialog, "updateCheckResultDisplay");
                Ui.PumpUntil(() => result.Visible);
                Assert.Equal(published(dialog.ProductVersion), Ui.Get<Label>(dialog, "latestVersionDisplay").Text);
                Assert.Equal(Ui.Get<LinkLabel>(dialog, "downloadPageLink").Visible, result.Text.Contains("newer"));
                return Ui.Get<LinkLabel>(dialog, "downloadPageLink").Visible;
            }
        }

        [Fact]
        public void CheckForUpdatesComparesThePublishedVersion()
        {
            Assert.False(NewerVersionShown(current => current));
            Assert.True(NewerVersionShown(current => "9.9.9.9"));

            // a failed read is reported, and no download is offered
            using (var dialog = new CheckForUpdates())
            using (var server = new LoopbackServer("version.txt", dialog.ProductVersion))
            {
                dialog.VersionBaselineURL = server.Url + "missing.txt";
                dialog.Show();
                var result = Ui.Get<Label>(dialog, "updateCheckResultDisplay");
                Ui.PumpUntil(() => result.Visible);
                Assert.Equal("Unable to check for updates.", result.Text);
                Assert.False(Ui.Get<LinkLabel>(dialog, "downloadPageLink").Visible);
            }
        }

        [Fact]
        public void DownloadWritesTheServedBytesAndNoFileWhenItFails()
        {
            var folder = Ui.NewFolder();
            var local = Path.Combine(folder, "download.txt");
            using (var server = new LoopbackServer("file.txt", "served text"))
            {
                Assert.Throws<WebException>(() => new RemoteAccess().DownloadRemoteFile(server.Url + "missing.txt", local));
                Assert.False(File.Exists(local));

                new RemoteAccess().DownloadRemoteFile(server.Url + "file.txt", local);
                Assert.Equal("served text", File.ReadAllText(local));
            }
            Directory.Delete(folder, true);
        }
    }
}
