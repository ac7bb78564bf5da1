/*
 * Holds helpers shared by the form tests, plus the tests that need no device: listing and
 * reloading serial ports, switching panels and exiting. The assembly attribute runs the tests one
 * at a time, since they share fixed device paths and the application's open forms, which
 * Scope.Watch scans.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelraLio.Tests
{
    public class FormTests
    {
        internal static T Get<T>(Form form, string name) where T : Control
        {
            // Finds a direct child of the form by Name; an absent name gives null, and a control
            // of another type throws on the cast.
            return (T)form.Controls[name];
        }

        // How the COM PORT box lists a serial device (the WMI stand-in's name for it).
        internal static string Item(string port)
        {
            return port + ": Communications Port (" + port + ")";
        }

        static void Raise(Control control, string method)
        {
            // Calls Control's protected OnClick or OnDoubleClick through reflection, raising the
            // event as a user would, since labels have no PerformClick.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void StartListsEachSerialDevice()
        {
            using (var form = new Form_Wave())
            {
                form.Show();
                var ports = Get<ComboBox>(form, "cmbCOMPorts");
                // The expected order is the current culture's string order, and the first entry
                // must be selected.
                var expected = SerialPort.GetPortNames().Select(Item).OrderBy(s => s, StringComparer.CurrentCulture);
                Assert.Equal(expected, ports.Items.Cast<string>());
                Assert.Equal(0, ports.SelectedIndex);
                Assert.True(Get<Button>(form, "BtnOpenDev").Enabled);
            }
        }

        [Fact]
        public void ReloadComFollowsDevices()
        {
            const string link = "/dev/ttyUSB97";
            using (var form = new Form_Wave())
            {
                form.Show();
                var ports = Get<ComboBox>(form, "cmbCOMPorts");
                var reload = Get<Button>(form, "btnReloadCom");
                string item = Item(link);
                Assert.DoesNotContain(item, ports.Items.Cast<string>());
                // The test relies on this symlink showing up through SerialPort.GetPortNames,
                // which the WMI stub reads; creating it needs write access to /dev.
                System.Diagnostics.Process.Start("ln", "-s /dev/null " + link).WaitForExit();
                try
                {
                    reload.PerformClick();
                    Assert.Contains(item, ports.Items.Cast<string>());
                }
                finally
                {
                    // Deleted in finally so a failed assertion leaves no link behind; the second
                    // reload must then drop the entry.
                    File.Delete(link);
                }
                reload.PerformClick();
                Assert.DoesNotContain(item, ports.Items.Cast<string>());
            }
        }

        [Fact]
        public void PanelSwitchMovesThePicture()
        {
            using (var form = new Form_Wave())
            {
                form.Show();
                var picture = Get<PictureBox>(form, "pictureBox1");
                Raise(Get<Label>(form, "label8"), "OnClick");
                Assert.Equal(4, picture.Top);
                Raise(Get<Label>(form, "label7"), "OnClick");
                Assert.Equal(44, picture.Top);
                Raise(Get<Label>(form, "label1"), "OnDoubleClick");
                Assert.Equal(4, picture.Top);
                Raise(Get<Label>(form, "label2"), "OnDoubleClick");
                Assert.Equal(44, picture.Top);
            }
        }

        [Theory]
        [InlineData("btnExit")]
        [InlineData("btnExitLan")]
        public void ExitEndsTheProgram(string exit)
        {
            // Not in a using block, because the exit button disposes the form; DoEvents lets the
            // pending close finish before the check.
            var form = new Form_Wave();
            form.Show();
            Get<Button>(form, exit).PerformClick();
            Application.DoEvents();
            Assert.True(form.IsDisposed);
        }
    }
}
