/*
 * Converts EquipBalance objects to and from MessagePack maps whose keys are the property names as
 * strings, so each encoded record carries its own field labels. The constructor builds two
 * parallel tables that share the same indices, 0 to 44: a byte automaton that turns an incoming
 * UTF-8 key into its index, and the pre-encoded key bytes written on output. Serialize walks the
 * indices in order, writing each key and then its value. Deserialize reads pairs in whatever order
 * they arrive, keeps each value in a local and builds the object only after the whole map is
 * consumed. Both methods advance a running offset and report how many bytes they used, which
 * callers need to find the next item in the buffer.
 */
using System;
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.balance
{

    /// <summary>
    /// The fields are read-only tables filled in the constructor, so one instance can serve every
    /// EquipBalance value. Under the formatter contract, Serialize returns the number of bytes
    /// written and Deserialize reports the number of bytes consumed through readSize.
    /// </summary>
    public sealed class EquipBalanceFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.balance.EquipBalance>
    {
        /// <summary>
        /// Maps a key's raw UTF-8 bytes to its index without allocating a string. The indices
        /// stored here must be the same numbers the switch in Deserialize handles; a key added here
        /// without a matching case would fall into the default branch and be skipped.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds each key already encoded as a MessagePack string (string header plus UTF-8 bytes),
        /// using the same indices as the mapping. Serialize copies these bytes verbatim, so
        /// position N here must hold the key for the value written right after it.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Both tables are built once per instance, so Serialize never encodes key names and
        /// Deserialize never compares them as text on each call.
        /// </summary>
        public EquipBalanceFormatter()
        {
            // Each name is paired with a dense index from 0 to 44. Matching is exact, byte for
            // byte, so a key spelled "level" in incoming data would not match "Level" and its
            // value would be skipped as unknown.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Name", 0 },
                { "Description", 1 },
                { "TypeId", 2 },
                { "Level", 3 },
                { "DisplayLevel", 4 },
                { "Rank", 5 },
                { "Aoe", 6 },
                { "DamagePerParticle", 7 },
                { "ParticlesPerShot", 8 },
                { "ShotInterval", 9 },
                { "Ammo", 10 },
                { "AmmoConsumption", 11 },
                { "ReloadInterval", 12 },
                { "ReloadAmmo", 13 },
                { "MinRange", 14 },
                { "MaxRange", 15 },
                { "DispersionHor", 16 },
                { "DispersionVert", 17 },
                { "Acceleration", 18 },
                { "AccelerationDelay", 19 },
                { "AccelerationDisableDelay", 20 },
                { "ShieldHp", 21 },
                { "ShieldRegen", 22 },
                { "ShieldActivation", 23 },
                { "FlagBitmask", 24 },
                { "BurstLength", 25 },
                { "BurstInterval", 26 },
                { "BurstCount", 27 },
                { "BurstPeriod", 28 },
                { "ReloadUI", 29 },
                { "DamageUI", 30 },
                { "UpgradeType", 31 },
                { "ImpactType", 32 },
                { "HealLimitFactor", 33 },
                { "ReloadLockShooting", 34 },
                { "MaxCharges", 35 },
                { "ChargeRate", 36 },
                { "EffectKind", 37 },
                { "EffectStats", 38 },
                { "EffectChance", 39 },
                { "EffectDuration", 40 },
                { "EffectValue", 41 },
                { "HitEffectiveness", 42 },
                { "AutoReloadAmmoThreshold", 43 },
                { "MinCharge", 44 },
            };
            
            // This array must follow the indices in the mapping above: entry 0 is "Name" because
            // Name maps to 0, and Serialize uses entry 3 before writing Level because Level maps
            // to 3. Swapping two entries would label one property's value with the other's name on
            // the wire.
            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("Name"),
                MessagePackBinary.GetEncodedStringBytes("Description"),
                MessagePackBinary.GetEncodedStringBytes("TypeId"),
                MessagePackBinary.GetEncodedStringBytes("Level"),
                MessagePackBinary.GetEncodedStringBytes("DisplayLevel"),
                MessagePackBinary.GetEncodedStringBytes("Rank"),
                MessagePackBinary.GetEncodedStringBytes("Aoe"),
                MessagePackBinary.GetEncodedStringBytes("DamagePerParticle"),
                MessagePackBinary.GetEncodedStringBytes("ParticlesPerShot"),
                MessagePackBinary.GetEncodedStringBytes("ShotInterval"),
                MessagePackBinary.GetEncodedStringBytes("Ammo"),
                MessagePackBinary.GetEncodedStringBytes("AmmoConsumption"),
                MessagePackBinary.GetEncodedStringBytes("ReloadInterval"),
                MessagePackBinary.GetEncodedStringBytes("ReloadAmmo"),
                MessagePackBinary.GetEncodedStringBytes("MinRange"),
                MessagePackBinary.GetEncodedStringBytes("MaxRange"),
                MessagePackBinary.GetEncodedStringBytes("DispersionHor"),
                MessagePackBinary.GetEncodedStringBytes("DispersionVert"),
                MessagePackBinary.GetEncodedStringBytes("Acceleration"),
                MessagePackBinary.GetEncodedStringBytes("AccelerationDelay"),
                MessagePackBinary.GetEncodedStringBytes("AccelerationDisableDelay"),
                MessagePackBinary.GetEncodedStringBytes("ShieldHp"),
                MessagePackBinary.GetEncodedStringBytes("ShieldRegen"),
                MessagePackBinary.GetEncodedStringBytes("ShieldActivation"),
                MessagePackBinary.GetEncodedStringBytes("FlagBitmask"),
                MessagePackBinary.GetEncodedStringBytes("BurstLength"),
                MessagePackBinary.GetEncodedStringBytes("BurstInterval"),
                MessagePackBinary.GetEncodedStringBytes("BurstCount"),
                MessagePackBinary.GetEncodedStringBytes("BurstPeriod"),
                MessagePackBinary.GetEncodedStringBytes("ReloadUI"),
                MessagePackBinary.GetEncodedStringBytes("DamageUI"),
                MessagePackBinary.GetEncodedStringBytes("UpgradeType"),
                MessagePackBinary.GetEncodedStringBytes("ImpactType"),
                MessagePackBinary.GetEncodedStringBytes("HealLimitFactor"),
                MessagePackBinary.GetEncodedStringBytes("ReloadLockShooting"),
                MessagePackBinary.GetEncodedStringBytes("MaxCharges"),
                MessagePackBinary.GetEncodedStringBytes("ChargeRate"),
                MessagePackBinary.GetEncodedStringBytes("EffectKind"),
                MessagePackBinary.GetEncodedStringBytes("EffectStats"),
                MessagePackBinary.GetEncodedStringBytes("EffectChance"),
                MessagePackBinary.GetEncodedStringBytes("EffectDuration"),
                MessagePackBinary.GetEncodedStringBytes("EffectValue"),
                MessagePackBinary.GetEncodedStringBytes("HitEffectiveness"),
                MessagePackBinary.GetEncodedStringBytes("AutoReloadAmmoThreshold"),
                MessagePackBinary.GetEncodedStringBytes("MinCharge"),
            };
        }

        
        /// <summary>
        /// Writes value at offset and returns the number of bytes written. The array is passed by
        /// ref because the MessagePackBinary writers grow it when space runs out and hand back a
        /// larger array, so callers must keep using the array they get back, not their old
        /// reference.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.balance.EquipBalance value, MessagePack.IFormatterResolver formatterResolver)
        {
            // A null object is written as a single nil byte instead of a map. Deserialize
            // recognises that byte and turns it back into null.
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            // startOffset is kept so the return value can be computed as the total distance moved
            // over the header, keys and values written below.
            var startOffset = offset;
            // The count 45 must equal the number of key/value pairs that follow, because a reader
            // trusts it to know how many pairs to consume. A mismatch would misalign every item
            // after this one in the buffer. Since 45 is more than the 15 entries a one-byte fixmap
            // can describe, this header takes the three-byte map16 form.
            offset += MessagePackBinary.WriteMapHeader(ref bytes, offset, 45);
            // Each pair is a pre-encoded key copied raw, followed by its value, which is the order
            // the MessagePack map format requires.
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // Strings go through the resolver's string formatter, which writes nil for a null
            // reference, so a null Name round-trips as null rather than as an empty string.
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.Description, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.TypeId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            // Plain int properties are written directly with WriteInt32, which picks the shortest
            // MessagePack integer form. A Level of 5 takes one byte, while 1000 needs three: a
            // uint16 marker plus two bytes.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Level);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.DisplayLevel);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Rank);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            // Nullable properties are handed to the resolver's Nullable formatter, which writes
            // nil when there is no value and the underlying number otherwise. This is what lets
            // Deserialize tell a field that was not set apart from one set to zero.
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.Aoe, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.DamagePerParticle, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.ParticlesPerShot, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.ShotInterval, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[10]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.Ammo, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[11]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.AmmoConsumption, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[12]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.ReloadInterval, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[13]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.ReloadAmmo, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[14]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.MinRange, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[15]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.MaxRange, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[16]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.DispersionHor, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[17]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.DispersionVert, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[18]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.Acceleration, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[19]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.AccelerationDelay, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[20]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.AccelerationDisableDelay, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[21]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.ShieldHp, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[22]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.ShieldRegen, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[23]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.ShieldActivation, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[24]);
            // FlagBitmask is a non-nullable int, so it always appears as a number; a value of 0 is
            // written, not left out.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.FlagBitmask);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[25]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.BurstLength);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[26]);
            // Non-nullable doubles use WriteDouble, which always emits a nine-byte float64 (one
            // marker byte plus eight data bytes). A BurstInterval of 0.5 therefore costs nine
            // bytes, the same as 1234.5.
            offset += MessagePackBinary.WriteDouble(ref bytes, offset, value.BurstInterval);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[27]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.BurstCount, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[28]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.BurstPeriod, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[29]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.ReloadUI, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[30]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.DamageUI, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[31]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.UpgradeType, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[32]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.ImpactType);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[33]);
            offset += MessagePackBinary.WriteDouble(ref bytes, offset, value.HealLimitFactor);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[34]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<bool>>(formatterResolver).Serialize(ref bytes, offset, value.ReloadLockShooting, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[35]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.MaxCharges, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[36]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.ChargeRate, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[37]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.EffectKind);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[38]);
            // The nested EffectStatsMessage is written by whatever formatter the resolver supplies
            // for that type. GetFormatterWithVerify throws when the resolver has none, so the
            // resolver passed in must cover this type too.
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.balance.EffectStatsMessage>(formatterResolver).Serialize(ref bytes, offset, value.EffectStats, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[39]);
            offset += MessagePackBinary.WriteDouble(ref bytes, offset, value.EffectChance);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[40]);
            offset += MessagePackBinary.WriteDouble(ref bytes, offset, value.EffectDuration);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[41]);
            offset += MessagePackBinary.WriteDouble(ref bytes, offset, value.EffectValue);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[42]);
            offset += MessagePackBinary.WriteDouble(ref bytes, offset, value.HitEffectiveness);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[43]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Serialize(ref bytes, offset, value.AutoReloadAmmoThreshold, formatterResolver);
            // Index 44 is the last entry in both tables, so this pair is the forty-fifth and
            // matches the count in the header.
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[44]);
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Serialize(ref bytes, offset, value.MinCharge, formatterResolver);
            // The result counts everything from the map header through the last value, so a caller
            // can place the next item at offset plus this number.
            return offset - startOffset;
        }
        
        

        /// <summary>
        /// Reads one EquipBalance starting at offset and sets readSize to the number of bytes
        /// consumed, so the caller can step past it. Unlike Serialize, bytes is only read and never
        /// replaced.
        /// </summary>
        public global::BattleMechs.Client.Message.balance.EquipBalance Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker is one byte long, hence readSize 1 and a null result, mirroring the nil
            // that Serialize writes for a null object.
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            // startOffset lets the total size be computed once after the loop, because readSize is
            // reused for every key and value along the way.
            var startOffset = offset;
            // ReadMapHeader returns the pair count and sets readSize to the header's own length.
            // For the 45-entry map Serialize writes, length is 45 and readSize is 3. Input from
            // elsewhere may hold fewer or more pairs, and the loop processes whatever count
            // arrives.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // Every property starts at its type's default, so a key missing from the input still
            // yields a defined value: strings and nullable fields become null, ints 0 and doubles
            // 0.0.
            var __Name__ = default(string);
            var __Description__ = default(string);
            var __TypeId__ = default(string);
            var __Level__ = default(int);
            var __DisplayLevel__ = default(int);
            var __Rank__ = default(int);
            // For the nullable locals, null means the key was absent or its value was nil, which
            // keeps "not sent" distinct from a real 0.
            var __Aoe__ = default(double?);
            var __DamagePerParticle__ = default(int?);
            var __ParticlesPerShot__ = default(int?);
            var __ShotInterval__ = default(double?);
            var __Ammo__ = default(int?);
            var __AmmoConsumption__ = default(int?);
            var __ReloadInterval__ = default(double?);
            var __ReloadAmmo__ = default(int?);
            var __MinRange__ = default(int?);
            var __MaxRange__ = default(int?);
            var __DispersionHor__ = default(double?);
            var __DispersionVert__ = default(double?);
            var __Acceleration__ = default(double?);
            var __AccelerationDelay__ = default(double?);
            var __AccelerationDisableDelay__ = default(double?);
            var __ShieldHp__ = default(int?);
            var __ShieldRegen__ = default(int?);
            var __ShieldActivation__ = default(int?);
            var __FlagBitmask__ = default(int);
            var __BurstLength__ = default(int);
            var __BurstInterval__ = default(double);
            var __BurstCount__ = default(int?);
            var __BurstPeriod__ = default(double?);
            var __ReloadUI__ = default(string);
            var __DamageUI__ = default(string);
            var __UpgradeType__ = default(string);
            var __ImpactType__ = default(int);
            var __HealLimitFactor__ = default(double);
            var __ReloadLockShooting__ = default(bool?);
            var __MaxCharges__ = default(int?);
            var __ChargeRate__ = default(double?);
            var __EffectKind__ = default(int);
            // If the EffectStats key is absent, this stays null; no empty EffectStatsMessage is
            // created in its place.
            var __EffectStats__ = default(global::BattleMechs.Client.Message.balance.EffectStatsMessage);
            var __EffectChance__ = default(double);
            var __EffectDuration__ = default(double);
            var __EffectValue__ = default(double);
            var __HitEffectiveness__ = default(double);
            var __AutoReloadAmmoThreshold__ = default(double?);
            var __MinCharge__ = default(int?);

            // The loop increment adds readSize after each pair, so every path through the body
            // must leave readSize set to the length of the value it read or skipped. The key's
            // length is added inside the body itself. When length is 0 the loop never runs and
            // every property keeps its default.
            for (int i = 0; i < length; offset += readSize, i++)
            {
                // ReadStringSegment returns the key as a slice of the input array rather than a
                // new string, which the automaton can match directly.
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // TryGetValueSafe compares the key's bytes against the known names and yields that
                // name's index from the mapping. A key the table lacks, such as an extra property,
                // is not treated as an error.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // ReadNextBlock measures the whole value that follows, including any nested
                    // maps or arrays. That length becomes readSize, so the loop steps over the
                    // value and lands on the next key.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // Each case reads the value for one index and sets readSize. If a key appears
                // twice, the later value overwrites the earlier one.
                switch (key)
                {
                    case 0:
                        __Name__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __Description__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __TypeId__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        // Non-nullable ints are read directly with ReadInt32, the counterpart of
                        // WriteInt32 in Serialize, which decodes whichever compact integer form
                        // was written.
                        __Level__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __DisplayLevel__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        __Rank__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        // Nullable reads go through the resolver's Nullable formatter, so a nil
                        // value decodes to null instead of a number.
                        __Aoe__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 7:
                        __DamagePerParticle__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 8:
                        __ParticlesPerShot__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 9:
                        __ShotInterval__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        __Ammo__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 11:
                        __AmmoConsumption__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 12:
                        __ReloadInterval__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 13:
                        __ReloadAmmo__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 14:
                        __MinRange__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 15:
                        __MaxRange__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 16:
                        __DispersionHor__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 17:
                        __DispersionVert__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 18:
                        __Acceleration__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 19:
                        __AccelerationDelay__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 20:
                        __AccelerationDisableDelay__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 21:
                        __ShieldHp__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 22:
                        __ShieldRegen__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 23:
                        __ShieldActivation__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 24:
                        __FlagBitmask__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 25:
                        __BurstLength__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 26:
                        // Non-nullable doubles are read with ReadDouble, matching the WriteDouble
                        // used for the same fields in Serialize.
                        __BurstInterval__ = MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 27:
                        __BurstCount__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 28:
                        __BurstPeriod__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 29:
                        __ReloadUI__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 30:
                        __DamageUI__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 31:
                        __UpgradeType__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 32:
                        __ImpactType__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 33:
                        __HealLimitFactor__ = MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 34:
                        __ReloadLockShooting__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<bool>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 35:
                        __MaxCharges__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 36:
                        __ChargeRate__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 37:
                        __EffectKind__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 38:
                        // The nested value is decoded by the resolver's formatter for
                        // EffectStatsMessage, which reports its full length in readSize, so the
                        // loop steps over the whole nested structure.
                        __EffectStats__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.balance.EffectStatsMessage>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 39:
                        __EffectChance__ = MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 40:
                        __EffectDuration__ = MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 41:
                        __EffectValue__ = MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 42:
                        __HitEffectiveness__ = MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 43:
                        __AutoReloadAmmoThreshold__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<double>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 44:
                        __MinCharge__ = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<System.Nullable<int>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // Every index the mapping can produce has a case above. This branch still
                    // skips the value with ReadNextBlock, so if the two ever differ the offset
                    // stays aligned instead of treating value bytes as the next key.
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            
            // After the loop, offset sits just past the last value, so readSize becomes the full
            // size of the map including its header, replacing the per-value sizes the loop used.
            readSize = offset - startOffset;
            
            // The object is built only after parsing finishes, through its parameterless
            // constructor and property setters, so EquipBalance must keep both accessible.
            var ____result = new global::BattleMechs.Client.Message.balance.EquipBalance();
            // Every property is assigned, including those whose keys were absent. Any value the
            // constructor sets is therefore replaced: a record without "Rank" ends with Rank 0,
            // whatever the constructor put there.
            ____result.Name = __Name__;
            ____result.Description = __Description__;
            ____result.TypeId = __TypeId__;
            ____result.Level = __Level__;
            ____result.DisplayLevel = __DisplayLevel__;
            ____result.Rank = __Rank__;
            // Nullable properties receive null when their key was absent or nil, so code reading
            // them can use HasValue to learn whether the sender supplied the field.
            ____result.Aoe = __Aoe__;
            ____result.DamagePerParticle = __DamagePerParticle__;
            ____result.ParticlesPerShot = __ParticlesPerShot__;
            ____result.ShotInterval = __ShotInterval__;
            ____result.Ammo = __Ammo__;
            ____result.AmmoConsumption = __AmmoConsumption__;
            ____result.ReloadInterval = __ReloadInterval__;
            ____result.ReloadAmmo = __ReloadAmmo__;
            ____result.MinRange = __MinRange__;
            ____result.MaxRange = __MaxRange__;
            ____result.DispersionHor = __DispersionHor__;
            ____result.DispersionVert = __DispersionVert__;
            ____result.Acceleration = __Acceleration__;
            ____result.AccelerationDelay = __AccelerationDelay__;
            ____result.AccelerationDisableDelay = __AccelerationDisableDelay__;
            ____result.ShieldHp = __ShieldHp__;
            ____result.ShieldRegen = __ShieldRegen__;
            ____result.ShieldActivation = __ShieldActivation__;
            ____result.FlagBitmask = __FlagBitmask__;
            ____result.BurstLength = __BurstLength__;
            ____result.BurstInterval = __BurstInterval__;
            ____result.BurstCount = __BurstCount__;
            ____result.BurstPeriod = __BurstPeriod__;
            ____result.ReloadUI = __ReloadUI__;
            ____result.DamageUI = __DamageUI__;
            ____result.UpgradeType = __UpgradeType__;
            ____result.ImpactType = __ImpactType__;
            ____result.HealLimitFactor = __HealLimitFactor__;
            ____result.ReloadLockShooting = __ReloadLockShooting__;
            ____result.MaxCharges = __MaxCharges__;
            ____result.ChargeRate = __ChargeRate__;
            ____result.EffectKind = __EffectKind__;
            ____result.EffectStats = __EffectStats__;
            ____result.EffectChance = __EffectChance__;
            ____result.EffectDuration = __EffectDuration__;
            ____result.EffectValue = __EffectValue__;
            ____result.HitEffectiveness = __HitEffectiveness__;
            ____result.AutoReloadAmmoThreshold = __AutoReloadAmmoThreshold__;
            ____result.MinCharge = __MinCharge__;
            return ____result;
        }
    }
}
