/*
 * Wraps a player profile built from one of several sources (a clan participant, a last-battle
 * player, an API player or another profile) and derives the player's clan role from it.
 */
using System;
using ClientCommon;
using ClientCommon.Components;
using ClientCommon.DataStructures;
using ClientCommon.Utils;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Clans;
using Game;
using UnityEngine;


public class ClanMember : PlayerProfile
{
    public PlayerProfile APiPlayerProfile;
    public Action<PlayerOnlineState> OnStatusChanged;

    public bool WasTeamMate;

    /// <summary>
    /// Takes the clan details from the current player's own clan, so this form fits participants of
    /// that clan; only the listed player fields are copied.
    /// </summary>
    public ClanMember(ClanParticipant clanParticipant)
    {
        Clan = new PlayerClan
        {
            Details = ClanController.Instance.MyClanInstance,
            RoleId = clanParticipant.RoleId
        };

        Player = new LoginDetails
        {
            Id = clanParticipant.Player.Id,
            Name = clanParticipant.Player.Name,
            Level = clanParticipant.Player.Level,
            IconId = clanParticipant.Player.IconId,
            TitleId = clanParticipant.Player.TitleId
        };
    }

    public ClanMember(PlayerFromLastBattle playerFromLastBattle)
    {
        Player = playerFromLastBattle.Player;
        Clan = playerFromLastBattle.Clan;
        WasTeamMate = playerFromLastBattle.Teammate;
    }

    public ClanMember(BattleMechs.Client.Api.V1.Players.Player player)
    {
        Player = player;
    }

    public ClanMember(PlayerProfile playerProfile)
    {
        Player = playerProfile.Player;
        Clan = playerProfile.Clan;
    }

    /// <summary>
    /// Gives the zero ClanRole when Clan is null, otherwise maps RoleId through GetPlayerRole.
    /// </summary>
    public ClanRole Role => Clan == null ? 0 : Clan.RoleId.GetPlayerRole();
}
