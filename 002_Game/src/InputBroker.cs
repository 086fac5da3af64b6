/// <summary>
/// Брокер для работы с кнопками и джойстиками.
/// </summary>
public class InputBroker : Game.Core.Service, Game.Common.IUpdatable
{
    /// <summary>
    /// An axis value must be strictly above this to count as held for edge tracking. A value of
    /// exactly 0.5 counts as released, and negative deflection never counts.
    /// </summary>
    private const float AxisThreshold = 0.5f;

    private IInputSource _inputSource;

    private readonly System.Collections.Generic.List<InputState> _buttonStates = new System.Collections.Generic.List<InputState>();
    /// <summary>
    /// One entry per axis code queried so far. Entries are added lazily by GetAxis, GetAxisDown or
    /// GetAxisUp and are refreshed once per DoUpdate.
    /// </summary>
    private readonly System.Collections.Generic.List<InputState> _axisStates = new System.Collections.Generic.List<InputState>();

    public UINavigationOptions NavOptions { get; private set; }

    /// <summary>
    /// Two-sample history of whether an axis is past AxisThreshold; PrevState keeps the previous
    /// update's sample so that transitions can be detected.
    /// </summary>
    public class InputState
    {
        public ACode Code;
        public bool PrevState;
        public bool CurState;

        public InputState(ACode code)
        {
            Code = code;
        }
    }

    Game.Common.IUpdatable Game.Common.IUpdatable.next { get; set; }
    Game.Common.IUpdatable Game.Common.IUpdatable.prev { get; set; }

    /// <summary>
    /// The input source updates first, so the axis samples taken next see its fresh values.
    /// </summary>
    public void DoUpdate()
    {
        _inputSource.DoUpdate();
        UpdateAxisStates();
    }

    /// <summary>
    /// Each current sample moves into PrevState before a new one is taken, so a change shows as an
    /// edge lasting one update. For example, values 0.2 then 0.7 give Prev false and Cur true, and
    /// GetAxisDown returns true until the following update.
    /// </summary>
    private void UpdateAxisStates()
    {
        foreach (var axisState in _axisStates)
        {
            axisState.PrevState = axisState.CurState;
            axisState.CurState = GetAxis(axisState.Code) > AxisThreshold;
        }
    }

    #region Service

    /// <summary>
    /// Queries go through _inputSource, which exists only between Begin and End, so Begin must run
    /// before any query.
    /// </summary>
    public override void Begin()
    {
        Game.Common.UpdateQueue.AddToUpdateQueue(this);
        NavOptions = UnityEngine.ScriptableObject.CreateInstance<UINavigationOptions>();
        _inputSource = new DefaultInputSource();
    }

    public override void End()
    {
        Game.Common.UpdateQueue.RemoveFromUpdateQueue(this);
        _inputSource = null;
    }

    #endregion Service

    public bool GetButton(BCode buttonCode)
    {
        return _inputSource.GetButton(buttonCode);
    }

    public bool GetButtonDown(BCode buttonCode)
    {
        return _inputSource.GetButtonDown(buttonCode);
    }

    public bool GetButtonUp(BCode buttonCode)
    {
        return _inputSource.GetButtonUp(buttonCode);
    }

    public float GetAxis(ACode axisCode)
    {
        var res = _inputSource.GetAxis(axisCode);
        // Reading an axis registers it for tracking, so later GetAxisDown or GetAxisUp calls for
        // the same code can report edges.
        var state = _axisStates.Find(x => x.Code == axisCode);
        if (state == null)
        {
            _axisStates.Add(new InputState(axisCode));
        }

        return res;
    }

    /// <summary>
    /// The first call for an untracked code only registers it and returns false. Edges can show
    /// from the next DoUpdate on, when PrevState is false and CurState is true.
    /// </summary>
    public bool GetAxisDown(ACode axisCode)
    {
        bool res = false;
        var state = _axisStates.Find(x => x.Code == axisCode);
        if (state != null)
        {
            if (state.PrevState == false && state.CurState == true)
            {
                res = true;
            }
        }
        else
        {
            _axisStates.Add(new InputState(axisCode));
        }
        return res;
    }

    public bool GetAxisUp(ACode axisCode)
    {
        bool res = false;
        var state = _axisStates.Find(x => x.Code == axisCode);
        if (state != null)
        {
            if (state.PrevState == true && state.CurState == false)
            {
                res = true;
            }
        }
        else
        {
            _axisStates.Add(new InputState(axisCode));
        }
        return res;
    }
}
