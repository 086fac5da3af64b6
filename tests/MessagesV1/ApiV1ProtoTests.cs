/*
 * Round-trips Api.V1 contracts through ProtoSerializer. Each test serializes a message into a
 * memory stream, reads the bytes back as a named type, and compares the fields. Together the tests
 * cover a flat notification with a UTC DateTime, nested lists with an optional member, reading a
 * subtype through its base type, and keeping an unspecified string property apart from an empty
 * one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Notifications;
using BattleMechs.Client.Api.V1.Players;
using Xunit;

namespace Tests.MessagesV1
{
	// The game's static Player facade sits in the global namespace and would hide the message.
	using Player = BattleMechs.Client.Api.V1.Players.Player;

	/// <summary>
	/// Api.V1 contracts through 004's ProtoSerializer, as HangarClient and PhotonEventsDispatcher
	/// use it: Serialize(Stream, obj), then Deserialize(Stream, null, Type) on the received bytes.
	/// </summary>
	public class ApiV1ProtoTests
	{
		/// <summary>
		/// ToArray copies the whole stream content whatever the position, so the stream needs no
		/// rewind after writing.
		/// </summary>
		private static byte[] Serialize(object message)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ProtoSerializer().Serialize(stream, message);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The stream starts at position 0 over the received bytes, and the requested type decides
		/// what comes back.
		/// </summary>
		private static object Deserialize(byte[] data, Type type)
		{
			using (MemoryStream stream = new MemoryStream(data))
			{
				return new ProtoSerializer().Deserialize(stream, null, type);
			}
		}

		[Fact]
		public void SquadInviteNotificationRoundTrip()
		{
			SquadInviteReceived invite = new SquadInviteReceived
			{
				SquadId = "sq-1",
				InviteId = "inv-9",
				ResponsibleId = "p-2",
				MasterServerAddress = "127.0.0.1",
				MasterServerPort = 5055,
				ActualTo = new DateTime(2026, 12, 13, 16, 30, 0, DateTimeKind.Utc),
				ClientVersion = "1.2.3",
				Store = "GOOGLE"
			};

			SquadInviteReceived back = Assert.IsType<SquadInviteReceived>(Deserialize(Serialize(invite), typeof(SquadInviteReceived)));

			Assert.Equal("sq-1", back.SquadId);
			Assert.Equal("inv-9", back.InviteId);
			Assert.Equal("p-2", back.ResponsibleId);
			Assert.Equal("127.0.0.1", back.MasterServerAddress);
			Assert.Equal(5055, back.MasterServerPort);
			// DateTime equality compares ticks only, so this proves the instant survives but says
			// nothing about its Kind.
			Assert.Equal(invite.ActualTo, back.ActualTo);
			Assert.Equal("1.2.3", back.ClientVersion);
			Assert.Equal("GOOGLE", back.Store);
		}

		[Fact]
		public void ClanPlayersResponseRoundTrip()
		{
			Clan clan = new Clan
			{
				Id = 77L,
				Name = "Iron",
				Abbreviation = "IRN",
				ParticipantsCount = 12,
				Capacity = 30,
				Owner = new Player { Id = "p-1", Name = "Boss" }
			};
			GetPlayersResponse response = new GetPlayersResponse
			{
				Players = new List<PlayerProfile>
				{
					new PlayerProfile { Player = new Player { Id = "p-1", Name = "Boss", Level = 40 }, Clan = new PlayerClan { Details = clan, RoleId = "clan.owner" } },
					new PlayerProfile { Player = new Player { Id = "p-5", Name = "Lone" } }
				}
			};

			// Two levels of nesting travel here: a profile holds a PlayerClan, which holds a Clan,
			// which holds its owner Player.
			GetPlayersResponse back = (GetPlayersResponse)Deserialize(Serialize(response), typeof(GetPlayersResponse));

			Assert.Equal(2, back.Players.Count);
			PlayerProfile owner = back.Players[0];
			Assert.Equal(40, owner.Player.Level);
			Assert.Equal("clan.owner", owner.Clan.RoleId);
			Assert.Equal(77L, owner.Clan.Details.Id);
			Assert.Equal("IRN", owner.Clan.Details.Abbreviation);
			Assert.Equal(30, owner.Clan.Details.Capacity);
			Assert.Equal("Boss", owner.Clan.Details.Owner.Name);
			Assert.Equal("p-5", back.Players[1].Player.Id);
			// The second profile never had Clan set, so it must come back null and not as an empty
			// PlayerClan.
			Assert.Null(back.Players[1].Clan);
		}

		[Fact]
		public void ChannelSubtypeComesBackAsItself()
		{
			// The bytes are written from a ClanChannel but read as the base Channel, so the
			// subtype must be recorded in the payload for ClanChannel and its ClanId to come back.
			object back = Deserialize(Serialize(new ClanChannel(77L)), typeof(Channel));

			Assert.Equal(77L, Assert.IsType<ClanChannel>(back).ClanId);
		}

		[Fact]
		public void UnspecifiedPropertyStaysApartFromAnEmptyOne()
		{
			// A rename sends only what changed: None() keeps the name, With("") sets an empty
			// abbreviation, and an unset property stays null.
			ChangeClanPropertiesCommand command = new ChangeClanPropertiesCommand
			{
				NewName = StringProperty.None(),
				NewAbbreviation = StringProperty.With(string.Empty)
			};

			// The check after this round trip is that the three states stay distinct: None() stays
			// unspecified, With("") stays specified with an empty value, and the property never
			// assigned stays null.
			ChangeClanPropertiesCommand back = (ChangeClanPropertiesCommand)Deserialize(Serialize(command), typeof(ChangeClanPropertiesCommand));

			Assert.False(back.NewName.IsSpecified);
			Assert.True(back.NewAbbreviation.IsSpecified);
			Assert.Equal(string.Empty, back.NewAbbreviation.Value);
			Assert.Null(back.NewCandidateMinimalRating);
		}
	}
}
