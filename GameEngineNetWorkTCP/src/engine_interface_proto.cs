/*
 * Declares message types for protobuf-net. Each class is a ProtoContract whose properties map to
 * numbered protobuf fields, so a serializer can turn an instance into bytes and back. The classes
 * have no logic beyond storing fields. Their tag numbers, data formats and required flags fix the
 * byte layout, and both ends of a connection must share that layout. Each class also keeps an
 * extension object, which protobuf-net uses to hold fields it does not recognise so that they
 * survive a read followed by a re-write.
 */
using System;
using ProtoBuf;
using GameEngine;
using GameEngine.NetWork.TCP;

namespace GameEngine.NetWork.TCP 
{
	/// <summary>
	/// Gas2GacTestRpc1 below uses the same five tags and formats, so bytes written from one of the
	/// two classes deserialize as the other.
	/// </summary>
	[Serializable, ProtoContract(Name="Gac2GasTestRpc1")]
	public class Gac2GasTestRpc1 : IExtensible
	{

		public Gac2GasTestRpc1() {}
				
		private int _id;
		/// <summary>
		/// Tag 1 is the field's identity on the wire, and renumbering it breaks compatibility with
		/// peers. TwosComplement writes a plain varint, so 5 takes one byte but any negative value
		/// takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _user;
		/// <summary>
		/// With IsRequired set, protobuf-net writes the field even when it holds its default value,
		/// and reading fails if the field is absent.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name="user", DataFormat = DataFormat.Default)]
		public string user
		{
			get { return _user; }
			set { _user = value; }
		}
		private string _pass;
		[ProtoMember(3, IsRequired = true, Name="pass", DataFormat = DataFormat.Default)]
		public string pass
		{
			get { return _pass; }
			set { _pass = value; }
		}
		private float _age;
		/// <summary>
		/// FixedSize stores the float as four bytes after its tag, whatever its value.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name="age", DataFormat = DataFormat.FixedSize)]
		public float age
		{
			get { return _age; }
			set { _age = value; }
		}
		private bool _adult;
		[ProtoMember(5, IsRequired = true, Name="adult", DataFormat = DataFormat.Default)]
		public bool adult
		{
			get { return _adult; }
			set { _adult = value; }
		}
		/// <summary>
		/// Created only when GetExtensionObject is called with createIfMissing true; otherwise it
		/// can stay null.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace GameEngine.NetWork.TCP
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Gac2GasPingServer")]
    public class Gac2GasPingServer : global::ProtoBuf.IExtensible
    {

        public Gac2GasPingServer() {}

        /// <summary>
        /// Starting at "" matches the DefaultValue below, so an omitted field leaves ping as ""
        /// rather than null.
        /// </summary>
        private string _ping = "";
        /// <summary>
        /// The field is optional with default "", so an empty ping is not written at all and such a
        /// message serializes to zero bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ping", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ping
        {
            get { return _ping; }
            set { _ping = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

namespace GameEngine.NetWork.TCP
{
	/// <summary>
	/// The class has no fields, so it serializes to zero bytes and the message carries meaning only
	/// through its type.
	/// </summary>
	[Serializable, ProtoContract(Name="Gac2GasGC_Tell_BeTesting")]
	public class Gac2GasGC_Tell_BeTesting : IExtensible
	{

		public Gac2GasGC_Tell_BeTesting() {}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace GameEngine.NetWork.TCP
{
	[Serializable, ProtoContract(Name="Gas2GacTestRpc1")]
	public class Gas2GacTestRpc1 : IExtensible
	{

		public Gas2GacTestRpc1() {}
				
		private int _id;
		[ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _user;
		[ProtoMember(2, IsRequired = true, Name="user", DataFormat = DataFormat.Default)]
		public string user
		{
			get { return _user; }
			set { _user = value; }
		}
		private string _pass;
		[ProtoMember(3, IsRequired = true, Name="pass", DataFormat = DataFormat.Default)]
		public string pass
		{
			get { return _pass; }
			set { _pass = value; }
		}
		private float _age;
		[ProtoMember(4, IsRequired = true, Name="age", DataFormat = DataFormat.FixedSize)]
		public float age
		{
			get { return _age; }
			set { _age = value; }
		}
		private bool _adult;
		[ProtoMember(5, IsRequired = true, Name="adult", DataFormat = DataFormat.Default)]
		public bool adult
		{
			get { return _adult; }
			set { _adult = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace GameEngine.NetWork.TCP
{
	[Serializable, ProtoContract(Name="Gas2GacSetPingTime")]
	public class Gas2GacSetPingTime : IExtensible
	{

		public Gas2GacSetPingTime() {}
				
		private float _time;
		/// <summary>
		/// Required and fixed-size, so every instance of this message is written as one tag byte
		/// plus four bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="time", DataFormat = DataFormat.FixedSize)]
		public float time
		{
			get { return _time; }
			set { _time = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

namespace GameEngine.NetWork.TCP
{
	[Serializable, ProtoContract(Name="CGas2GacGC_Tell_Error")]
	public class CGas2GacGC_Tell_Error : IExtensible
	{

		public CGas2GacGC_Tell_Error() {}
				
		private string _strError;
		/// <summary>
		/// Required, so a reader rejects bytes that lack tag 1.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="strError", DataFormat = DataFormat.Default)]
		public string strError
		{
			get { return _strError; }
			set { _strError = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}


namespace GameEngine.NetWork.TCP
{
	[Serializable, ProtoContract(Name="ShellRpcCmd")]
	public class ShellRpcCmd : IExtensible
	{

		public ShellRpcCmd() {}
				
		private byte[] _message;
		/// <summary>
		/// The array is written as a length-delimited field. A three-byte array becomes one tag
		/// byte, a length byte of 3, and then the three bytes themselves.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="message", DataFormat = DataFormat.Default)]
		public byte[] message
		{
			get { return _message; }
			set { _message = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
