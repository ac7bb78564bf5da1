using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static MelraLio.Tests.FormTests;

namespace MelraLio.Tests
{
    public class ComTests
    {
        /// <summary>
        /// Each test opens the bridge before it creates the form, so this link is already in the
        /// form's port list.
        /// </summary>
        const string Link = "/dev/ttyUSB98";

        // Opens the form on Link, clicks Start and calls step from a Timer while Start's loop runs,
        // until step returns true; then clicks Stop.
        static void Session(Form_Wave form, Func<bool> step)
        {
            form.Show();
            Get<ComboBox>(form, "cmbCOMPorts").SelectedItem = Item(Link);
            // A WinForms timer ticks on the UI thread, so its ticks run only while the click below
            // is inside its loop and processing messages.
            var timer = new Timer { Interval = 10 };
            timer.Tick += (s, e) =>
            {
                // Stopped before step runs so that a step which itself clicks a looping button
                // gets no re-entrant ticks; it restarts only when step returns false.
                timer.Stop();
                if (step()) Get<Button>(form, "btnCloseDev").PerformClick();
                else timer.Start();
            };
            timer.Start();
            // Returns only when the capture loop ends, either through the Stop click from step or
            // because the form ends the loop itself on an error.
            Get<Button>(form, "BtnOpenDev").PerformClick();
            // In the error case no tick has stopped the timer, so it is stopped here and does not
            // fire later.
            timer.Stop();
        }

        [Fact]
        public void ComCaptureShowsTheScreenUntilStop()
        {
            using (var scope = new Scope("COMTEST", 4, 100))
            using (Scope.Bridge(Link, scope.Port))
            using (var form = new Form_Wave())
            {
                var picture = Get<PictureBox>(form, "pictureBox1");
                var stop = Get<Button>(form, "btnCloseDev");
                string title = null;
                bool[] running = null;
                // Waits for the first picture, then records the title and button states while the
                // capture is still running.
                Session(form, () =>
                {
                    if (picture.Image == null) return false;
                    title = form.Text;
                    running = new[] { "BtnOpenDev", "btnReloadCom", "btnExit", "btnCloseDev" }.Select(b => Get<Button>(form, b).Enabled).ToArray();
                    return true;
                });

                Assert.Equal(" Picture Data [COMTEST ]", title);
                Assert.Equal(new[] { false, false, false, true }, running);
                Assert.Equal("Picture Data", form.Text);
                Assert.True(Get<Button>(form, "BtnOpenDev").Enabled);
                Assert.False(stop.Enabled);
                Assert.Equal(Color.FromKnownColor(KnownColor.Control), stop.BackColor);
                Scope.AssertScreen((Bitmap)picture.Image);
            }
        }

