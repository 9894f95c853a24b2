using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.CrashReporter;
using MELMELIA.CrashReporter.Model;
using MELMELIA.CrashReporter.Presenter;
using Xunit;

namespace MelPrograms.Tests
{
    public class CrashReporterTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "crashreporter-" + Guid.NewGuid().ToString("N"));

        public CrashReporterTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Command_line_files_reach_the_report_dialog()
        {
            string kept = WriteFile("error.log", "error");
            string temporary = WriteFile("process.log", "process");
            var switches = new Switches();
            switches.Parse(new[] { "-a", "Runner", "-f", kept, "--file-delete", temporary, "-f", Path.Combine(m_dir, "missing.log"), "-m", "Runner stopped" });

            List<FileItem> files = switches.Files.ToList();
            Assert.Equal(new[] { false, true }, files.Select(f => f.DeleteAfterSend));

            using (var view = Program.CreateMainView(files, switches.Params))
            {
                view.Show();
                Assert.Contains("Runner", view.Text);
                view.Close();
            }
        }

        [Fact]
        public void Send_uploads_the_zipped_report_and_deletes_temporary_files()
        {
            string kept = WriteFile("error.log", "error text");
            string temporary = WriteFile("process.log", "process text");
            int port = FreePort();
            byte[] received = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                Task server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    using (var body = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(body);
                        received = body.ToArray();
                    }
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                });

                var config = new AppConfigStore(new Settings { ["UploadAddress"] = $"http://127.0.0.1:{port}/report" });
                var presenter = new MainPresenter(new[] { new FileItem(kept, false), new FileItem(temporary, true) },
                    new OutlookEmailService(), new FileTransferService(), new HttpClientService(config, () => new HttpClientHandler()),
                    new ZipService(), new UserRegistryConfigStore(), config,
                    new UiParams("Runner", "Runner stopped", null, null, null, false));

                Assert.Equal(SendMethod.Upload, presenter.Send("It stopped on load", "Ann", "ann@example.com"));
                server.Wait(TimeSpan.FromSeconds(10));
            }

            string text = System.Text.Encoding.UTF8.GetString(received);
            Assert.Contains("It stopped on load", text);
            Assert.Contains("error.log", ZipEntries(received));
            Assert.True(File.Exists(kept));
            Assert.False(File.Exists(temporary));
        }

        private static IEnumerable<string> ZipEntries(byte[] multipart)
        {
            // The zip starts at its first local header ("PK\x03\x04") inside the multipart body.
            int start = Enumerable.Range(0, multipart.Length - 4).First(i => multipart[i] == 0x50 && multipart[i + 1] == 0x4b && multipart[i + 2] == 3 && multipart[i + 3] == 4);
            using (var archive = new ZipArchive(new MemoryStream(multipart, start, multipart.Length - start)))
            {
                return archive.Entries.Select(e => e.Name).ToList();
            }
        }

        internal static int FreePort()
        {
            var socket = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private class Settings : IAppConfig
        {
            public NameValueCollection AppSettings { get; } = new NameValueCollection();

            public string this[string key]
            {
                set => AppSettings[key] = value;
            }
        }
    }
}
