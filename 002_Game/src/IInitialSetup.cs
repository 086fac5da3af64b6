/// <summary>
/// Some default game flow option setup
/// </summary>
public interface IInitialSetup
{
  /// <summary>
  /// No arguments or result; implementers carry all they need themselves.
  /// </summary>
  void InitialSetup();
}