        [Fact]
        public void ComStartWhereNothingAnswersShowsOpenError()
        {
            // Port 0 lets the system choose. The listener queues connections but never reads or
            // answers, so the bridge connects and the form's query gets no reply.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                using (Scope.Bridge(Link, ((IPEndPoint)silent.LocalEndpoint).Port))
                using (var form = new Form_Wave())
                {
                    string caption = null;
                    // Closing the message box keeps the form's modal dialog from blocking the
                    // test.
                    var watch = Scope.Watch(form, f => { caption = f.Text; f.Close(); });
                    Session(form, () => true);
                    watch.Stop();

                    Assert.Equal("Open Error", caption);
                    Assert.True(Get<Button>(form, "BtnOpenDev").Enabled);
                    Assert.True(Get<Button>(form, "btnExit").Enabled);
                    Assert.False(Get<Button>(form, "btnCloseDev").Enabled);
                }
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void PullingThePortEndsTheCaptureAndStartThenShowsOpenError()
        {
            using (var scope = new Scope("COMTEST", 4, 100))
            {
                // Not in a using block, because the step disposes it mid-capture: that kills the
                // bridge process and deletes the link.
                var bridge = Scope.Bridge(Link, scope.Port);
                using (var form = new Form_Wave())
                {
                    var captions = new List<string>();
                    var watch = Scope.Watch(form, f => { captions.Add(f.Text); f.Close(); });
                    bool pulled = false;
                    // This step never returns true, so Stop is never clicked; Session returns only
                    // because the lost port ends the capture loop.
                    Session(form, () =>
                    {
                        if (pulled || Get<PictureBox>(form, "pictureBox1").Image == null) return false;
                        bridge.Dispose();
                        pulled = true;
                        return false;
                    });
                    Assert.Equal(new[] { "Trance Error" }, captions);
                    Assert.Equal("Picture Data", form.Text);
                    // With the link deleted, a new Start cannot open the port, and the same watch
                    // answers its Open Error.
                    Get<Button>(form, "BtnOpenDev").PerformClick();
                    watch.Stop();

                    Assert.Equal(new[] { "Trance Error", "Open Error" }, captions);
                    Assert.True(Get<Button>(form, "BtnOpenDev").Enabled);
                    Assert.True(Get<ComboBox>(form, "cmbCOMPorts").Enabled);
                }
            }
        }

        [Fact]
        public void ReadPictSavesThePicture()
        {
            string file = Path.GetTempFileName() + ".png";
            using (var scope = new Scope("COMTEST", 4, 100))
            using (Scope.Bridge(Link, scope.Port))
            using (var form = new Form_Wave())
            {
                var save = Get<CheckBox>(form, "checkBox1");
                // Fills in and confirms the save dialog that the form opens for the picture while
                // the save box is checked.
                var watch = Scope.Watch(form, f => Scope.SaveAs(f, file));
                Session(form, () =>
                {
                    var readPict = Get<Button>(form, "btnReadPict");
                    if (!readPict.Enabled) return false;
                    save.Checked = true;
                    readPict.PerformClick();
                    return true;
                });
                watch.Stop();

                // The form clears the save box after saving.
                Assert.False(save.Checked);
                using (var saved = new Bitmap(file))
                    Scope.AssertScreen(saved);
            }
        }

        // 5000: a device that sends fewer samples than the program reads.
        [Theory]
        [InlineData(10000)]
        [InlineData(5000)]
        public void ReadWaveReadsChannelOneMemory(int memory)
        {
            string file = Path.GetTempFileName() + ".txt";
            using (var scope = new Scope("COMTEST", 3, 120, memory.ToString()))
            using (Scope.Bridge(Link, scope.Port))
            using (var form = new Form_Wave())
            {
                short[] expected = Memory(scope.Port, memory);
                var save = Get<CheckBox>(form, "checkBox1");
                var watch = Scope.Watch(form, f => Scope.SaveAs(f, file));
                string settings = null;
                Bitmap plot = null;
                Session(form, () =>
                {
                    var read = Get<Button>(form, "btnRead");
                    if (!read.Enabled) return false;
                    save.Checked = true;
                    read.PerformClick();
                    save.Checked = false;
                    settings = Get<TextBox>(form, "txtReadBuf").Text;
                    plot = new Bitmap(Get<PictureBox>(form, "pictureBox1").Image); // the next picture disposes it
                    return true;
                });
                watch.Stop();

                string wave = Get<TextBox>(form, "txtReadWave").Text;
                // Each CRLF line is one sample. Only the first memory lines are compared, because
                // with 5000 the form reads past what the device sent.
                Assert.Equal(expected.Select(v => v.ToString()), wave.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Take(memory));
                Assert.StartsWith("Memory Length," + memory + ";", settings);
                Assert.Equal(Color.Orange.ToArgb(), plot.GetPixel(125, 0).ToArgb());
                // Expected row of sample 4000 in column 100 is (130 - v) / 2, kept within 0..130;
                // v = 120 gives row 5 and v = -120 gives row 125.
                int y = Math.Max(0, Math.Min(130, (130 - expected[4000]) / 2));
                Assert.Equal(Color.OrangeRed.ToArgb(), plot.GetPixel(100, y).ToArgb());
                // The file is decoded as Shift_JIS and must end with exactly the wave text,
                // whatever the form writes before it.
                Assert.EndsWith(wave, File.ReadAllText(file, Encoding.GetEncoding("Shift_JIS")));
            }
        }

        [Fact]
        public void ReadWaveEndsWhenTheScopeStopsSending()
        {
            using (var scope = new Scope("COMTEST", 3, 120))
            using (Scope.Bridge(Link, scope.Port))
            using (var form = new Form_Wave())
            {
                var text = Get<TextBox>(form, "txtReadBuf");
                var watch = Scope.Watch(form, f => f.Close()); // the next picture's Trance Error
                var pause = new Timer { Interval = 10 };
                pause.Tick += (s, e) => { if (text.Text.Contains(";20000")) { pause.Stop(); scope.Pause(); } };
                string read = null;
                Session(form, () =>
                {
                    var btn = Get<Button>(form, "btnRead");
                    if (!btn.Enabled) return false;
                    pause.Start(); // ticks once the block's header is read, while its data comes
                    btn.PerformClick();
                    // Split on commas, the settings Memory Length,10000;Source,CH1;... fill fields
                    // 0 to 2, so field 3 is the bytes read, which must be some but not all of
                    // 20000.
                    read = text.Text;
                    return true;
                });
                watch.Stop();

                // "<settings>;20000, <bytes read>, <time>, <time>"
                Assert.InRange(int.Parse(read.Split(',')[3]), 1, 19999);
            }
        }

        // Stops the acquisition and reads channel 1's memory from the stand-in directly.
        static short[] Memory(int port, int memory)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            {
                var stream = client.GetStream();
                byte[] ask = Encoding.ASCII.GetBytes(":STOP;:ACQ1:MEM?\n");
                stream.Write(ask, 0, ask.Length);
                // The reply holds the settings text before the block, so everything up to '#' is
                // skipped.
                while (stream.ReadByte() != '#') { }
                // After '#' come one digit count and a five-digit byte count, six characters (for
                // example #520000 for 10000 samples), then two bytes per sample.
                var data = new byte[6 + memory * 2];
                // Read may return fewer bytes than asked, so it loops until the buffer is full.
                for (int n = 0; n < data.Length; ) n += stream.Read(data, n, data.Length - n);
                return Enumerable.Range(0, memory).Select(i => (short)(data[6 + i * 2] << 8 | data[7 + i * 2])).ToArray();
            }
        }
    }
}
