// Stand-in for the PLC that PksInfo/GetRealValue reads: a Modbus TCP device on 127.0.0.1 that answers
// Read Holding Registers (function 3) from the floats given on its command line.
// Usage: ModbusDevice.exe <port> unit:address=value ...   (each float fills address and address+1,
// high word first); a register that was not given answers exception 2, another function exception 1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SyleNix.Common;

namespace ModbusDevice
{
    public static class Program
    {
        private static readonly Dictionary<string, ushort> Registers = new Dictionary<string, ushort>();

        public static void Main(string[] args)
        {
            for (int i = 1; i < args.Length; i++)
            {
                string[] parts = args[i].Split(':', '=');
                int unit = int.Parse(parts[0]);
                int address = int.Parse(parts[1]);
                int bits = BitConverter.ToInt32(BitConverter.GetBytes(float.Parse(parts[2], CultureInfo.InvariantCulture)), 0);
                Registers[unit + ":" + address] = (ushort)(bits >> 16);
                Registers[unit + ":" + (address + 1)] = (ushort)bits;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Modbus device stand-in on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        byte[] header = StreamTool.ReadExactly(stream, 7);
                        byte[] pdu = StreamTool.ReadExactly(stream, ((header[4] << 8) | header[5]) - 1);
                        byte[] answer = Answer(header[6], pdu);
                        byte[] frame = new byte[7 + answer.Length];
                        Array.Copy(header, frame, 4);
                        frame[4] = (byte)((answer.Length + 1) >> 8);
                        frame[5] = (byte)(answer.Length + 1);
                        frame[6] = header[6];
                        answer.CopyTo(frame, 7);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static byte[] Answer(byte unit, byte[] pdu)
        {
            // Unlike a device that follows the Modbus specification, which answers exception 3 for
            // a register quantity outside 1 to 125, this stub checks no quantity: it answers
            // exception 1 only for a function other than 3 or a pdu shorter than five bytes, and
            // otherwise reads as many registers as asked.
            if (pdu[0] != 3 || pdu.Length < 5)
            {
                return new byte[] { (byte)(pdu[0] | 0x80), 1 };
            }
            int start = (pdu[1] << 8) | pdu[2];
            int count = (pdu[3] << 8) | pdu[4];
            byte[] answer = new byte[2 + count * 2];
            answer[0] = 3;
            answer[1] = (byte)(count * 2);
            for (int i = 0; i < count; i++)
            {
                ushort value;
                if (!Registers.TryGetValue(unit + ":" + (start + i), out value))
                {
                    return new byte[] { 0x83, 2 };
                }
                answer[2 + i * 2] = (byte)(value >> 8);
                answer[3 + i * 2] = (byte)value;
            }
            return answer;
        }
    }
}
