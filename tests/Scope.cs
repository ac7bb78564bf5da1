using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace MelraLio.Tests
{
    // Starts the oscilloscope stand-in (stubs/Scope) on a free loopback port.
    sealed class Scope : IDisposable
    {
        public readonly int Port = FreePort();
        readonly Process process;

        public Scope(string model, int cycles, int amplitude)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scope.exe");
            process = Process.Start(new ProcessStartInfo("mono", exe + " " + Port + " " + model + " " + cycles + " " + amplitude)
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

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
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
                    if (f != main)
                    {
                        answer(f);
                    }
            };
            timer.Start();
            return timer;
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
