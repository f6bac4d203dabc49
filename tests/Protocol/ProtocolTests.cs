/*
 * Serializes a Gac2GasTestRpc1 with protobuf-net and reads it back, checking that every field
 * survives the round trip. It then walks the raw bytes field by field to check each tag and its
 * wire type.
 */
using System.Collections.Generic;
using System.IO;
using GameEngine.NetWork.TCP;
using ProtoBuf;
using Xunit;

namespace Tests.Protocol
{
    public class ProtocolTests
    {
        [Fact]
        public void TestRpc1RoundTripsWithTheWireTypesItsAttributesName()
        {
            var sent = new Gac2GasTestRpc1 { id = -7, user = "tom", pass = "pw", age = 12.5f, adult = true };
            var stream = new MemoryStream();
            Serializer.Serialize(stream, sent);
            byte[] bytes = stream.ToArray();

            var back = Serializer.Deserialize<Gac2GasTestRpc1>(new MemoryStream(bytes));
            Assert.Equal(new object[] { -7, "tom", "pw", 12.5f, true },
                new object[] { back.id, back.user, back.pass, back.age, back.adult });

            // tag -> wire type, read off the bytes: id varint (a negative int takes ten bytes), age fixed32
            var tags = new List<(int, int)>();
            int i = 0;
            while (i < bytes.Length)
            {
                // Each key fits one byte because every tag is below 16; key = tag << 3 | wire, so
                // 0x25 (37) gives tag 4 and wire 5.
                int key = bytes[i++];
                int tag = key >> 3, wire = key & 7;
                tags.Add((tag, wire));
                // For a varint, the loop counts bytes whose high bit is set; an int of −7 is
                // sign-extended to 64 bits and takes ten bytes, nine of them with the high bit
                // set, hence 9.
                if (wire == 0) { int n = 0; while ((bytes[i++] & 0x80) != 0) n++; if (tag == 1) Assert.Equal(9, n); }
                else if (wire == 5) i += 4;
                else if (wire == 2) i += 1 + bytes[i];
            }
            // Fields must appear in tag order 1 to 5, with these wire types.
            Assert.Equal(new List<(int, int)> { (1, 0), (2, 2), (3, 2), (4, 5), (5, 0) }, tags);
        }
    }
}
