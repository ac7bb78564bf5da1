using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static MelraLio.Tests.FormTests;

namespace MelraLio.Tests
{
    public class LanTests
    {
        static void Address(Form form, int port)
        {
            // Each octet of the address has its own box.
            Get<TextBox>(form, "txtIPadr1").Text = "127";
            Get<TextBox>(form, "txtIPadr2").Text = "0";
            Get<TextBox>(form, "txtIPadr3").Text = "0";
            Get<TextBox>(form, "txtIPadr4").Text = "1";
            Get<TextBox>(form, "txtIPport").Text = port.ToString();
        }

        // The slow stand-in sends a larger screen in pieces over more than a second.
        [Theory]
        [InlineData(4, 100, "")]
        [InlineData(8, 150, "10000 slow")]
        public void LanCaptureShowsTheScreenUntilStop(int cycles, int amplitude, string more)
        {
            string file = Path.GetTempFileName() + ".png";
            using (var scope = new Scope("LANTEST", cycles, amplitude, more))
            using (var form = new Form_Wave())
            {
                form.Show();
                Address(form, scope.Port);
                // With checkBox2 set, the form asks for a file for the picture; Watch fills in
                // that dialog, and the form clears the box afterwards.
                Get<CheckBox>(form, "checkBox2").Checked = true;
                string title = null;
                var picture = Get<PictureBox>(form, "pictureBox1");
                var watch = Scope.Watch(form, f => Scope.SaveAs(f, file));
                var timer = new Timer { Interval = 300 };
                // The timer keeps running and does nothing until a picture is shown; then it
                // records the title and clicks Stop, which ends Start's loop.
                timer.Tick += (s, e) =>
                {
                    if (picture.Image == null) return;
                    title = form.Text;
                    Get<Button>(form, "btnStopLan").PerformClick();
                };
                timer.Start();
                Get<Button>(form, "btnStartLan").PerformClick();
                timer.Stop();
                watch.Stop();

                Assert.Equal(" Picture Data [LANTEST ]", title);
                Assert.Equal("Picture Data", form.Text);
                Assert.True(Get<Button>(form, "btnStartLan").Enabled);
                Assert.False(Get<CheckBox>(form, "checkBox2").Checked);
                Scope.AssertScreen((Bitmap)picture.Image);
                using (var saved = new Bitmap(file))
                    Scope.AssertScreen(saved);
            }
        }

        [Fact]
        public void LanStopEndsTheSessionWhenTheScopeFallsSilent()
        {
            using (var scope = new Scope("LANTEST", 4, 100))
            using (var form = new Form_Wave())
            {
                form.Show();
                Address(form, scope.Port);
                bool paused = false;
                var timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    if (Get<PictureBox>(form, "pictureBox1").Image == null) return;
                    if (paused) Get<Button>(form, "btnStopLan").PerformClick();
                    else scope.Pause();
                    paused = true;
                };
                timer.Start();
                Get<Button>(form, "btnStartLan").PerformClick();
                timer.Stop();

                Assert.True(paused);
                Assert.Equal("Picture Data", form.Text);
                Assert.True(Get<Button>(form, "btnStartLan").Enabled);
            }
        }

        [Fact]
        public void LanStartWhereNothingAnswersShowsOpenError()
        {
            using (var form = new Form_Wave())
            {
                form.Show();
                // FreePort stops its listener before returning, so nothing listens on that port
                // and the connection fails.
                Address(form, Scope.FreePort());
                string caption = null;
                var watch = Scope.Watch(form, f => { caption = f.Text; f.Close(); });
                Get<Button>(form, "btnStartLan").PerformClick();
                watch.Stop();

                Assert.Equal("Open Error", caption);
                // After the error, Start and the address boxes are usable again and Stop is not.
                Assert.True(Get<Button>(form, "btnStartLan").Enabled);
                Assert.False(Get<Button>(form, "btnStopLan").Enabled);
                Assert.True(Get<TextBox>(form, "txtIPadr1").Enabled);
            }
        }
    }
}
