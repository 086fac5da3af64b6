using System;
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client.Message;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
	/// <summary>
	/// Type to key. The static constructor in ProtoSerializer.TypeTable.cs replaces this table with the
	/// full one; a type it doesn't list gets a key past 463 on first use.
	/// </summary>
	private static readonly Dictionary<Type, int> knownTypes = new Dictionary<Type, int>();

	/// <summary>
	/// Key to the base-most type of that key, so the hand-on model reads the whole hierarchy.
	/// </summary>
	private static Dictionary<int, Type> _typesByKey;

	private static readonly object _keysLock = new object();

	/// <summary>
	/// The next key for a type that knownTypes doesn't list; past the 0-463 of ProtoSerializer.TypeTable.cs.
	/// </summary>
	private static int _nextKey = 464;

	/// <summary>
	/// protobuf-net's own model; it reads the [ProtoContract] attributes of the types that have no
	/// generated Read/Write here.
	/// </summary>
	private static readonly RuntimeTypeModel _handOn = RuntimeTypeModel.Create();

	/// <summary>
	/// A type's key from knownTypes, or a new key for a [ProtoContract] type it doesn't list; -1
	/// for other types, which TypeModel then treats as lists or plain values.
	/// </summary>
	protected override int GetKeyImpl(Type type)
	{
		lock (_keysLock)
		{
			if (_typesByKey == null)
			{
				_typesByKey = new Dictionary<int, Type>();
				foreach (KeyValuePair<Type, int> pair in knownTypes)
				{
					NoteKey(pair.Key, pair.Value);
				}
			}
			int key;
			if (knownTypes.TryGetValue(type, out key))
			{
				return key;
			}
			if (!_handOn.CanSerializeContractType(type))
			{
				return -1;
			}
			key = _nextKey++;
			knownTypes.Add(type, key);
			NoteKey(type, key);
			return key;
		}
	}

	private static void NoteKey(Type type, int key)
	{
		Type known;
		if (!_typesByKey.TryGetValue(key, out known) || type.IsAssignableFrom(known))
		{
			_typesByKey[key] = type;
		}
	}

	/// <summary>
	/// Writes with 004's generated Write where there is one for exactly this type, else hands on.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		Type type = value.GetType();
		if (type == typeof(IntBean)) Write((IntBean)value, dest);
		else if (type == typeof(IntList)) Write((IntList)value, dest);
		else if (type == typeof(IntToInt)) Write((IntToInt)value, dest);
		else if (type == typeof(IntToServer)) Write((IntToServer)value, dest);
		else if (type == typeof(IntToString)) Write((IntToString)value, dest);
		else if (type == typeof(InvitePostGoalInfo)) Write((InvitePostGoalInfo)value, dest);
		else if (type == typeof(Collection<InvitePostGoalInfo.MechData>)) Write((Collection<InvitePostGoalInfo.MechData>)value, dest);
		else if (type == typeof(InvitePostGoalInfo.MechData)) Write((InvitePostGoalInfo.MechData)value, dest);
		else if (type == typeof(ItemsKeyValuePair)) Write((ItemsKeyValuePair)value, dest);
		else if (type == typeof(LoginErrorMessage)) Write((LoginErrorMessage)value, dest);
		else WriteHandOn(value, dest);
	}

	/// <summary>
	/// Reads into value (or a new instance of the key's type) with 004's generated Read where
	/// there is one, else hands on.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		Type type = value != null ? value.GetType() : TypeOfKey(key);
		if (type == typeof(InboxResponseMessage)) return Read((InboxResponseMessage)value, source);
		if (type == typeof(IntBean)) return Read((IntBean)value, source);
		if (type == typeof(IntList)) return Read((IntList)value, source);
		if (type == typeof(IntToInt)) return Read((IntToInt)value, source);
		if (type == typeof(IntToServer)) return Read((IntToServer)value, source);
		if (type == typeof(IntToString)) return Read((IntToString)value, source);
		if (type == typeof(InvitePostGoalInfo)) return Read((InvitePostGoalInfo)value, source);
		if (type == typeof(Collection<InvitePostGoalInfo.MechData>)) return Read((Collection<InvitePostGoalInfo.MechData>)value, source);
		if (type == typeof(InvitePostGoalInfo.MechData)) return Read((InvitePostGoalInfo.MechData)value, source);
		if (type == typeof(ItemsKeyValuePair)) return Read((ItemsKeyValuePair)value, source);
		if (type == typeof(LoginErrorMessage)) return Read((LoginErrorMessage)value, source);
		return ReadHandOn(value, type, source);
	}

	private static Type TypeOfKey(int key)
	{
		lock (_keysLock)
		{
			return _typesByKey[key];
		}
	}

	/// <summary>
	/// Reads any message of the AbstractMessage hierarchy; the subtype comes from the wire.
	/// </summary>
	private static AbstractMessage Read(AbstractMessage obj, ProtoReader source)
	{
		return (AbstractMessage)ReadHandOn(obj, typeof(AbstractMessage), source);
	}

	private static void Write(NetAddress obj, ProtoWriter dest)
	{
		WriteHandOn(obj, dest);
	}

	private static NetAddress Read(NetAddress obj, ProtoReader source)
	{
		return (NetAddress)ReadHandOn(obj, typeof(NetAddress), source);
	}

	private static void Write(ProposalItemInfoMessage obj, ProtoWriter dest)
	{
		WriteHandOn(obj, dest);
	}

	private static ProposalItemInfoMessage Read(ProposalItemInfoMessage obj, ProtoReader source)
	{
		return (ProposalItemInfoMessage)ReadHandOn(obj, typeof(ProposalItemInfoMessage), source);
	}

	/// <summary>
	/// Lets the hand-on model write the value, then copies its fields into dest, which may be at
	/// the root or inside a sub-item.
	/// </summary>
	private static void WriteHandOn(object value, ProtoWriter dest)
	{
		using (MemoryStream buffer = new MemoryStream())
		{
			_handOn.Serialize(buffer, value);
			buffer.Position = 0;
			using (ProtoReader reader = ProtoReader.Create(buffer, _handOn, null, buffer.Length))
			{
				CopyFields(reader, dest);
			}
		}
	}

	/// <summary>
	/// Copies the fields up to the end of the current message (or sub-item) and lets the hand-on
	/// model read them into value, or into a new instance when value is null.
	/// </summary>
	private static object ReadHandOn(object value, Type type, ProtoReader source)
	{
		using (MemoryStream buffer = new MemoryStream())
		{
			using (ProtoWriter writer = ProtoWriter.Create(buffer, _handOn, null))
			{
				CopyFields(source, writer);
				writer.Close();
			}
			buffer.Position = 0;
			return _handOn.Deserialize(buffer, value, type);
		}
	}

	/// <summary>
	/// Copies every field as it stands on the wire, nested messages and groups included.
	/// </summary>
	private static void CopyFields(ProtoReader source, ProtoWriter dest)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			WireType wireType = source.WireType;
			ProtoWriter.WriteFieldHeader(field, wireType, dest);
			switch (wireType)
			{
			case WireType.Variant:
			case WireType.Fixed64:
				ProtoWriter.WriteInt64(source.ReadInt64(), dest);
				break;
			case WireType.Fixed32:
				ProtoWriter.WriteInt32(source.ReadInt32(), dest);
				break;
			case WireType.String:
				ProtoWriter.WriteBytes(ProtoReader.AppendBytes(null, source), dest);
				break;
			case WireType.StartGroup:
				SubItemToken readToken = ProtoReader.StartSubItem(source);
				SubItemToken writeToken = ProtoWriter.StartSubItem(source, dest);
				CopyFields(source, dest);
				ProtoWriter.EndSubItem(writeToken, dest);
				ProtoReader.EndSubItem(readToken, source);
				break;
			default:
				throw new ProtoException("Unexpected wire-type " + wireType + " for field " + field);
			}
		}
	}
}
