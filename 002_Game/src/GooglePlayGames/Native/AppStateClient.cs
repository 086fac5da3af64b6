/*
 * Declares the contract for loading and updating per-slot app state, with both calls reporting
 * through a BasicApi.OnStateLoadedListener callback.
 */
namespace GooglePlayGames.Native {
internal interface AppStateClient {
  void LoadState(int slot, BasicApi.OnStateLoadedListener listener);

  void UpdateState(int slot, byte[] data, BasicApi.OnStateLoadedListener listener);
}
}  // namespace GooglePlayGames.Native
