/*
 * Tracks one achievement's progress in PlayerPrefs under keys prefixed with "achievement_{id}_",
 * capped at the target value, and reports it to Unity's Social API. Add and Set write only the
 * local progress. ReportProgress compares that progress with the last value the social service
 * confirmed and with any value still in flight, and sends only a larger one. OnReportResult clears
 * the in-flight marker and stores the value as sent on success. Game events such as matches,
 * purchases, kills and zone captures are empty virtual hooks that subclasses override to feed Add,
 * Set or Unlock.
 */
using UnityEngine;

/// <summary>
/// Базовый класс игровой ачивки
/// </summary>
public class BaseGameAchievement
{
    /// <summary> Уникальный id ачивки </summary>
    protected string     _id = string.Empty;
    public string    id
    {
        get
        {
            return _id;
        }
    }

    /// <summary> Целевое значение для ачивки </summary>
    protected int _targetValue = 1;
    public int       targetValue
    {
        get
        {
            return _targetValue;
        }
    }

    /// <summary> Отправляемое значение для соцсети </summary>
    protected float  _submitingProgress;

    public BaseGameAchievement( string achievementId, int targetValue )
    {
        _id = achievementId;
        _targetValue = targetValue;
    }

    /// <summary>
    /// PlayerPrefs key suffix for the local progress count; the full key also carries the
    /// achievement id, see GetFullParamName.
    /// </summary>
    const string _progressKey = "__progress";
    
    /// <summary>
    /// Reads the stored progress (0 when absent), adds value and hands the sum to Set, which caps
    /// it; a zero value returns without writing. Example: target 10, stored 8, Add(5) gives 13,
    /// saved as 10.
    /// </summary>
    public virtual void Add( int value )
    {
        if( value == 0 )
            return;

        int lastProgress = GetInt( _progressKey, 0 );
        int newProgress = lastProgress + value;
        Set( newProgress );
    }

    /// <summary>
    /// Caps only from above, so values at or below the target, including negative ones, are saved
    /// as given, and each call flushes PlayerPrefs.
    /// </summary>
    public virtual void Set( int value )
    {
        if( value > targetValue )
            value = targetValue;

        SaveInt( _progressKey, value );
    }

    /// <summary>
    /// Открыть ачивку (установит прогресс в целевое значение)
    /// </summary>
    public virtual void Unlock()
    {
        // Does not report by itself; a later ReportProgress call sends the reached target.
        Set( _targetValue );
    }

    /// <summary> Сбросить все данные о прогрессе выполнения ачивки </summary>
    public virtual void ResetProgress()
    {
        // Removing the sent value too means the next ReportProgress compares against 0 and sends
        // again.
        DeleteKey( _progressKey );
        DeleteKey( _sendedProgressKey );
    }

    /// <summary> Отправить актуальный прогресс ачивки в соцсеть </summary>
    public virtual void ReportProgress()
    {
        int sendedProgress = GetInt( _sendedProgressKey, 0 );
        int currentProgress = GetInt( _progressKey, 0 );

        // Nothing has grown since the last confirmed send.
        if( currentProgress <= sendedProgress )
            return;

        // если уже идет отправка не меньшего значения, повторно не отправляем
        if( currentProgress <= _submitingProgress )
            return;

        ReportProgress( currentProgress );
    }

    /// <summary> Отправить определенный прогресс в соцсеть </summary>
    protected void ReportProgress( int value )
    {
        // Marks the value as in flight until OnReportResult clears it, so repeated calls in the
        // meantime are skipped.
        _submitingProgress = value;

        if( Player.isLoggedInSocial )
        {
            // Social.ReportProgress takes a percentage: target 5 and value 3 give 100f * 3 / 5 =
            // 60.
            Social.ReportProgress( _id, 100f * value / targetValue, ( success ) =>
            {
                OnReportResult( success, value );
            } );
        }
        else
        {
            // Without a social login the attempt counts as failed at once, so the sent value stays
            // unchanged and a later call tries again.
            OnReportResult( false, value );
        }
    }

