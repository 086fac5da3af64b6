using System;
using GameUI;

/// <summary>
/// The data of one row of the clan lists: what it shows and what a click on it does.
/// </summary>
public class ClanListElementData : BaseListElementData
{
	public ClanListElementType ElementType;

	/// <summary>
	/// The text of a title row.
	/// </summary>
	public string Title;

	public ClanInviteRequestUnified InviteRequest;

	public ClanProfileWrapper ClanData;

	public ClanPlayerProfileWrapper ClanPlayerProfileWrapperData;

	/// <summary>
	/// Where the list is shown, passed on to the actions started from the row.
	/// </summary>
	public string Source;

	public Action<ClanListElementData> OnRowClick;

	/// <summary>
	/// How many of the player's friends are in the row's clan.
	/// </summary>
	public int FriendsInClan;

	/// <summary>
	/// The clan's rating place in the list, if it has one.
	/// </summary>
	public int? PlaceInList;

	/// <summary>
	/// A gap in rating lies between this row and the one before it.
	/// </summary>
	public bool IsSeparated;

	/// <summary>
	/// Odd rows (1, 3, ...) are drawn apart from even ones.
	/// </summary>
	public bool IsOdd
	{
		get { return index % 2 == 1; }
	}
}
