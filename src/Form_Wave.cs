/*
 * Reads screen images, and optionally one waveform, from a device that answers "*idn?". It can
 * talk to the device over a serial port or over a TCP socket, and shows the result in pictureBox1.
 * Both Start handlers send the identify query, add the second comma-separated field of the reply
 * to the window title, then loop on DoEvents until the shared loopflg becomes nonzero. Inside that
 * loop they request frames with "disp:outp?". Each frame is a "#" length header followed by 4-byte
 * run-length records (16-bit pixel count, 16-bit RGB565 colour), which are expanded row by row
 * into an 800-pixel-wide bitmap. The Stop buttons and read errors set loopflg, which ends the
 * loops.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management; // COM Port detect
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Drawing.Imaging;


namespace MelraLio
{
    public partial class Form_Wave : Form
    {
        /// <summary>
        /// Number of 16-bit samples btnRead_Click decodes and plots; the raw block it accepts is
        /// capped at twice this many bytes.
        /// </summary>
        public const int mem_length = 10000;
        /// <summary>
        /// Shared stop flag: 0 keeps the serial and TCP capture loops running, any other value ends
        /// them. It is set by the Stop buttons and by a ReadPicture error. Because it is static, it
        /// is shared by every instance of the form.
        /// </summary>
        public static int loopflg;

        /// <summary>
        /// Non-null only between a successful SocketOpen and the next SocketClose; the socket
        /// reader methods assume both fields are set.
        /// </summary>
        private System.Net.Sockets.TcpClient m_TcpClient;
        private System.Net.Sockets.NetworkStream m_NetworkStream;


        /// <summary>
        /// ComReload runs after Start is enabled so that it can disable Start again when no
        /// matching port is found.
        /// </summary>
        public Form_Wave()
        {
            InitializeComponent();
            cmbCOMPorts.Enabled = true;
            btnCloseDev.Enabled = false;
            btnRead.Enabled = false;
            btnReadPict.Enabled = false;
            BtnOpenDev.Enabled = true;
            btnReloadCom.Enabled = true;
            btnExit.Enabled = true;
            ComReload();

            btnExitLan.Enabled = true;
            btnStartLan.Enabled = true;
            btnStopLan.Enabled = false;
            txtIPadr1.Text = "";
            txtIPadr2.Text = "";
            txtIPadr3.Text = "";
            txtIPadr4.Text = "";
            txtIPport.Text = "3000";
        }

        /// <summary>
        /// Opens the selected port, identifies the device, then stays inside this handler capturing
        /// frames until loopflg changes. The buttons stay responsive only because the loop pumps
        /// messages with DoEvents.
        /// </summary>
        private void BtnOpenDev_Click(object sender, EventArgs e)
        {
            txtReadBuf.Text = "";
            txtReadWave.Text = "";
            string[] ad;
            //
            ad = cmbCOMPorts.Text.Split(':');
            // Combo entries look like "COM3: device name", so the text before the first ':' is the
            // port name.
            serialPort1.PortName = ad[0];
            serialPort1.BaudRate = 9600;
            serialPort1.DataBits = 8;
            serialPort1.Parity = Parity.None;
            serialPort1.StopBits = StopBits.One;
            serialPort1.Handshake = Handshake.None;
            serialPort1.ReadTimeout = 3000;
            serialPort1.WriteTimeout = 500;
            // The input buffer is sized to hold a whole screen block, so the data can pile up in
            // it while ReadPicture sleeps.
            serialPort1.ReadBufferSize = 106000;
            serialPort1.NewLine = "\n";
            try
            {
                serialPort1.Open();
                serialPort1.DiscardInBuffer();
                cmbCOMPorts.Enabled = false;

                System.Threading.Thread.Sleep(30);
                // Keeps discarding until the line stays quiet for 100 ms, so stale output is not
                // taken as the identify reply.
                while (serialPort1.BytesToRead != 0)
                {
                    serialPort1.DiscardInBuffer();
                    System.Threading.Thread.Sleep(100);
                }

                // The reply line is shown in txtReadBuf and then split on commas. A reply with no
                // comma makes ada[1] throw, which lands in the catch and closes the port.
                serialPort1.WriteLine("*idn?");
                System.Threading.Thread.Sleep(50);
                txtReadBuf.Text = serialPort1.ReadLine();
                string[] ada;
                ada = txtReadBuf.Text.Split(',');
                this.Text += " [" + ada[1] + " ]";
                BtnOpenDev.Enabled = false;
                btnCloseDev.Enabled = true;
                btnRead.Enabled = true;
                btnReadPict.Enabled = true;
                btnReloadCom.Enabled = false;
                btnExit.Enabled = false;

                // The ON form of this command is sent before capture starts, and the OFF form
                // after it ends.
                serialPort1.WriteLine("USBDEL ON;*cls");
            }
            catch (Exception ex)
            {
                // Any failure during open or identify restores the idle button state and leaves
                // the port closed.
                MessageBox.Show(ex.Message, "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                serialPort1.Close();
                cmbCOMPorts.Enabled = true;
                btnCloseDev.Enabled = false;
                btnRead.Enabled = false;
                btnReadPict.Enabled = false;
                BtnOpenDev.Enabled = true;
                btnReloadCom.Enabled = true;
                btnExit.Enabled = true;
                return;
            }

            loopflg = 0;

            // DoEvents lets a click on Stop run btnCloseDev_Click, which sets loopflg. The loop
            // then ends after the current ReadPicture returns.
            while (loopflg == 0)
            {
                System.Windows.Forms.Application.DoEvents();
                ReadPicture();
            }

            try
            {
                // Errors here are ignored so that the port is still closed and the buttons
                // restored.
                serialPort1.WriteLine("USBDEL OFF;*cls");
            }
            catch (Exception) { }   // the port is gone: ReadPicture has shown it

            serialPort1.Close();
            cmbCOMPorts.Enabled = true;
            btnCloseDev.Enabled = false;
            btnRead.Enabled = false;
            btnReadPict.Enabled = false;
            BtnOpenDev.Enabled = true;
            btnReloadCom.Enabled = true;
            // Resets the red colour set by Stop, because btnExit_Click only exits while this
            // button has the default control colour.
            btnCloseDev.BackColor = Color.FromKnownColor(System.Drawing.KnownColor.Control);
            btnExit.Enabled = true;
            this.Text = "Picture Data";
        }

        private void btnCloseDev_Click(object sender, EventArgs e)
        {
            // Only flags the stop; BtnOpenDev_Click's loop does the actual shutdown. The red
            // colour marks a stop that is still pending.
            loopflg = 1;
            btnCloseDev.BackColor = Color.FromArgb(255, 0, 0);
        }

        /// <summary>
        /// Stops acquisition, reads one binary block of big-endian 16-bit samples, lists them in
        /// txtReadWave and plots them, then restarts acquisition with ":run".
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            string rs = "";
            int ln;
            // 20004 bytes, enough for the 20000-byte cap on the block plus slack.
            byte[] buf = new byte[mem_length * 2 + 4];
            int[] db = new int[mem_length + 2];
            //
            serialPort1.DiscardInBuffer();
            serialPort1.WriteLine(":stop");
            System.Threading.Thread.Sleep(150);
            serialPort1.WriteLine(":acq1:mem?");
            System.Threading.Thread.Sleep(250);
            try
            {
                // The first reply line is shown as text before the binary block is read; if it
                // times out, the handler carries on with an empty string.
                rs = serialPort1.ReadLine();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                rs = "";
            }
            txtReadBuf.Text = rs;
            txtReadWave.Text = "";
            Stopwatch sw = Stopwatch.StartNew();
            //
            btnRead.Enabled = false; btnReadPict.Enabled = false; btnCloseDev.Enabled = false;
            try
            {
                int i, rc, br;
                // Waits up to ten 100 ms polls for more than 10 bytes to arrive.
                for (i = 0; i < 10; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    if (serialPort1.BytesToRead > 10) break;
                }
                serialPort1.Read(buf, 0, 2);
                // buf is freshly zeroed, so buf[2] is 0 and ToInt16 yields only the second header
                // byte. For example, "#5" gives '5' (53) - 48 = 5 digits to read next.
                ln = System.BitConverter.ToInt16(buf, 1) - 48;
                serialPort1.Read(buf, 0, ln);
                rs = System.Text.Encoding.ASCII.GetString(buf);
                // For example, digits "20000" give 20000, while "30000" is capped at 20000 so the
                // read loop cannot overrun buf.
                ln = Math.Min(int.Parse(rs), mem_length * 2);   // the block's byte count
                txtReadBuf.Text += rs;
                System.Windows.Forms.Application.DoEvents();
                rc = 0; br = 0; i = 0;
                // Copies whatever has arrived, without going past ln. The idle counter i is reset
                // after every successful read.
                while (br < ln)
                {
                    if (serialPort1.BytesToRead > 1)
                    {
                        rc = Math.Min(serialPort1.BytesToRead, ln - br);
                        serialPort1.Read(buf, br, rc);
                        br += rc;
                        i = 0;
                    }
                    else if (++i * 50 > serialPort1.ReadTimeout) break;   // no more data
                    System.Threading.Thread.Sleep(50);
                }
                // Drops any bytes after the block so that they cannot be mistaken for the start of
                // the next reply.
                while (serialPort1.BytesToRead > 0)
                {
                    serialPort1.DiscardInBuffer();
                }
                sw.Stop();
                txtReadBuf.Text += ", " + br.ToString() + ", " + sw.Elapsed.ToString();
                System.Windows.Forms.Application.DoEvents();
                sw.Start();
                serialPort1.WriteLine(":run");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            rs = "";
            // Swaps each byte pair so that BitConverter.ToInt16 on a little-endian machine reads a
            // big-endian sample. For example, bytes 0x01 0x2C become the value 300. All mem_length
            // samples are decoded even if fewer bytes arrived; the rest stay zero.
            for (int count = 0; count < mem_length; count++)
            {
                ln = buf[count * 2];		// byte order change
                buf[count * 2] = buf[count * 2 + 1];
                buf[count * 2 + 1] = (byte)ln;
                db[count] = System.BitConverter.ToInt16(buf, count * 2);
                rs += "\r\n" + db[count];
                System.Windows.Forms.Application.DoEvents();
            }
            txtReadWave.Text = rs + "\r\n";
            // draw wave shape
            Bitmap bmp = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            System.Drawing.Graphics g;
            g = System.Drawing.Graphics.FromImage(bmp);         // Picture make from GUI WIDTH HEIGHT
            // Orange frame around the 250 x 130 plot area in the top-left corner of the bitmap.
            g.DrawLine(System.Drawing.Pens.Orange, 0, 0, 0, 130);    // shape range
            g.DrawLine(System.Drawing.Pens.Orange, 0, 0, 250, 0);    // 10000 wave ** sample
            g.DrawLine(System.Drawing.Pens.Orange, 250, 130, 250, 0);
            g.DrawLine(System.Drawing.Pens.Orange, 250, 130, 0, 130);
            g.Dispose();
            System.Drawing.Color c = System.Drawing.Color.OrangeRed;
            for (int count = 0; count < mem_length; count++)
            {
                // Value 30 maps to row (130 - 30) / 2 = 50. Value 300 gives -85, which is clamped
                // to 0. Value -200 gives 165, which is clamped to 130.
                ln = (130 - db[count]) / 2;
                if (ln < 0) ln = 0;
                if (ln > 130) ln = 130;
                // Integer division puts 40 samples in each column, so 10000 samples fill columns 0
                // to 249.
                bmp.SetPixel(count / 40, ln, c);
                System.Windows.Forms.Application.DoEvents();
            }
            pictureBox1.Image = bmp;
            //
            sw.Stop();
            txtReadBuf.Text += ", " + sw.Elapsed.ToString();

            btnRead.Enabled = true; btnReadPict.Enabled = true; btnCloseDev.Enabled = true;

            // When SaveFile is ticked, saves both text boxes: the header and timing line first,
            // then the sample list.
            if (checkBox1.Checked)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "Save Wave data to File";
                sfd.Filter = "TEXT File|*.txt|All File|*.*";
                sfd.OverwritePrompt = true;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Overwrites the chosen file, writing it in Shift_JIS.
                    using (StreamWriter wr = new StreamWriter(sfd.FileName, false, System.Text.Encoding.GetEncoding("Shift_JIS")))
                    {
                        wr.Write(txtReadBuf.Text);
                        wr.Write(txtReadWave.Text);
                    }
                }
                sfd.Dispose();
            }
        }

        /// <summary>
        /// Reads a single screen frame without entering the capture loop.
        /// </summary>
        private void btnReadPict_Click(object sender, EventArgs e)
        {
            ReadPicture();
        }

        /// <summary>
        /// Requests one screen image over the serial port, decodes its run-length records into an
        /// 800 x 600 bitmap and shows it. On any exception it reports the error and sets loopflg,
        /// which also ends BtnOpenDev_Click's capture loop.
        /// </summary>
        private void ReadPicture()
        {
            string rs = "";
            int ln;
            byte[] bufa = new byte[110];
            //
            Stopwatch sw = Stopwatch.StartNew();
            //
            try
            {
                serialPort1.DiscardInBuffer();
                serialPort1.WriteLine(":disp:outp?");
                btnRead.Enabled = false; btnReadPict.Enabled = false;
                int i, rc2, br2 = 0, rc;
                // Polls for up to 100 x 50 ms for more than 100 bytes to arrive, pumping messages
                // so Stop stays clickable.
                for (i = 0; i < 100; i++)
                {
                    if (serialPort1.BytesToRead > 100) break;
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }

                serialPort1.Read(bufa, 0, 2);
                // bufa is new, so bufa[2] is 0 and this yields the digit count from the second
                // header byte.
                ln = System.BitConverter.ToInt16(bufa, 1) - 48;
                // Only 1 to 9 length digits are accepted; anything else is reported as a transfer
                // error.
                if (ln < 1 || ln > 9) throw new InvalidDataException("Invalid block header");
                serialPort1.Read(bufa, 0, ln);
                rs = System.Text.Encoding.ASCII.GetString(bufa);
                // The digits give the number of data bytes that follow.
                ln = int.Parse(rs);         // byte count
                if (ln < 0) throw new InvalidDataException("Invalid byte count");
                txtReadBuf.Text = "#" + rs + "\r\n";
                // The 2048-byte margin leaves room for the final read below, which may take more
                // bytes than ln.
                byte[] bufd = new byte[ln + 2048];  // buffer buff
                br2 = 0; rc = 0;
                // Reads only in 2048-byte chunks, and only while the block is still short, so each
                // chunk ends within ln.
                while ((br2 + serialPort1.BytesToRead) < ln)
                {
                    if (serialPort1.BytesToRead > 2048)
                    {
                        br2 += serialPort1.Read(bufd, br2, 2048);
                        rc = 0;
                    }
                    else
                    {
                        // More than 100 idle 5 ms polls in a row stop the wait, and the data that
                        // has arrived is decoded.
                        if (rc > 100) break;
                        System.Threading.Thread.Sleep(5);
                        System.Windows.Forms.Application.DoEvents();
                        rc++;
                    }
                }
                // Takes what remains in the port, limited to the free space in bufd.
                br2 += serialPort1.Read(bufd, br2, Math.Min(serialPort1.BytesToRead, bufd.Length - br2));
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();

                int i_posx = 0, i_posy = 0, c_red, c_green, c_blue, rgb565;
                Bitmap bmpd = new Bitmap(800, 600);
                System.Drawing.Color cd;

                // Each 4-byte record holds a little-endian pixel count followed by a little-endian
                // RGB565 colour.
                for (rc2 = 0; rc2 < ln; rc2 += 4)
                {
                    rc = bufd[rc2 + 0] + bufd[rc2 + 1] * 256;
                    rgb565 = bufd[rc2 + 2] + bufd[rc2 + 3] * 256;
                    // Each channel is widened to 8 bits and then doubled and clamped. For example,
                    // 5-bit blue 15 gives (16 * 8 - 1) * 2 = 254, 31 gives 510, clamped to 255,
                    // and 0 gives 14.
                    c_blue = (((rgb565 >> 0) & 31) + 1) * 8 - 1;         // blue
                    c_green = (((rgb565 >> 5) & 63) + 1) * 4 - 1;        // green
                    c_red = (((rgb565 >> 11) & 31) + 1) * 8 - 1;         // red
                    c_blue *= 2;
                    if (c_blue > 255) c_blue = 255;
                    c_green *= 2;
                    if (c_green > 255) c_green = 255;
                    c_red *= 2;
                    if (c_red > 255) c_red = 255;
                    cd = Color.FromArgb(c_red, c_green, c_blue);
                    if (rc > 0)
                    {
                        for (br2 = 0; br2 < rc; br2++)
                        {
                            bmpd.SetPixel(i_posx, i_posy, cd);
                            i_posx++;
                            // Pixels fill each 800-pixel row left to right, then wrap to the next
                            // row.
                            if (i_posx >= 800)
                            {
                                i_posx = 0;
                                i_posy++;
                            }
                            // Decoding stops as soon as all 600 rows are filled; any remaining
                            // records are ignored.
                            if (i_posy >= bmpd.Size.Height) break;
                        }
                        if (i_posy >= bmpd.Size.Height) break;
                    }
                    else
                    {
                        while (rc2 < bufd.Length && bufd[rc2] == 0) rc2++;
                        // The loop above moved rc2 past zero bytes from the start of this
                        // zero-count record. Subtracting 4 cancels the for loop's += 4, so
                        // decoding resumes at the first nonzero byte.
                        rc2 -= 4;
                    }
                    if (i_posy >= bmpd.Size.Height) break;
                }
                sw.Stop();
                txtReadBuf.Text += " " + sw.Elapsed.ToString() + "\r\n";
                btnRead.Enabled = true; btnReadPict.Enabled = true;
                //
                if (this.pictureBox1.Image != null) this.pictureBox1.Image.Dispose();
                this.pictureBox1.Image = bmpd;
                //
                if (checkBox1.Checked)
                {
                    // Offers to save this frame as a PNG file.
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Title = "Save Image to File";
                    sfd.Filter = "PNG File|*.png|All File|*.*";
                    sfd.OverwritePrompt = true;
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        bmpd.Save(sfd.FileName, ImageFormat.Png);
                    }
                    sfd.Dispose();
                }
                // Cleared after every frame, so in the capture loop only one frame is offered for
                // saving per tick.
                checkBox1.Checked = false;
                btnRead.Enabled = true; btnReadPict.Enabled = true;
            }
            catch (Exception ex)
            {
                // Setting loopflg here ends BtnOpenDev_Click's loop, which then closes the port.
                MessageBox.Show(ex.Message, "Trance Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                loopflg = 1;
            }
        }


        /// <summary>
        /// Refills the port list with "COMn: device name" entries, built by pairing each serial
        /// port name with the WMI Win32_SerialPort device that names it. Falls back to a "None"
        /// entry and disables Start when nothing matches.
        /// </summary>
        private void ComReload()
        {
            cmbCOMPorts.Items.Clear();
            List<string> pcPort = new List<string>(SerialPort.GetPortNames());
            if (pcPort.Count > 0)
            {
                BtnOpenDev.Enabled = true;
                //
                var moc = new ManagementClass("Win32_SerialPort").GetInstances();
                // The pattern requires a non-digit right after the port name, so "COM1" matches
                // "... (COM1)" but not "... (COM10)".
                foreach (var port in
                    from str in pcPort
                    from mo in moc.Cast<ManagementObject>()
                    let name = mo["Name"].ToString()
                    where Regex.IsMatch(name, str + "[^0-9]")
                    select new { str, DevName = name })
                {
                    cmbCOMPorts.Items.Add(port.str + ": " + port.DevName);
                }
            }
            if (cmbCOMPorts.Items.Count == 0)
            {
                cmbCOMPorts.Items.Add("None");
                BtnOpenDev.Enabled = false;
            }
            //
            cmbCOMPorts.SelectedIndex = 0;
        }

        private void btnReloadCom_Click(object sender, EventArgs e)
        {
            ComReload();
        }

        /// <summary>
        /// Exits only when the Stop button has the default colour, that is, when no stop is
        /// pending.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            if (btnCloseDev.BackColor == Color.FromKnownColor(System.Drawing.KnownColor.Control)) Application.Exit();
        }

        /// <summary>
        /// Socket counterpart of BtnOpenDev_Click: connects, identifies the device, then loops
        /// requesting and decoding frames until loopflg changes. Cleanup runs on every path.
        /// </summary>
        private void btnStartLan_Click(object sender, EventArgs e)
        {
            Int32 wavecnt = 2;
            btnExitLan.Enabled = false; btnStopLan.Enabled = true; btnStartLan.Enabled = false;
            txtIPadr1.Enabled = false; txtIPadr2.Enabled = false; txtIPadr3.Enabled = false; txtIPadr4.Enabled = false; txtIPport.Enabled = false;
            string str = txtIPadr1.Text + "." + txtIPadr2.Text + "." + txtIPadr3.Text + "." + txtIPadr4.Text;
            txtReadBuf.Text = "";
            //
            if (SocketOpen(str, txtIPport.Text))
            {
                System.Threading.Thread.Sleep(100);
                SocketSendData("*IDN?" + "\n");
                System.Threading.Thread.Sleep(500);
                // SocketReadString leaves txtReadBuf unchanged when nothing has arrived, so the
                // text cleared above stays empty. This lets the check below trigger one more 500
                // ms wait.
                SocketReadString();
                if (txtReadBuf.Text == "")
                {
                    System.Threading.Thread.Sleep(500);
                    SocketReadString();
                }
                if (txtReadBuf.Text != "")
                {
                    string[] ada;
                    ada = txtReadBuf.Text.Split(',');
                    this.Text += " [" + ada[1] + " ]";
                    txtReadBuf.Text = "";
                    // When the model field contains "-1" after its first character, each frame
                    // request waits an extra 250 ms.
                    if (ada[1].IndexOf("-1") > 0) wavecnt = 1;
                    loopflg = 0;

                    // Pumps messages each round so that btnStopLan_Click can set loopflg.
                    while (loopflg == 0)
                    {
                        SocketSendData("disp:outp?" + "\n");
                        System.Threading.Thread.Sleep(250);
                        if (wavecnt == 1) System.Threading.Thread.Sleep(250);
                        SocketReadBinaryPict();
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                else SocketClose();
            }
            else
            {
                txtReadBuf.Text = "Open error";
                MessageBox.Show("Open Error", "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs on every path; after the earlier close, the client is already null and this
            // call only clears the fields.
            SocketClose();
            btnExitLan.Enabled = true; btnStartLan.Enabled = true; btnStopLan.Enabled = false;

            this.Text = "Picture Data";
            txtIPadr1.Enabled = true; txtIPadr2.Enabled = true; txtIPadr3.Enabled = true; txtIPadr4.Enabled = true; txtIPport.Enabled = true;
        }

        /// <summary>
        /// Re-enables the controls at once; btnStartLan_Click's loop ends on its next check of
        /// loopflg and restores the same state again.
        /// </summary>
        private void btnStopLan_Click(object sender, EventArgs e)
        {
            btnExitLan.Enabled = true; btnStartLan.Enabled = true; btnStopLan.Enabled = false;
            loopflg = 1;
            txtIPadr1.Enabled = true; txtIPadr2.Enabled = true; txtIPadr3.Enabled = true; txtIPadr4.Enabled = true; txtIPport.Enabled = true;
        }

        /// <summary>
        /// Drops the socket references without closing them, then exits the application.
        /// </summary>
        private void btnExitLan_Click(object sender, EventArgs e)
        {
            m_NetworkStream = null;
            m_TcpClient = null;
            Application.Exit();
        }

        /// <summary>
        /// Connects to the given address and port and keeps the client and its stream in the
        /// fields. Returns false, with both fields null, on any failure.
        /// </summary>
        private bool SocketOpen(string strIpAddress, string IPv4_Port)
        {
            m_NetworkStream = null;
            m_TcpClient = null;
            System.Windows.Forms.Application.DoEvents();

            try
            {
                m_TcpClient = new System.Net.Sockets.TcpClient();
                System.Windows.Forms.Application.DoEvents();
                // Port text that is not a number makes Convert.ToInt32 throw, and the method
                // returns false.
                m_TcpClient.Connect(strIpAddress, System.Convert.ToInt32(IPv4_Port));
                m_NetworkStream = m_TcpClient.GetStream();
                // About 510000 bytes, so a whole frame can queue in the socket while the UI thread
                // sleeps.
                m_TcpClient.ReceiveBufferSize = (500 * 1000) + 10000;
                return true;
            }
            catch (System.Exception)
            {
                if (m_TcpClient != null) m_TcpClient.Close();
                m_NetworkStream = null;
                m_TcpClient = null;
                return false;
            }
        }

        /// <summary>
        /// Closes the stream and then the client, and clears both fields. Calling it again when
        /// nothing is open only clears the fields.
        /// </summary>
        private void SocketClose()
        {
            if (m_TcpClient != null)
            {
                m_NetworkStream.Close();
                m_TcpClient.Close();
            }
            m_NetworkStream = null;
            m_TcpClient = null;
            GC.Collect(3);
        }

        private void SocketSendData(string buf)
        {
            if (0 < buf.Length)
            {
                // Commands are encoded with code page 932 before they are sent.
                var s = System.Text.Encoding.GetEncoding(932).GetBytes(buf);
                m_NetworkStream.Write(s, 0, s.GetLength(0));
                m_NetworkStream.Flush();
            }
        }

        /// <summary>
        /// Reads one reply line into txtReadBuf, one byte at a time up to and including '\n'. If
        /// nothing is waiting, it returns without touching the text box.
        /// </summary>
        private void SocketReadString()
        {
            int len = m_TcpClient.Available;
            byte[] sbuf = new byte[len];
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Text.Encoding enc = System.Text.Encoding.UTF8;

            if (0 < len)
            {
                do
                {
                    // Once started, this blocks until a newline arrives, because Read waits for
                    // data.
                    m_NetworkStream.Read(sbuf, 0, 1);
                    ms.Write(sbuf, 0, 1);
                } while (sbuf[0] != '\n');
                txtReadBuf.Text = (enc.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                ms.Close();
            }
        }

        /// <summary>
        /// Reads one screen frame from the socket and decodes it into pictureBox1. It returns
        /// early, showing nothing new, on a bad header or when a stop arrives during the read, and
        /// discards trailing bytes before returning.
        /// </summary>
        private void SocketReadBinaryPict()
        {
            int headlen;
            int len = 10;
            byte[] rdata = new byte[len + 2];
            byte[] buff = new byte[655350];
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Text.Encoding enc = System.Text.Encoding.UTF8;

            // Waits for at least a 10-byte header and pumps messages, so that Stop can end the
            // wait.
            while (m_TcpClient.Available < len && loopflg == 0) { System.Threading.Thread.Sleep(100); System.Windows.Forms.Application.DoEvents(); }

            if (m_TcpClient.Available >= len)
            {
                m_NetworkStream.Read(rdata, 0, 2);          // read 2 byte
                ms.Write(rdata, 0, 2);
                // The second header byte is an ASCII digit giving how many length digits follow;
                // for example, '6' (0x36) gives 6.
                headlen = rdata[1] - 0x30;
                // Only 5 to 7 length digits are accepted; any other header skips decoding and just
                // drains what has arrived.
                if ((headlen > 4) && (headlen < 8))
                {
                    m_NetworkStream.Read(rdata, 0, headlen);
                    ms.Write(rdata, 0, headlen);
                    ms.Close();
                    // The length digits sit after the two header bytes in the memory stream; text
                    // that does not parse, or a negative value, discards the waiting data and
                    // returns.
                    if (!int.TryParse(enc.GetString(ms.GetBuffer(), 2, headlen), out len) || len < 0)
                    {
                        if (m_TcpClient.Available > 0) { m_NetworkStream.Read(buff, 0, Math.Min(m_TcpClient.Available, buff.Length)); }
                        return;
                    }
                    byte[] rdata2 = new byte[len + 2];
                    // Waits up to 8 x 50 ms for the whole block to arrive.
                    for (int ix = 0; ix < 8; ix++)
                    {
                        if (m_TcpClient.Available > len) break;
                        System.Threading.Thread.Sleep(50);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    int rd = 0;
                    // Keeps reading until len bytes are in, or until Stop sets loopflg.
                    while (rd < len && loopflg == 0)
                    {
                        if (m_TcpClient.Available > 0) rd += m_NetworkStream.Read(rdata2, rd, len - rd);
                        else { System.Threading.Thread.Sleep(50); System.Windows.Forms.Application.DoEvents(); }
                    }
                    if (rd < len) return;

                    System.Windows.Forms.Application.DoEvents();
                    // Swallows a short tail of 1 to 9 bytes left after the block, such as a line
                    // end, so the next header read starts cleanly.
                    if (m_TcpClient.Available > 0 && m_TcpClient.Available < 10) { m_NetworkStream.Read(rdata, 0, m_TcpClient.Available); }
                    try
                    {
                        int i_poscx = 0, i_poscy = 0, lens = 0, rccnt = 0, pixcnt = 0;
                        int c_red, c_green, c_blue, rgb565;
                        // One row more than the 600 displayed rows, so that row 600 can absorb
                        // pixels that overflow the screen.
                        Bitmap bmpa = new Bitmap(800, 601);
                        System.Drawing.Color c;
                        i_poscx = 0; i_poscy = 0;
                        
                        // Only complete 4-byte records are decoded; a zero count draws nothing.
                        for (lens = 0; lens + 3 < len; lens += 4)
                        {
                            rccnt = rdata2[lens + 0] + rdata2[lens + 1] * 256;
                            rgb565 = rdata2[lens + 2] + rdata2[lens + 3] * 256;
                            c_blue = (((rgb565 >> 0) & 31) + 1) * 8 - 1;         // blue
                            c_green = (((rgb565 >> 5) & 63) + 1) * 4 - 1;        // green
                            c_red = (((rgb565 >> 11) & 31) + 1) * 8 - 1;         // red
                            c_blue *= 2;
                            if (c_blue > 255) c_blue = 255;
                            c_green *= 2;
                            if (c_green > 255) c_green = 255;
                            c_red *= 2;
                            if (c_red > 255) c_red = 255;
                            c = System.Drawing.Color.FromArgb(c_red, c_green, c_blue);
                            for (pixcnt = 0; pixcnt < rccnt; pixcnt++)
                            {
                                bmpa.SetPixel(i_poscx, i_poscy, c);
                                i_poscx++;
                                if (i_poscx >= 800)
                                {
                                    i_poscx = 0;
                                    i_poscy++;
                                    // Once past row 599 the row index stays at 600, so surplus
                                    // pixels overwrite the spare row instead of going out of
                                    // range.
                                    if (i_poscy > 599) i_poscy = 600;
                                }
                            }
                        }
                        if (this.pictureBox1.Image != null) this.pictureBox1.Image.Dispose();
                        this.pictureBox1.Image = bmpa;
                        System.Windows.Forms.Application.DoEvents();
                        // Offers one PNG save and then unticks the box, so that later frames do
                        // not ask again.
                        if (checkBox2.Checked)
                        {
                            SaveFileDialog sfd = new SaveFileDialog();
                            sfd.Title = "Save Image to File";
                            sfd.Filter = "PNG File|*.png|All File|*.*";
                            sfd.OverwritePrompt = true;
                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                bmpa.Save(sfd.FileName, ImageFormat.Png);
                            }
                            sfd.Dispose();
                            checkBox2.Checked = false;
                        }
                        // Appends a timestamp for each frame that is shown.
                        txtReadBuf.Text += System.DateTime.Now + "\r\n";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                }
                // Drains any remaining bytes, up to the buffer size, so they are not read as the
                // next frame's header.
                if ((m_TcpClient != null) && m_TcpClient.Available > 0) { m_NetworkStream.Read(buff, 0, Math.Min(m_TcpClient.Available, buff.Length)); }
            }
        }





        /// <summary>
        /// pictureBox1 is added first to Controls, so it draws over the controls it overlaps. At
        /// Top 4 its 600 rows cover the COM row and leave the LAN row near y 610 visible; at Top 44
        /// the reverse happens. Each handler acts only while its side is idle.
        /// </summary>
        private void label1_DoubleClick(object sender, EventArgs e)
        {
            if (BtnOpenDev.Enabled) pictureBox1.Top =  4;
        }

        /// <summary>
        /// Moves the picture down so that the COM controls at the top are uncovered and the LAN row
        /// is covered.
        /// </summary>
        private void label2_DoubleClick(object sender, EventArgs e)
        {
            if (btnStartLan.Enabled) pictureBox1.Top = 44;
        }

        /// <summary>
        /// Same move as label2_DoubleClick, triggered by a single click on the ▲ label.
        /// </summary>
        private void label7_Click(object sender, EventArgs e)
        {
            if (btnStartLan.Enabled) pictureBox1.Top = 44;
        }

        /// <summary>
        /// Also works when no port was found, so that the LAN row can still be uncovered.
        /// </summary>
        private void label8_Click(object sender, EventArgs e)
        {
            if (BtnOpenDev.Enabled || cmbCOMPorts.Text == "None") pictureBox1.Top = 4;
        }


    }
}
