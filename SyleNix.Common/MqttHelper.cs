using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SyleNix.Common
{
    /// <summary>
    /// MQTT 3.1.1 发布（QoS 0）：连接 appSettings 中 MqttHost、MqttPort 的服务器，发布一条消息后断开
    /// </summary>
    public static class MqttHelper
    {
        public static void Publish(string topic, string payload)
        {
            using (TcpClient client = new TcpClient())
            {
                client.ReceiveTimeout = 3000;
                client.SendTimeout = 3000;
                client.Connect(ConfigurationManager.AppSettings["MqttHost"], int.Parse(ConfigurationManager.AppSettings["MqttPort"]));
                NetworkStream stream = client.GetStream();

                List<byte> connect = new List<byte>();
                connect.AddRange(EncodeString("MQTT"));
                // Protocol level 4 means 3.1.1, flags 2 ask for a clean session, and the
                // keep-alive is 60 seconds.
                connect.AddRange(new byte[] { 4, 2, 0, 60 });
                // The random suffix keeps concurrent publishers from sharing a client id.
                connect.AddRange(EncodeString("SyleNix" + Guid.NewGuid().ToString("N").Substring(0, 8)));
                Send(stream, 0x10, connect);

                byte[] connack = StreamTool.ReadExactly(stream, 4);
                // A CONNACK is 0x20, length 2, session flag, then the return code; a nonzero code
                // means refused.
                if (connack[0] != 0x20 || connack[3] != 0)
                {
                    throw new Exception("MQTT 连接被拒绝，返回码 " + connack[3]);
                }

                List<byte> publish = new List<byte>();
                publish.AddRange(EncodeString(topic));
                publish.AddRange(Encoding.UTF8.GetBytes(payload));
                // A QoS 0 PUBLISH has no packet id, so the raw payload follows the topic directly.
                Send(stream, 0x30, publish);
                // DISCONNECT with an empty body closes the session before the socket is dropped.
                Send(stream, 0xE0, new List<byte>());
            }
        }

        private static byte[] EncodeString(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte[] result = new byte[bytes.Length + 2];
            result[0] = (byte)(bytes.Length >> 8);
            result[1] = (byte)bytes.Length;
            bytes.CopyTo(result, 2);
            return result;
        }

        private static void Send(Stream stream, byte type, List<byte> body)
        {
            List<byte> packet = new List<byte> { type };
            int length = body.Count;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                // The remaining length takes 7 bits per byte, with 0x80 marking that more follow.
                // 321 becomes 0xC1 0x02, and 0 becomes 0x00.
                packet.Add(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.AddRange(body);
            stream.Write(packet.ToArray(), 0, packet.Count);
        }
    }
}
