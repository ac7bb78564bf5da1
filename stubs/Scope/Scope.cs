// Stand-in for the oscilloscope that Form_Wave talks to (a device, not to be had here).
// A plain TCP server on 127.0.0.1 that answers the commands Form_Wave sends:
// *IDN?, :DISP:OUTP? (the screen, run-length RGB565), :ACQ1:MEM? (channel 1's memory),
// :STOP, :RUN, *CLS and USBDEL ON/OFF (pacing for the serial bridge).
// Usage: mono Scope.exe [port=3000] [model=STANDIN] [cycles=4] [amplitude=100] [memory=10000] [slow]
// memory: the samples of channel 1's memory; slow: every answer is paced, as with USBDEL ON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MelraLio.Stubs
{
    static class Scope
    {
        const int Width = 800, Height = 600;
        const ushort Background = 0x0000, Trace = 0xFFE0; // RGB565 black, yellow

        static string model = "STANDIN";
        static double cycles = 4, amplitude = 100;
        static int memLength = 10000;
        static bool slow;
        static readonly DateTime started = DateTime.UtcNow;
        static readonly object sync = new object();
        static double? frozenPhase;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 3000;
            if (args.Length > 1) model = args[1];
            if (args.Length > 2) cycles = double.Parse(args[2]);
            if (args.Length > 3) amplitude = double.Parse(args[3]);
            if (args.Length > 4) memLength = int.Parse(args[4]);
            slow = args.Length > 5 && args[5] == "slow";
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            bool usbDelay = slow;
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var line = new List<byte>();
                int b;
                try
                {
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        if (b != '\n') { line.Add((byte)b); continue; }
                        foreach (string part in Encoding.ASCII.GetString(line.ToArray()).Split(';'))
                        {
                            byte[] answer = Answer(part.Trim().TrimStart(':').ToUpperInvariant(), ref usbDelay);
                            if (answer != null) Send(stream, answer, usbDelay);
                        }
                        line.Clear();
                    }
                }
                catch (IOException) { } // the other side closed the line
            }
        }

        static byte[] Answer(string command, ref bool usbDelay)
        {
            switch (command)
            {
                case "*IDN?":
                    return Encoding.ASCII.GetBytes("Stand-in," + model + ",0001,1.0\n");
                case "DISP:OUTP?":
                    return Block(Screen(Samples()));
                case "ACQ1:MEM?":
                    short[] samples = Samples();
                    var mem = new byte[memLength * 2];
                    for (int i = 0; i < memLength; i++)
                    {
                        mem[i * 2] = (byte)(samples[i] >> 8);
                        mem[i * 2 + 1] = (byte)samples[i];
                    }
                    byte[] settings = Encoding.ASCII.GetBytes("Memory Length," + memLength + ";Source,CH1;Waveform Data;\n");
                    byte[] block = Block(mem);
                    var all = new byte[settings.Length + block.Length];
                    settings.CopyTo(all, 0);
                    block.CopyTo(all, settings.Length);
                    return all;
                case "STOP":
                    lock (sync) if (frozenPhase == null) frozenPhase = Phase();
                    return null;
                case "RUN":
                    lock (sync) frozenPhase = null;
                    return null;
                case "USBDEL ON":
                    usbDelay = true;
                    return null;
                case "USBDEL OFF":
                    usbDelay = false;
                    return null;
                default: // *CLS and anything else change nothing that is shown
                    return null;
            }
        }

        static double Phase()
        {
            return (DateTime.UtcNow - started).TotalSeconds * Math.PI;
        }

        static short[] Samples()
        {
            double phase;
            lock (sync) phase = frozenPhase ?? Phase();
            var samples = new short[memLength];
            for (int i = 0; i < memLength; i++)
                samples[i] = (short)Math.Round(amplitude * Math.Sin(2 * Math.PI * cycles * i / memLength + phase));
            return samples;
        }

        // The screen: a black background and channel 1's trace in yellow around the middle row,
        // sent as records of [count][colour], both uint16 little-endian.
        static byte[] Screen(short[] samples)
        {
            var pixels = new ushort[Width * Height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Background;
            int lastY = -1;
            for (int x = 0; x < Width; x++)
            {
                int y = Math.Max(0, Math.Min(Height - 1, Height / 2 - samples[x * memLength / Width]));
                int from = lastY < 0 ? y : Math.Min(y, lastY), to = lastY < 0 ? y : Math.Max(y, lastY);
                for (int row = from; row <= to; row++) pixels[row * Width + x] = Trace;
                lastY = y;
            }
            var records = new MemoryStream();
            for (int start = 0; start < pixels.Length; )
            {
                int end = start;
                while (end < pixels.Length && pixels[end] == pixels[start] && end - start < ushort.MaxValue) end++;
                int count = end - start;
                records.Write(new[] { (byte)count, (byte)(count >> 8), (byte)pixels[start], (byte)(pixels[start] >> 8) }, 0, 4);
                start = end;
            }
            return records.ToArray();
        }

        // '#', the number of digits, the byte count (5 digits at least), the data, LF
        static byte[] Block(byte[] data)
        {
            string count = data.Length.ToString("D5");
            byte[] head = Encoding.ASCII.GetBytes("#" + count.Length + count);
            var all = new byte[head.Length + data.Length + 1];
            head.CopyTo(all, 0);
            data.CopyTo(all, head.Length);
            all[all.Length - 1] = (byte)'\n';
            return all;
        }

        // With USBDEL ON the answer goes in pieces of 512 bytes about 20 ms apart.
        static void Send(NetworkStream stream, byte[] answer, bool usbDelay)
        {
            int piece = usbDelay ? 512 : answer.Length;
            for (int sent = 0; sent < answer.Length; sent += piece)
            {
                if (sent > 0) Thread.Sleep(20);
                stream.Write(answer, sent, Math.Min(piece, answer.Length - sent));
            }
        }
    }
}
