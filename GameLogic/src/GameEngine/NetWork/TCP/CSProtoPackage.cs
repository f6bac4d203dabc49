// Frame of one core message on the socket, both ways:
//   int32 LE   length N of the protobuf body (not counting this 6-byte head)
//   ushort LE  message id (CSConvertMsgId)
//   N bytes    the message, protobuf-encoded (protobuf-net)
using System;
using System.IO;
using ProtoBuf;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Frames core messages for the socket (PackMessage, UnpackMessage) and hands received ones to
    /// their handler (OnRecvMessage). The framing methods keep no state, so any thread, and a
    /// server speaking the same protocol, may use them.
    /// </summary>
    public class CSProtoPackage
    {
        public const int HEAD_SIZE = 6;

        private static CSProtoPackage ms_instance = new CSProtoPackage();

        public static CSProtoPackage f_instance
        {
            get { return ms_instance; }
        }

        /// <summary>
        /// The whole frame of the message.
        /// </summary>
        public byte[] PackMessage<T>(T cmd)
        {
            ushort uId = CSConvertMsgId.f_instance.GetMsgId(cmd.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                // An empty message has no body bytes, so the head is reserved by length.
                stream.SetLength(HEAD_SIZE);
                stream.Position = HEAD_SIZE;
                Serializer.NonGeneric.Serialize(stream, cmd);
                int uBodyLen = (int)stream.Length - HEAD_SIZE;

                byte[] bytes = stream.ToArray();
                WriteHead(bytes, uBodyLen, uId);
                return bytes;
            }
        }

        /// <summary>
        /// Reads one frame from buffer[offset, offset + count). Returns the bytes the frame takes,
        /// or 0 when the frame is not complete yet (msg is then null). Throws on an unknown id, a
        /// negative length or a body protobuf cannot read.
        /// </summary>
        public static int UnpackMessage(byte[] buffer, int offset, int count, out object msg)
        {
            msg = null;
            if (count < HEAD_SIZE)
            {
                return 0;
            }

            int uBodyLen = buffer[offset] | (buffer[offset + 1] << 8) | (buffer[offset + 2] << 16) | (buffer[offset + 3] << 24);
            ushort uId = (ushort)(buffer[offset + 4] | (buffer[offset + 5] << 8));
            if (uBodyLen < 0)
            {
                throw new InvalidDataException("消息长度错误：" + uBodyLen);
            }
            if (count - HEAD_SIZE < uBodyLen)
            {
                return 0;
            }

            Type msgType = CSConvertMsgId.f_instance.GetMsgType(uId);
            if (msgType == null)
            {
                throw new InvalidDataException("未知的消息id：" + uId);
            }

            using (MemoryStream stream = new MemoryStream(buffer, offset + HEAD_SIZE, uBodyLen, false))
            {
                msg = Serializer.NonGeneric.Deserialize(msgType, stream);
            }
            return HEAD_SIZE + uBodyLen;
        }

        /// <summary>
        /// Runs the handler bound to the message name (see CSServerCoreCmd). Main thread.
        /// </summary>
        public void OnRecvMessage(object cmd, string sCmdName, ushort eConnID)
        {
            CSServerCoreCmd.f_Inst.DoCoreCmd(sCmdName, eConnID, cmd);
        }

        private static void WriteHead(byte[] bytes, int uBodyLen, ushort uId)
        {
            bytes[0] = (byte)uBodyLen;
            bytes[1] = (byte)(uBodyLen >> 8);
            bytes[2] = (byte)(uBodyLen >> 16);
            bytes[3] = (byte)(uBodyLen >> 24);
            bytes[4] = (byte)uId;
            bytes[5] = (byte)(uId >> 8);
        }
    }
}