    protected virtual void OnReportResult( bool success, int value )
    {
        // Cleared on both outcomes; only success stores the value as sent.
        _submitingProgress = 0;

        if( success )
        {
            SaveInt( _sendedProgressKey, value );
        }
    }

    protected string GetFullParamName( string paramName )
    {
        // For id "a1" and name "__progress" the key is "achievement_a1___progress", so
        // achievements with different ids never share keys.
        return string.Format( "achievement_{0}_{1}", _id, paramName );
    }

    #region params

    /// <summary>
    /// Each setter in this region writes and then calls PlayerPrefs.Save right away.
    /// </summary>
    protected void   SaveInt( string name, int value )
    {
        PlayerPrefs.SetInt( GetFullParamName( name ), value );
        PlayerPrefs.Save();
    }

    protected int    GetInt( string name, int defaultVal )
    {
        return PlayerPrefs.GetInt( GetFullParamName( name ), defaultVal );
    }

    protected void   SaveString( string name, string value )
    {
        PlayerPrefs.SetString( GetFullParamName( name ), value );
        PlayerPrefs.Save();
    }

    protected string GetString( string name, string defaultVal )
    {
        return PlayerPrefs.GetString( GetFullParamName( name ), defaultVal );
    }

    protected void   SaveFloat( string name, float value )
    {
        PlayerPrefs.SetFloat( GetFullParamName( name ), value );
        PlayerPrefs.Save();
    }

    protected float  GetFloat( string name, float defaultVal )
    {
        return PlayerPrefs.GetFloat( GetFullParamName( name ), defaultVal );
    }

    protected void   SaveBool( string name, bool value )
    {
        PlayerPrefs.SetInt( GetFullParamName( name ), value ? 1 : 0 );
        PlayerPrefs.Save();
    }

    protected bool   GetBool( string name, bool defaultVal )
    {
        return PlayerPrefs.GetInt( GetFullParamName( name ), defaultVal ? 1 : 0 ) != 0;
    }

    protected void   SaveStringArray( string name, string[] value )
    {
        // Joins the elements with ';'; a null or empty array is stored as an empty string.
        string str = string.Empty;
        if( value != null && value.Length > 0 )
        {
            str = value[ 0 ];
            for( int idx = 1; idx < value.Length; ++idx )
            {
                str += ";";
                str += value[ idx ];
            }
        }

        PlayerPrefs.SetString( GetFullParamName( name ), str );
        PlayerPrefs.Save();
    }

    protected string[] GetStringArray( string name, string[] defaultVal )
    {
        // A null default tells a missing key apart from a stored empty string: only a missing key
        // returns defaultVal, while an empty string splits into one empty element.
        string str = PlayerPrefs.GetString( GetFullParamName( name ), null );
        if( str != null )
        {
            return str.Split( ';' );
        }
        return defaultVal;
    }

    protected void   DeleteKey( string name )
    {
        PlayerPrefs.DeleteKey( GetFullParamName( name ) );
    }

    /// <summary>
    /// Key for the last progress value the social service confirmed.
    /// </summary>
    const string _sendedProgressKey = "__sendedProgress";

    #endregion //params

    #region achievements logic

    /// <summary>
    /// Game event hooks, empty here; subclasses override only those their condition uses.
    /// </summary>
    public virtual void PlayerLevelUp( int newLevel )
    {
    }

    public virtual void MatchStarted()
    {
        
    }

    public virtual void MatchFinished( bool win )
    {
        
    }

    public virtual void EquipmentBought( EquipmentFullInfo equipment )
    {
    }

    public virtual void MechBought( MechFullInfo mech )
    {
    }

    public virtual void ActorSpawned()
    {
        
    }

    public virtual void PlayerActorSpawned()
    {
        
    }

    public virtual void PlayerKillMech( Mech playerMech, Mech targetMech, Game.Weapon.Weapon killedByPlayerWeapon )
    {
        
    }

    public virtual void TeamCapturedKOHZone( int zoneId, bool isOwnersAreFriends )
    {
    }

    public virtual void PlayerCaptureKOHZone( int zoneId )
    {
    }
    
    public virtual void PlayerTeamResultPosition( int position )
    {
    }

    #endregion //achievements logic
}
