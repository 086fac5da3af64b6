/// <summary>
/// Read-only bot identity and active status, plus a call to activate it.
/// </summary>
public interface IBot
{
  string name { get; }

  string playerId { get; }

  string mechId { get; }

  bool isBotActive { get; }

  void Activate();
}
