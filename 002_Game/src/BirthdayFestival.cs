/*
 * Gatcha festival variant that uses hard currency and has no festival currency of its own.
 */
using Game.Storage;
using Game.Data;
using BattleMechs.Client.Api.V1.Items;
using BattleMechs.Client.Api.V1.Gatchas;
using BattleMechs.Client.Api.V1.Festivals;
using BattleMechs.Client.Message;
using GameData;

public class BirthdayFestival : AbstractGatchaFestival
{
	public BirthdayFestival()
	{
	}

	public override bool HasFestivalCurrency
	{
		get
		{
			return false;
		}
	}

	public override Price.CurrencyType CurrencyId
	{
		get
		{
			return Price.CurrencyType.HARD;
		}
	}

	/// <summary>
	/// The announce, begin and end-warning steps are overridden with empty bodies, so they do
	/// nothing for this festival.
	/// </summary>
	protected override void ShowAnnounce()
	{
	}

	protected override void ShowBegin()
	{
	}

	protected override void ShowEndWarning()
	{
	}
}
