/*
 * Converts client message objects to and from the protocol-buffer wire format using protobuf-net's
 * ProtoReader and ProtoWriter, with a Read overload for every message type shown and a Write
 * overload for most of them. Each Write first rejects any runtime subclass, then emits the fields
 * that hold a value in ascending field-number order, and wraps every nested message or list item
 * in StartSubItem/EndSubItem so it gets a length prefix. Each Read loops over field headers until
 * the current message or sub-message ends. It creates and registers the target object with
 * NoteObject the first time it needs one, skips field numbers it does not know, and merges into an
 * object passed in by the caller. Nested values are decoded by calling the matching Read overload,
 * so one message recurses through the same set of methods.
 */
using System;
using Meta=ProtoBuf.Meta;
using BattleMechs.Client.Message;
using ProtoBuf;
using System.Collections.Generic;

public sealed partial class ProtoSerializer : Meta::TypeModel 
{
    /// <summary>
    /// Decodes an InboxResponseMessage, filling the given object or a new one; fields 1–8, 10 and
    /// 11 are scalars and field 9 is a repeated sub-message list.
    /// </summary>
    private static BattleMechs.Client.Message.InboxResponseMessage Read(BattleMechs.Client.Message.InboxResponseMessage obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		// ReadFieldHeader returns zero or less when the current message or the enclosing
		// sub-item's length is used up, which ends the loop; any field number may arrive in any
		// order and repeats simply overwrite the earlier scalar.
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				// The target is created lazily and passed to NoteObject before any field is
				// assigned, so a caller-supplied obj is merged into rather than replaced.
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				// Fields 1, 2, 3, 5, 6, 10 and 11 are read as 32-bit varints, while fields 4, 7
				// and 8 use ReadInt64; the read width must match the long or int type of the
				// member it is stored in.
				int i_hardDiff_2 = source.ReadInt32();
				
				obj.hardDiff = i_hardDiff_2; 
				continue;
			case 2:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_softDiff_4 = source.ReadInt32();
				
				obj.softDiff = i_softDiff_4; 
				continue;
			case 3:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_hard_6 = source.ReadInt32();
				
				obj.hard = i_hard_6; 
				continue;
			case 4:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				// soft is read as a 64-bit value, unlike softDiff in field 2 which is 32-bit.
				long i_soft_8 = source.ReadInt64();
				
				obj.soft = i_soft_8; 
				continue;
			case 5:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_rpDiff_10 = source.ReadInt32();
				
				obj.rpDiff = i_rpDiff_10; 
				continue;
			case 6:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_rp_12 = source.ReadInt32();
				
				obj.rp = i_rp_12; 
				continue;
			case 7:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				long i_premiumDiff_14 = source.ReadInt64();
				
				obj.premiumDiff = i_premiumDiff_14; 
				continue;
			case 8:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				long i_premium_16 = source.ReadInt64();
				
				obj.premium = i_premium_16; 
				continue;
			case 9:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				// Items are appended to the existing addedItems collection when there is one;
				// otherwise a fresh collection is built and attached only after the loop.
				BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.IdWithType> tmp_addedItems_18 = obj.addedItems;
				BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.IdWithType> tmpOrig_addedItems_18 = tmp_addedItems_18;
				if (tmp_addedItems_18 == null) { tmp_addedItems_18 = new BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.IdWithType>(); }
				// Remembers the field number so the do/while loop keeps consuming consecutive
				// entries of field 9; TryReadFieldHeader consumes the next header only when it
				// matches this number.
				int field = source.FieldNumber;
				do {
					BattleMechs.Client.Message.IdWithType tmp_addedItems_18_item;
					// Each list entry is a length-delimited sub-message, so StartSubItem limits
					// the nested Read to that entry's bytes and EndSubItem moves past them.
					SubItemToken token_addedItems_18 = ProtoReader.StartSubItem(source);
					// The entry is decoded through the AbstractMessage overload and then cast; if
					// that call returns an object that is not an IdWithType, the cast throws
					// InvalidCastException.
					tmp_addedItems_18_item = (BattleMechs.Client.Message.IdWithType)Read((BattleMechs.Client.Message.AbstractMessage)null, source);
					ProtoReader.EndSubItem(token_addedItems_18, source);
					tmp_addedItems_18.Add(tmp_addedItems_18_item);
				} while (source.TryReadFieldHeader(field));
				// When the collection already existed, items were added in place, so the reference
				// is cleared to skip reassignment; only a newly created collection is stored on
				// obj.
				tmp_addedItems_18 = tmpOrig_addedItems_18==tmp_addedItems_18?null:tmp_addedItems_18;
				if (tmp_addedItems_18 != null) { obj.addedItems = tmp_addedItems_18; }
				
				continue;
			case 10:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_influence_20 = source.ReadInt32();
				
				obj.influence = i_influence_20; 
				continue;
			case 11:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_influenceDiff_22 = source.ReadInt32();
				
				obj.influenceDiff = i_influenceDiff_22; 
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				// Unknown field numbers are skipped according to their wire type, so fields this
				// reader does not know do not break decoding.
				source.SkipField();
				continue;
}
		}
		// An input with no fields at all still yields an empty, registered instance, so this
		// method never returns null.
		if (obj == null) { BattleMechs.Client.Message.InboxResponseMessage tmp = new BattleMechs.Client.Message.InboxResponseMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes an IntBean as one optional varint in field 1.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.IntBean obj, ProtoBuf.ProtoWriter dest)
	{
		// Only the exact IntBean type is accepted; a subclass instance throws through
		// ThrowUnexpectedSubtype instead of being written with missing data.
		if(obj.GetType() != typeof(BattleMechs.Client.Message.IntBean))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.IntBean), obj.GetType()); 
		}
		int val_value_24;
		val_value_24 = obj.value;
		// A zero value is not written at all, so a reader sees the field absent and keeps whatever
		// value the object it builds already holds.
		if (val_value_24 != default(int))
		{
			ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(val_value_24, dest);
		}
	}


	/// <summary>
	/// Decodes an IntBean; a repeated field 1 leaves the last value read.
	/// </summary>
	private static BattleMechs.Client.Message.IntBean Read(BattleMechs.Client.Message.IntBean obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.IntBean tmp = new BattleMechs.Client.Message.IntBean(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_value_27 = source.ReadInt32();
				
				obj.value = i_value_27; 
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.IntBean tmp = new BattleMechs.Client.Message.IntBean(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.IntBean tmp = new BattleMechs.Client.Message.IntBean(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes each element of ints as its own field-1 varint, unpacked; a null or empty array
	/// writes nothing.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.IntList obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.IntList))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.IntList), obj.GetType()); 
		}
		int[] val_ints_29;
		val_ints_29 = obj.ints;
		if (val_ints_29 != null)
		{
			// Unlike scalar fields, elements equal to zero are still written, so element count and
			// positions survive a round trip.
			foreach (int val_i_30 in val_ints_29)
			{
				ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(val_i_30, dest);
			}
		}
	}


	/// <summary>
	/// Decodes an IntList, appending the values read to any ints array already on the object rather
	/// than replacing it.
	/// </summary>
	private static BattleMechs.Client.Message.IntList Read(BattleMechs.Client.Message.IntList obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.IntList tmp = new BattleMechs.Client.Message.IntList(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				// The existing array is kept so the new values can be appended after it.
				int[] val_ints_34 = obj.ints;
				int[] tmp_ints_2;
				// The values of one run of field 1 are collected in a list first, because the
				// final array size is not known until the run ends.
				System.Collections.Generic.List<int> local_list_ints_35 = new System.Collections.Generic.List<int>();
				int local_field_ints_36;
				// Accepts both encodings of a repeated int: one header per value (unpacked), or a
				// single length-delimited block holding many varints (packed).
				if(source.WireType != ProtoBuf.WireType.String)
				{
					// In the unpacked form, consecutive headers with the same field number are
					// consumed, and the loop stops at the first header for a different field.
					local_field_ints_36 = source.FieldNumber;
					do
					{
						int local_item_ints_37 = source.ReadInt32();
						local_list_ints_35.Add(local_item_ints_37);
					}
					while(source.TryReadFieldHeader(local_field_ints_36));
				}
				else
				{
					SubItemToken local_token_ints_38 = ProtoReader.StartSubItem(source);
					// In the packed form, values are read until the block's length is exhausted.
					while(ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
					{
						int local_item_ints_39 = source.ReadInt32();
						local_list_ints_35.Add(local_item_ints_39);
					}
					
					ProtoReader.EndSubItem(local_token_ints_38, source);
				}
				
				// The variable that held the field number is reused here as the copy offset, equal
				// to the old array's length.
				int val_1 = (val_ints_34 == null) ? (0) : (val_ints_34.Length);
				local_field_ints_36 = val_1;
				// For example, an existing array of [4, 9] plus three values read gives a new
				// array of length 5, with the old values at indices 0–1 and the new ones at 2–4.
				tmp_ints_2 = new int[val_1 + local_list_ints_35.Count];
				if(local_field_ints_36 != 0)
				{
						// Skipped when there was no previous array or it was empty, so a null
						// array is never dereferenced.
						val_ints_34.CopyTo(tmp_ints_2, 0);
				}
				
				local_list_ints_35.CopyTo(tmp_ints_2, local_field_ints_36);
				if (tmp_ints_2 != null)
				{
					obj.ints = tmp_ints_2;
				}
				
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.IntList tmp = new BattleMechs.Client.Message.IntList(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.IntList tmp = new BattleMechs.Client.Message.IntList(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes an IntToInt pair as key in field 1 and value in field 2, each omitted when zero.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.IntToInt obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.IntToInt))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.IntToInt), obj.GetType()); 
		}
		int val_key_41;
		val_key_41 = obj.key;
		if (val_key_41 != default(int))
		{
			ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(val_key_41, dest);
		}
		int val_value_44;
		val_value_44 = obj.value;
		if (val_value_44 != default(int))
		{
			ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(val_value_44, dest);
		}
	}


	/// <summary>
	/// Decodes an IntToInt; either field may be absent, leaving that member as the new object holds
	/// it.
	/// </summary>
	private static BattleMechs.Client.Message.IntToInt Read(BattleMechs.Client.Message.IntToInt obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.IntToInt tmp = new BattleMechs.Client.Message.IntToInt(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_key_47 = source.ReadInt32();
				
				obj.key = i_key_47; 
				continue;
			case 2:
				if (obj == null) { BattleMechs.Client.Message.IntToInt tmp = new BattleMechs.Client.Message.IntToInt(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_value_49 = source.ReadInt32();
				
				obj.value = i_value_49; 
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.IntToInt tmp = new BattleMechs.Client.Message.IntToInt(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.IntToInt tmp = new BattleMechs.Client.Message.IntToInt(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes an IntToServer: an int key in field 1 and, when present, a NetAddress sub-message in
	/// field 2.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.IntToServer obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.IntToServer))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.IntToServer), obj.GetType()); 
		}
		int val_key_51;
		val_key_51 = obj.key;
		if (val_key_51 != default(int))
		{
			ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(val_key_51, dest);
		}
		BattleMechs.Client.Message.NetAddress val_value_53;
		val_value_53 = obj.value;
		// A null address writes nothing, so after reading, the value stays as it is on the target
		// object.
		if (val_value_53 != null)
		{
			ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			// StartSubItem and EndSubItem bracket the nested write so the NetAddress bytes get a
			// length prefix; the token must be passed back to EndSubItem for the prefix to be
			// completed.
			SubItemToken val_234 = ProtoWriter.StartSubItem(val_value_53, dest);
			Write((BattleMechs.Client.Message.NetAddress)val_value_53, dest);
			ProtoWriter.EndSubItem(val_234, dest);
		}
	}


	/// <summary>
	/// Decodes an IntToServer; a NetAddress in field 2 is merged into any value already on the
	/// object.
	/// </summary>
	private static BattleMechs.Client.Message.IntToServer Read(BattleMechs.Client.Message.IntToServer obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.IntToServer tmp = new BattleMechs.Client.Message.IntToServer(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_key_56 = source.ReadInt32();
				
				obj.key = i_key_56; 
				continue;
			case 2:
				if (obj == null) { BattleMechs.Client.Message.IntToServer tmp = new BattleMechs.Client.Message.IntToServer(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				// The current value is passed into the nested Read so that a second occurrence of
				// field 2 merges into the first rather than discarding it.
				BattleMechs.Client.Message.NetAddress tmp_value_58 = obj.value;
				SubItemToken token_value_58 = ProtoReader.StartSubItem(source);
				tmp_value_58 = Read((BattleMechs.Client.Message.NetAddress)tmp_value_58, source);
				ProtoReader.EndSubItem(token_value_58, source);
				// Only a non-null result replaces the stored address.
				if(tmp_value_58 != null)
				{
					obj.value = tmp_value_58;
				}
				
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.IntToServer tmp = new BattleMechs.Client.Message.IntToServer(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.IntToServer tmp = new BattleMechs.Client.Message.IntToServer(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes an IntToString: an int key in field 1 and a string in field 2, the string omitted
	/// only when null, so an empty string is still written.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.IntToString obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.IntToString))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.IntToString), obj.GetType()); 
		}
		int val_key_59;
		val_key_59 = obj.key;
		if (val_key_59 != default(int))
		{
			ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(val_key_59, dest);
		}
		string val_value_62;
		val_value_62 = obj.value;
		if (val_value_62 != null)
		{
			ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(val_value_62, dest);
		}
	}


	/// <summary>
	/// Decodes an IntToString, assigning key and value as their fields arrive.
	/// </summary>
	private static BattleMechs.Client.Message.IntToString Read(BattleMechs.Client.Message.IntToString obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.IntToString tmp = new BattleMechs.Client.Message.IntToString(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				int i_key_65 = source.ReadInt32();
				
				obj.key = i_key_65; 
				continue;
			case 2:
				if (obj == null) { BattleMechs.Client.Message.IntToString tmp = new BattleMechs.Client.Message.IntToString(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				string s_value_67 = source.ReadString();
				
				// Only a non-null string replaces the existing value.
				if (s_value_67 != null)
				{
					obj.value = s_value_67;
				}
				
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.IntToString tmp = new BattleMechs.Client.Message.IntToString(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.IntToString tmp = new BattleMechs.Client.Message.IntToString(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes an InvitePostGoalInfo as a repeated field 1, one length-delimited MechData
	/// sub-message per entry.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.InvitePostGoalInfo obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.InvitePostGoalInfo))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.InvitePostGoalInfo), obj.GetType()); 
		}
		BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> val_mechs_69;
		val_mechs_69 = obj.mechs;
		if (val_mechs_69 != null)
		{
			BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> val_235;
			val_235 = val_mechs_69;
			// The collection is iterated through an explicit cast to List<MechData>; entries are
			// written in list order, and a null collection writes nothing.
			foreach (BattleMechs.Client.Message.InvitePostGoalInfo.MechData val_1 in (System.Collections.Generic.List<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>)val_235)
			{
				ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				SubItemToken val_237 = ProtoWriter.StartSubItem(val_1, dest);
				Write(val_1, dest);
				ProtoWriter.EndSubItem(val_237, dest);
			}
		}
	}


	/// <summary>
	/// Decodes an InvitePostGoalInfo, appending MechData entries to the mechs collection.
	/// </summary>
	private static BattleMechs.Client.Message.InvitePostGoalInfo Read(BattleMechs.Client.Message.InvitePostGoalInfo obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.InvitePostGoalInfo tmp = new BattleMechs.Client.Message.InvitePostGoalInfo(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				// Follows the same pattern as addedItems above: an existing collection is appended
				// to in place, and a new one is attached only when none existed.
				BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> tmp_mechs_72 = obj.mechs;
				BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> tmpOrig_mechs_72 = tmp_mechs_72;
				if (tmp_mechs_72 == null) { tmp_mechs_72 = new BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>(); }
				int field = source.FieldNumber;
				do {
					BattleMechs.Client.Message.InvitePostGoalInfo.MechData tmp_mechs_72_item;
					SubItemToken token_mechs_72 = ProtoReader.StartSubItem(source);
					// Each entry is decoded into a new MechData, because null is passed rather
					// than an existing item.
					tmp_mechs_72_item = Read((BattleMechs.Client.Message.InvitePostGoalInfo.MechData)null, source);
					ProtoReader.EndSubItem(token_mechs_72, source);
					tmp_mechs_72.Add(tmp_mechs_72_item);
				} while (source.TryReadFieldHeader(field));
				tmp_mechs_72 = tmpOrig_mechs_72==tmp_mechs_72?null:tmp_mechs_72;
				if (tmp_mechs_72 != null) { obj.mechs = tmp_mechs_72; }
				
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.InvitePostGoalInfo tmp = new BattleMechs.Client.Message.InvitePostGoalInfo(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.InvitePostGoalInfo tmp = new BattleMechs.Client.Message.InvitePostGoalInfo(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes a bare MechData collection as repeated field-1 sub-messages, the same layout
	/// InvitePostGoalInfo uses for its mechs field.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> obj, ProtoBuf.ProtoWriter dest)
	{
		// Only the exact collection type is accepted; a derived collection type throws.
		if(obj.GetType() != typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>), obj.GetType()); 
		}
		foreach (BattleMechs.Client.Message.InvitePostGoalInfo.MechData val_2 in (System.Collections.Generic.List<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>)obj)
		{
			ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			SubItemToken val_239 = ProtoWriter.StartSubItem(val_2, dest);
			Write(val_2, dest);
			ProtoWriter.EndSubItem(val_239, dest);
		}
	}


	/// <summary>
	/// Decodes a bare MechData collection, appending every field-1 entry to the given collection or
	/// to a new one.
	/// </summary>
	private static BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> Read(BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				// The collection is created and registered on the first field 1, so items
				// accumulate into one instance even across several separated runs of field 1.
				if (obj == null) { BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> tmp = new BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				if (obj == null) { obj = new BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>(); }
				// Consecutive field-1 headers are consumed in one pass; the outer loop picks up
				// any later run.
				int field = source.FieldNumber;
				do {
					BattleMechs.Client.Message.InvitePostGoalInfo.MechData item;
					SubItemToken token = ProtoReader.StartSubItem(source);
					item = Read((BattleMechs.Client.Message.InvitePostGoalInfo.MechData)null, source);
					ProtoReader.EndSubItem(token, source);
					obj.Add(item);
				} while (source.TryReadFieldHeader(field));
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> tmp = new BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		// An input with no entries yields an empty collection, not null.
		if (obj == null) { BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData> tmp = new BattleMechs.Client.Message.Collection<BattleMechs.Client.Message.InvitePostGoalInfo.MechData>(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes a MechData with typeId in field 1 and localizationKey in field 2, each written only
	/// when non-null.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.InvitePostGoalInfo.MechData obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.InvitePostGoalInfo.MechData))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.InvitePostGoalInfo.MechData), obj.GetType()); 
		}
		string val_typeId_74;
		val_typeId_74 = obj.typeId;
		if (val_typeId_74 != null)
		{
			ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(val_typeId_74, dest);
		}
		string val_localizationKey_77;
		val_localizationKey_77 = obj.localizationKey;
		if (val_localizationKey_77 != null)
		{
			ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(val_localizationKey_77, dest);
		}
	}


	/// <summary>
	/// Decodes a MechData; each string is assigned only when ReadString returns non-null, otherwise
	/// the member is left as it was.
	/// </summary>
	private static BattleMechs.Client.Message.InvitePostGoalInfo.MechData Read(BattleMechs.Client.Message.InvitePostGoalInfo.MechData obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.InvitePostGoalInfo.MechData tmp = new BattleMechs.Client.Message.InvitePostGoalInfo.MechData(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				string s_typeId_80 = source.ReadString();
				
				if (s_typeId_80 != null)
				{
					obj.typeId = s_typeId_80;
				}
				
				continue;
			case 2:
				if (obj == null) { BattleMechs.Client.Message.InvitePostGoalInfo.MechData tmp = new BattleMechs.Client.Message.InvitePostGoalInfo.MechData(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				string s_localizationKey_82 = source.ReadString();
				
				if (s_localizationKey_82 != null)
				{
					obj.localizationKey = s_localizationKey_82;
				}
				
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.InvitePostGoalInfo.MechData tmp = new BattleMechs.Client.Message.InvitePostGoalInfo.MechData(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.InvitePostGoalInfo.MechData tmp = new BattleMechs.Client.Message.InvitePostGoalInfo.MechData(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// Encodes an ItemsKeyValuePair: a string key in field 1 and a ProposalItemInfoMessage
	/// sub-message in field 2, each omitted when null.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.ItemsKeyValuePair obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.ItemsKeyValuePair))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.ItemsKeyValuePair), obj.GetType()); 
		}
		string val_key_84;
		val_key_84 = obj.key;
		if (val_key_84 != null)
		{
			ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			ProtoWriter.WriteString(val_key_84, dest);
		}
		BattleMechs.Client.Message.ProposalItemInfoMessage val_value_87;
		val_value_87 = obj.value;
		if (val_value_87 != null)
		{
			ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			// The nested message is length-prefixed through the sub-item token so the reader can
			// find where it ends.
			SubItemToken val_241 = ProtoWriter.StartSubItem(val_value_87, dest);
			Write((BattleMechs.Client.Message.ProposalItemInfoMessage)val_value_87, dest);
			ProtoWriter.EndSubItem(val_241, dest);
		}
	}


	/// <summary>
	/// Decodes an ItemsKeyValuePair, merging a repeated field 2 into the existing value.
	/// </summary>
	private static BattleMechs.Client.Message.ItemsKeyValuePair Read(BattleMechs.Client.Message.ItemsKeyValuePair obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (obj == null) { BattleMechs.Client.Message.ItemsKeyValuePair tmp = new BattleMechs.Client.Message.ItemsKeyValuePair(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				string s_key_91 = source.ReadString();
				
				if (s_key_91 != null)
				{
					obj.key = s_key_91;
				}
				
				continue;
			case 2:
				if (obj == null) { BattleMechs.Client.Message.ItemsKeyValuePair tmp = new BattleMechs.Client.Message.ItemsKeyValuePair(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				
				// The existing value is handed to the nested Read so that its fields are merged
				// rather than replaced.
				BattleMechs.Client.Message.ProposalItemInfoMessage tmp_value_93 = obj.value;
				SubItemToken token_value_93 = ProtoReader.StartSubItem(source);
				tmp_value_93 = Read((BattleMechs.Client.Message.ProposalItemInfoMessage)tmp_value_93, source);
				ProtoReader.EndSubItem(token_value_93, source);
				if(tmp_value_93 != null)
				{
					obj.value = tmp_value_93;
				}
				
				continue;
			default:
				if (obj == null) { BattleMechs.Client.Message.ItemsKeyValuePair tmp = new BattleMechs.Client.Message.ItemsKeyValuePair(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		if (obj == null) { BattleMechs.Client.Message.ItemsKeyValuePair tmp = new BattleMechs.Client.Message.ItemsKeyValuePair(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}


	/// <summary>
	/// LoginErrorMessage carries no fields, so writing it only checks the exact type and emits
	/// nothing.
	/// </summary>
	private static void Write(BattleMechs.Client.Message.LoginErrorMessage obj, ProtoBuf.ProtoWriter dest)
	{
		if(obj.GetType() != typeof(BattleMechs.Client.Message.LoginErrorMessage))
		{
			Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BattleMechs.Client.Message.LoginErrorMessage), obj.GetType()); 
		}
	}


	/// <summary>
	/// Decodes a LoginErrorMessage by skipping every field present; the result is always a new or
	/// caller-supplied instance with nothing assigned.
	/// </summary>
	private static BattleMechs.Client.Message.LoginErrorMessage Read(BattleMechs.Client.Message.LoginErrorMessage obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			default:
				if (obj == null) { BattleMechs.Client.Message.LoginErrorMessage tmp = new BattleMechs.Client.Message.LoginErrorMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
				source.SkipField();
				continue;
}
		}
		// Also covers an empty input, where the loop body never runs.
		if (obj == null) { BattleMechs.Client.Message.LoginErrorMessage tmp = new BattleMechs.Client.Message.LoginErrorMessage(); ProtoBuf.ProtoReader.NoteObject(tmp, source); obj = tmp; }
		return obj;
	}
}
