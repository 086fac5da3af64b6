/// <summary>
/// Матч "Захват Территорий" для обучающего режима
/// </summary>
public class TutorialKOHMatch : Game.Match.SingleplayerMatch, ICaptureZonesDependent
{
    /// <summary>
    /// Контроллеры зон захвата
    /// </summary>
    private CaptureZoneController[] _captureZones;
    /// <summary>
    /// Объекты зон захвата на сцене
    /// </summary>
    private CaptureZone[] _captureZoneObjects;

    /// <summary>
    /// Cap for each team's score. UpdateScores never raises a score past it.
    /// </summary>
    public int winScore = 100;
    /// <summary>
    /// Multiplier applied to every per-tick score gain. The formula is in UpdateScores.
    /// </summary>
    public int perPointRatio = 1;

    /// <summary>
    /// Очки команд
    /// </summary>
    private int[] _scores = new int[2];

    /// <summary>
    /// Возникает при каждом обновлении очков команд
    /// </summary>
    public event System.Action<int, int> TeamScoreChangedEvent;

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="TutorialKOHMatch" />.
    /// </summary>
    public TutorialKOHMatch()
    {
    }

    public override Game.Match.MatchType matchType
    {
        get { return Game.Match.MatchType.TutorialKOH; }
    }

    /// <summary>
    /// Assigning builds one controller per zone, and each controller's id is the zone's index in
    /// the array. This must be assigned before the match starts, because the update loop and
    /// MatchFinalize iterate the controllers.
    /// </summary>
    public CaptureZone[] captureZones
    {
        set
        {
            _captureZoneObjects = value;
            _captureZones = new CaptureZoneController[value.Length];
            for (var i = 0; i < _captureZoneObjects.Length; ++i)
            {
                var czGo = _captureZoneObjects[i];
                _captureZones[i] = new CaptureZoneController(this, i, czGo);
            }
        }
        get { return _captureZoneObjects; }
    }

    /// <summary>
    /// Unsubscribes every controller from its zone's actor events.
    /// </summary>
    private void MatchFinalize()
    {
        foreach (var cz in _captureZones)
        {
            cz.OnDestroy();
        }
    }

    private void UpdateZones(float dt)
    {
        foreach (var cz in _captureZones)
        {
            cz.Update(dt);
        }
    }

    private void UpdateScores(float dt)
    {
        // Counts the zones held by team 0 and by team 1. Unowned zones report -1 and are skipped.
        byte teamWithOwnershipsCount = 0, teamWithEnemyOwnershipsCount = 0;
        for (var i = 0; i < _captureZones.Length; ++i)
        {
            var cz = _captureZones[i];
            var teamOwnerId = cz.GetTeamOwnerId();
            if (teamOwnerId < 0)
            {
                continue;
            }
            teamWithOwnershipsCount += (byte)(teamOwnerId == 0 ? 1 : 0);
            teamWithEnemyOwnershipsCount += (byte)(teamOwnerId == 1 ? 1 : 0);
        }

        // Gain = owned * (max(0, owned - enemy) + 1) * perPointRatio * dt, truncated to int on
        // every tick and then capped at winScore. With 2 zones against 0, ratio 1 and dt 0.5, the
        // gain is 2 * 3 * 0.5 = 3 points. With 1 zone and dt 0.4 it is 0.8, which truncates to 0.
        _scores[0] = (int)UnityEngine.Mathf.Min(_scores[0] + (int) (teamWithOwnershipsCount*(UnityEngine.Mathf.Max(0, teamWithOwnershipsCount - teamWithEnemyOwnershipsCount) + 1)*perPointRatio*dt), winScore);
        _scores[1] = (int)UnityEngine.Mathf.Min(_scores[1] + (int) (teamWithEnemyOwnershipsCount*(UnityEngine.Mathf.Max(0, teamWithEnemyOwnershipsCount - teamWithOwnershipsCount) + 1)*perPointRatio*dt), winScore);

        // Both teams are reported on every tick, whether or not their score changed.
        if (TeamScoreChangedEvent != null)
        {
            TeamScoreChangedEvent(0, _scores[0]);
            TeamScoreChangedEvent(1, _scores[1]);
        }
    }

    protected override void MatchStarted()
    {
        // Scores are reset before the base start logic runs and before the update loop begins.
        for (var i = 0; i < _scores.Length; i++)
        {
            _scores[i] = 0;
        }
        base.MatchStarted();

        // The loop runs until MatchFinished stops it.
        StartCoroutine(UpdateCoroutine());
    }

