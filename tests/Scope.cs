using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace MelraLio.Tests
{
    // Starts the oscilloscope stand-in (stubs/Scope) on a free loopback port;
    // with it, the serial bridge to it and the answers to the program's dialogs.
    sealed class Scope : IDisposable
    {
        public readonly int Port = FreePort();
        readonly Process process;

        // more: the stand-in's further arguments (memory length, "slow").
        public Scope(string model, int cycles, int amplitude, string more = "")
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scope.exe");
            process = Process.Start(new ProcessStartInfo("mono", exe + " " + Port + " " + model + " " + cycles + " " + amplitude + " " + more)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            process.StandardOutput.ReadLine(); // "listening on ..."
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // The device falls silent: its process is stopped, its connections stay open.
        public void Pause()
        {
            Process.Start("kill", "-STOP " + process.Id).WaitForExit();
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }

        // A serial line at link (a pseudo-terminal, by stubs/serial/bridge.sh) to 127.0.0.1:port.
        public static IDisposable Bridge(string link, int port)
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/serial/bridge.sh");
            var bridge = Process.Start("bash", script + " " + link + " " + port);
            for (int i = 0; i < 100 && !File.Exists(link); i++) System.Threading.Thread.Sleep(50);
            return new Stop(() => { bridge.Kill(); bridge.WaitForExit(); File.Delete(link); });
        }

        sealed class Stop : IDisposable
        {
            readonly Action stop;
            public Stop(Action stop) { this.stop = stop; }
            public void Dispose() { stop(); }
        }

        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        // Every interval, the open window other than main (a message box or a file dialog) is passed to answer.
        public static Timer Watch(Form main, Action<Form> answer)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f != main) answer(f);
            };
            timer.Start();
            return timer;
        }

        // The stand-in's screen: the yellow trace crosses column 400, the background is black above and below it.
        public static void AssertScreen(Bitmap image)
        {
            Assert.Contains(Enumerable.Range(0, 600), y => image.GetPixel(400, y) == Color.FromArgb(255, 255, 14));
            Assert.Equal(Color.FromArgb(14, 6, 14), image.GetPixel(400, 50));
            Assert.Equal(Color.FromArgb(14, 6, 14), image.GetPixel(400, 599));
        }

        // Answers a file dialog with the given path.
        public static void SaveAs(Form dialog, string path)
        {
            var controls = All(dialog).ToList();
            controls.First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = path;
            controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
        }
    }
}
