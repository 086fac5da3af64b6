/*
 * Round-trips messages through one ProtoSerializer by writing to a memory stream, rewinding, and
 * reading back as a given type. The cases cover a generated list of nested items, a subclass read
 * back through AbstractMessage, a nested item inside a generated message, and a message written by
 * the model but read by generated code. Longs past the int range appear where the fields allow
 * them.
 */
using System.IO;
using BattleMechs.Client.Message;
using Xunit;

namespace Tests.Messages
{
	/// <summary>
	/// Messages through 004's ProtoSerializer, the way HangarClient and PhotonEventsDispatcher
	/// use it: Serialize(Stream, obj) and Deserialize(Stream, null, Type).
	/// </summary>
	public class ProtoSerializerTests
	{
		private static object RoundTrip(object message, System.Type asType)
		{
			// A fresh serializer per call, so no state carries over between cases.
			ProtoSerializer serializer = new ProtoSerializer();
			using (MemoryStream stream = new MemoryStream())
			{
				serializer.Serialize(stream, message);
				// Rewinding is needed because after writing the stream sits at its end, and
				// reading from there would find nothing.
				stream.Position = 0;
				return serializer.Deserialize(stream, null, asType);
			}
		}

		[Fact]
		public void GeneratedReadWriteRoundTrip()
		{
			InvitePostGoalInfo info = new InvitePostGoalInfo { mechs = new Collection<InvitePostGoalInfo.MechData>() };
			info.mechs.Add(new InvitePostGoalInfo.MechData { typeId = "m1", localizationKey = "mech/m1" });
			// The second item leaves localizationKey unset, and it must come back null rather than
			// empty.
			info.mechs.Add(new InvitePostGoalInfo.MechData { typeId = "m2" });

			InvitePostGoalInfo back = (InvitePostGoalInfo)RoundTrip(info, typeof(InvitePostGoalInfo));

			Assert.Equal(2, back.mechs.Count);
			Assert.Equal("mech/m1", back.mechs[0].localizationKey);
			Assert.Equal("m2", back.mechs[1].typeId);
			Assert.Null(back.mechs[1].localizationKey);
		}

		[Fact]
		public void HandOnSubclassOfAbstractMessageComesBackAsItself()
		{
			GarageMessage garage = new GarageMessage
			{
				fullPlayer = new FullPlayer { id = "p-7" },
				timeMessage = new TimeMessage { millis = 1234567890123L },
				useNewUpgradeUI = true,
				questBadge = 3,
				completedQuests = new Collection<string> { "q1", "q2" }
			};

			// Asked for AbstractMessage, the serializer must still return a GarageMessage with all
			// its fields.
			object back = RoundTrip(garage, typeof(AbstractMessage));

			GarageMessage read = Assert.IsType<GarageMessage>(back);
			// The nested fullPlayer must also come back as FullPlayer itself.
			Assert.Equal("p-7", Assert.IsType<FullPlayer>(read.fullPlayer).id);
			Assert.Equal(1234567890123L, read.timeMessage.millis);
			Assert.True(read.useNewUpgradeUI);
			Assert.Equal(3, read.questBadge);
			Assert.Equal(new[] { "q1", "q2" }, read.completedQuests);
		}

		[Fact]
		public void GeneratedMessageCarriesHandOnSubItem()
		{
			// The nested NetAddress must keep both its host and its port inside IntToServer.
			IntToServer entry = new IntToServer { key = 5, value = new NetAddress { host = "127.0.0.1", port = 5055 } };

			IntToServer back = (IntToServer)RoundTrip(entry, typeof(IntToServer));

			Assert.Equal(5, back.key);
			Assert.Equal("127.0.0.1", back.value.host);
			Assert.Equal(5055, back.value.port);
		}

		[Fact]
		public void HandOnWriteAgreesWithGeneratedRead()
		{
			// InboxResponseMessage has only a generated Read: it is written by protobuf-net's model
			// and read by 004's code, whose addedItems go through Read(AbstractMessage).
			InboxResponseMessage inbox = new InboxResponseMessage { soft = 5000000000L, hard = 7, addedItems = new Collection<IdWithType>() };
			// soft is 5000000000, beyond the int range. The single item with id, type and level
			// checks the read of the nested list.
			inbox.addedItems.Add(new IdWithType { id = "e1", typeId = "laser", level = 2 });

			InboxResponseMessage back = (InboxResponseMessage)RoundTrip(inbox, typeof(InboxResponseMessage));

			Assert.Equal(5000000000L, back.soft);
			Assert.Equal(7, back.hard);
			IdWithType item = Assert.Single(back.addedItems);
			Assert.Equal("e1", item.id);
			Assert.Equal("laser", item.typeId);
			Assert.Equal(2, item.level);
		}
	}
}