    protected override void MatchFinished(Game.Match.MatchState finishState)
    {
        base.MatchFinished(finishState);

        // Stops every coroutine on this component, including the update loop, before the zones are
        // unsubscribed. No further tick reaches them after that.
        StopAllCoroutines();
        MatchFinalize();
    }

    private System.Collections.IEnumerator UpdateCoroutine()
    {
        // Ticks about twice a second, reusing one WaitForSeconds instance.
        var periodYI = new UnityEngine.WaitForSeconds(0.5f);
        
        // dt is measured from Time.time rather than assumed to be 0.5, so a late tick still
        // credits the real elapsed scaled time. The first tick gets dt 0.
        var prevT = UnityEngine.Time.time;
        while (true)
        {
            var dt = UnityEngine.Time.time - prevT;
            prevT = UnityEngine.Time.time;

            UpdateZones(dt);
            UpdateScores(dt);
            
            yield return periodYI;
        }
    }

    /// <summary>
    /// Возникает при изменении прогресса захвата зоны
    /// </summary>
    public event System.Action<CaptureZoneController> onZoneCapturingValueChanged;
    /// <summary>
    /// Возникает когда в зону заходит игрок и она начинается атака зоны
    /// </summary>
    public event System.Action<CaptureZoneController> onZoneStartCapturing;
    /// <summary>
    /// Возникает когда игрок покидает зону
    /// </summary>
    public event System.Action<CaptureZoneController> onZoneStopCapturing;
    /// <summary>
    /// Возникает когда зона была захватена
    /// </summary>
    public event System.Action<CaptureZoneController> onZoneCaptured;

    public UnityEngine.Transform GetSpawnPoint(string pointName, int presetIndex, int pointIndex)
    {
        var spawnPoints = GetSpawnPoints(presetIndex);

        // A preset with no spawn points yields null.
        if (spawnPoints == null || spawnPoints.Length == 0)
        {
            return null;
        }

        // Index 0, a negative index or an out-of-range index all fall back to the first spawn
        // point.
        var index = (pointIndex > 0 && pointIndex < spawnPoints.Length) ? pointIndex : 0;
        return spawnPoints[index];

    }

    /// <summary>
    /// Класс объеденяющий информацию о зоне и логику ее захвата
    /// </summary>
    public class CaptureZoneController
    {
        /// <summary>
        /// Время полного захвата зоны
        /// </summary>
        private const float _capturingTime = 5f;
        /// <summary>
        /// Скорость изменения прогресса захвата
        /// </summary>
        private const float _capturingAbsoluteSpeed = 1f / _capturingTime;

        /// <summary>
        /// ИД зоны (контрольной точки или флага)
        /// </summary>
        private int _id = -1;
        /// <summary>
        /// Объект, отражающий владельца этого объекта.
        /// </summary>
        private TutorialKOHMatch _owner;
        /// <summary>
        /// Игровой объект зоны (контрольной точки, флага)
        /// </summary>
        private CaptureZone _captureZone;

        /// <summary>
        /// На зоне игрок?
        /// </summary>
        private bool _playerPresent;
        /// <summary>
        /// Значение прогрес-бара захвата/зачистки
        /// </summary>
        private float _captureValue;
        /// <summary>
        /// Зона захвачена?
        /// </summary>
        private bool _isCaptured;
        /// <summary>
        /// Множитель скорости захвата
        /// </summary>
        private float _capturingSpeed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CaptureZoneController" />.
        /// </summary>
        /// <param name="owner">Матч-КОХ-владелец</param>
        /// <param name="id">номер зоны</param>
        /// <param name="captureZone">Объект, представляющий зону на сцене</param>
        public CaptureZoneController(TutorialKOHMatch owner, int id, CaptureZone captureZone)
        {
            _owner = owner;
            _id = id;
            _captureZone = captureZone;
            _captureZone.controller = null;

            // These subscriptions last until OnDestroy, which must run once per controller to
            // release them.
            _captureZone.onActorEnter += OnActorEnter;
            _captureZone.onActorExit += OnActorExit;
        }
        /// <summary>
        /// Получить ИД зоны
        /// </summary>
        public int id
        {
            get { return _id; }
        }
        /// <summary>
        /// Получить имя зоны
        /// </summary>
        public string name
        {
            get
            {
                return _captureZone.name;
            }
        }
        /// <summary>
        /// Получить значение прогресс-бара владения/зачистки
        /// </summary>
        public float captureValue
        {
            get
            {
                return _captureValue;
            }
        }
        /// <summary>
        /// Получить состояние "Захватили/Очистили..."
        /// </summary>
        public bool isCaptured
        {
            get { return _isCaptured; }
        }

