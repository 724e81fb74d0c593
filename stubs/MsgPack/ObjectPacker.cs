// Stand-in for msgpack-cli's ObjectPacker: packs and unpacks through MessagePack's contractless resolver.
using System;
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack.Serialization { }

namespace MsgPack
{
	public class ObjectPacker
	{
		private static readonly MessagePackSerializerOptions Options = MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance);

		public byte[] Pack(object o)
		{
			return MessagePackSerializer.Serialize(o.GetType(), o, Options);
		}

		// 壊れたデータは FormatException
		public T Unpack<T>(byte[] buf)
		{
			try {
				return MessagePackSerializer.Deserialize<T>(buf, Options);
			} catch (MessagePackSerializationException e) {
				throw new FormatException(e.Message, e);
			}
		}
	}
}
