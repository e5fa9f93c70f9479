using System;
using System.Configuration;
using System.Net.Sockets;
using System.Threading;

namespace SyleNix.Common
{
    /// <summary>
    /// Modbus TCP 读取：功能码 3 读两个保持寄存器（高字在前，大端）组成浮点数；设备地址在 appSettings 的 ModbusHost、ModbusPort
    /// </summary>
    public static class ModbusTool
    {
        private static int transactionId;

        public static float ReadFloat2(string address, int type)
        {
            ushort start = ushort.Parse(address);
            // The cast keeps the low 16 bits, so ids wrap after 65535.
            ushort id = (ushort)Interlocked.Increment(ref transactionId);
            using (TcpClient client = new TcpClient())
            {
                client.ReceiveTimeout = 3000;
                client.SendTimeout = 3000;
                client.Connect(ConfigurationManager.AppSettings["ModbusHost"], int.Parse(ConfigurationManager.AppSettings["ModbusPort"]));
                NetworkStream stream = client.GetStream();
                // Transaction id, protocol 0, length 6 (unit plus five PDU bytes), unit taken from
                // type, function 3, start address, and a quantity of 2 registers.
                byte[] request = { (byte)(id >> 8), (byte)id, 0, 0, 0, 6, (byte)type, 3, (byte)(start >> 8), (byte)start, 0, 2 };
                stream.Write(request, 0, request.Length);

                byte[] header = StreamTool.ReadExactly(stream, 7);
                // Header bytes 4 and 5 count the unit id plus the PDU, so the PDU is one byte
                // shorter.
                byte[] pdu = StreamTool.ReadExactly(stream, ((header[4] << 8) | header[5]) - 1);
                // An exception reply sets the high bit of the function code, and the next byte
                // holds the exception code.
                if ((pdu[0] & 0x80) != 0)
                {
                    throw new Exception("Modbus 读取地址 " + address + " 失败，异常码 " + pdu[1]);
                }
                if (pdu.Length < 6 || pdu[1] != 4)
                {
                    throw new Exception("Modbus 读取地址 " + address + " 的应答长度不对");
                }
                int bits = (pdu[2] << 24) | (pdu[3] << 16) | (pdu[4] << 8) | pdu[5];
                // Reinterprets the 32 bits as an IEEE float; 0x3F800000 gives 1.0.
                return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
            }
        }
    }
}