        /// <summary>
        /// Получить объект игровой зоны
        /// </summary>
        public CaptureZone captureZone
        {
            get
            {
                return _captureZone;
            }
        }
        /// <summary>
        /// Получить идентификатор владеющей команды.
        /// </summary>
        public int GetTeamOwnerId()
        {
            // Only team 0 can own a zone here. The result is -1 until the zone is captured with
            // nonzero progress, and 0 after that.
            if (_captureValue == 0 || !_isCaptured)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Получить идентификатор команды, производящей захват
        /// </summary>
        public int GetTeamCapturerId()
        {
            return _playerPresent ? 0 : -1;
        }
        /// <summary>
        /// Вызывается по факту входа игроков в зону
        /// </summary>
        private void OnActorEnter(CaptureZone cz, Game.Actor.IActor actor)
        {
            // Only the local player actor counts. Any other actor entering the zone is ignored.
            if (actor == Game.Actor.PlayerActor.instance)
            {
                _playerPresent = true;

                OnZoneStartCapturing();
                UpdateCapturingSpeed();
            }
        }
        /// <summary>
        /// Вызывается по факту выхода игрока из зоны.
        /// </summary>
        private void OnActorExit(CaptureZone cz, Game.Actor.IActor actor)
        {
            if (actor == Game.Actor.PlayerActor.instance)
            {
                // Leaving stops progress but keeps it. The speed is only ever 0 or 1, so
                // captureValue never decreases.
                _playerPresent = false;

                UpdateCapturingSpeed();
                OnZoneStopCapturing();
            }
        }
        /// <summary>
        /// Вызывается по факту удаления объекта(зоны)
        /// </summary>
        /// <remarks>Удаляет подписки на события</remarks>
        public void OnDestroy()
        {
            _captureZone.onActorEnter -= OnActorEnter;
            _captureZone.onActorExit -= OnActorExit;
        }

        private void UpdateCapturingSpeed()
        {
            _capturingSpeed = _playerPresent ? 1f : 0f;
        }

        private void OnZoneStopCapturing()
        {
            if (_owner.onZoneStopCapturing != null)
            {
                _owner.onZoneStopCapturing(this);
            }
        }

        private void OnZoneCaptured()
        {
            // This must be set before GetTeamOwnerId is called, because that method returns -1
            // while the zone is uncaptured.
            _isCaptured = true;

            // The state is Owned when the owner id matches the match team's index, and Enemy
            // otherwise.
            _captureZone.state = (GetTeamOwnerId() == _owner.team.index) ?
                CaptureZone.State.Owned :
                CaptureZone.State.Enemy;

            if (_owner.onZoneCaptured != null)
            {
                _owner.onZoneCaptured(this);
            }
        }

        private void OnZoneStartCapturing()
        {
            // A zone that is already captured raises no start-capturing event.
            if (!_isCaptured)
            {
                if (_owner.onZoneStartCapturing != null)
                {
                    _owner.onZoneStartCapturing(this);
                }
            }
        }

        private void SetCaptureValue(float val)
        {
            // Repeated values and values already at the ±1 limit are dropped. This way the
            // captured event fires only on the tick that first reaches the limit.
            if (_captureValue == val) return;

            if (_captureValue >= 1 && val >= 1) return;
            if (_captureValue <= -1 && val <= -1) return;

            // onZoneCaptured is raised before _captureValue is stored, so its listeners still read
            // the previous progress.
            if (UnityEngine.Mathf.Abs(val) >= 1)
            {
                val = UnityEngine.Mathf.Clamp(val, -1, 1);
                if (_playerPresent)
                {
                    OnZoneCaptured();
                }
            }

            _captureValue = val;

            if (_owner.onZoneCapturingValueChanged != null)
            {
                _owner.onZoneCapturingValueChanged(this);
            }
        }

        /// <summary>
        /// Вызывается периодически из корутины матча
        /// </summary>
        /// <param name="dt">Время в секундах, прошедшее с предыдущего обновления</param>
        public void Update(float dt)
        {
            // While the player is present, progress grows at 1 / 5 = 0.2 per second. At dt 0.5
            // that is +0.1 per tick, so it takes 10 ticks to go from 0 to 1.
            var newVal = _captureValue + _capturingSpeed * _capturingAbsoluteSpeed * dt;
            SetCaptureValue(newVal);
        }
    }
}
