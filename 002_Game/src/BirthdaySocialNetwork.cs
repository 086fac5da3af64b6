/// <summary>
/// The social network the birthday event links to, chosen by the UI language.
/// </summary>
public enum BirthdaySocialNetwork
{
	Facebook,
	Vk,
	Lobi
}
