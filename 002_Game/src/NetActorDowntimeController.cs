/// <summary>
/// Уничтожает актора игрока, если приложение было на паузе дольше допустимого
/// </summary>
public class NetActorDowntimeController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Real time at the most recent pause; realtimeSinceStartup keeps advancing while the app is
    /// paused and ignores time scale.
    /// </summary>
    private float _pausedTime;
    [UnityEngine.SerializeField]
    private float _maxPauseDuration;

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            _pausedTime = UnityEngine.Time.realtimeSinceStartup;
        }
        else if (_maxPauseDuration < UnityEngine.Time.realtimeSinceStartup - _pausedTime)
        {
            // The actor is destroyed only when the pause strictly exceeded _maxPauseDuration and
            // the match does not compute damage on the server.
            if (Game.Match.Match.instance != null && Game.Match.Match.instance.DamageCalculatedOnServer == false)
            {
                StartCoroutine(DestroyNextFrame());
            }

        }
    }

    /// <summary>
    /// Destruction waits until the end of the frame, and Match.instance is read again at that
    /// point.
    /// </summary>
    private System.Collections.IEnumerator DestroyNextFrame()
    {
        yield return new UnityEngine.WaitForEndOfFrame();
        Game.Match.Match.instance.DestroyPlayerActor();
    }
}
