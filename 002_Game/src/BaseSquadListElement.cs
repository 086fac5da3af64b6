/*
 * A list row for players in squad views that keeps all of its state in one SquadListElementData
 * object. The public properties only read or write fields of that object, and the ElementData
 * setter hands the same instance to the base class so both sides share it. Setting State stores
 * the value and then calls RefreshState, a virtual hook that does nothing here. OnAddPlayerClick
 * passes the row itself to the stored click callback. Awake replaces the data object made in the
 * constructor, so any value set on the element before Awake is dropped.
 */
using System;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Api.V1.Squads2;
using GameUI;
using UnityEngine;
using UnityEngine.UI;

public class BaseSquadListElement : BaseListElement 
{
    /// <summary>
    /// Backing store for every pass-through property below; it is replaced wholesale by the
    /// ElementData setter.
    /// </summary>
    private SquadListElementData _elementData;

    private Image _background;

    public BaseSquadListElement()
    {
        ElementData = new SquadListElementData();
    }

    public SquadListElementData ElementData
    {
        get
        {
            return _elementData;
        }
        set
        {
            _elementData = value;
            // Keeps the base class pointing at the same data instance, so data the base reads and
            // data this class writes stay one object.
            base.ElementData = _elementData;
        }
    }

    public Action<BaseSquadListElement> OnRowClick
    {
        get
        {
            return ElementData.OnRowClick;
        }
        set
        {
            ElementData.OnRowClick = value;
        }
    }

    public ClanPlayerProfileWrapper ClanPlayerProfileWrapperData
    {
        get
        {
            return ElementData.ClanPlayerProfileWrapperData;
        }
        private set
        {
            ElementData.ClanPlayerProfileWrapperData = value;
        }
    }

    public Relation ElementType
    {
        get
        {
            return ElementData.ElementType;
        }
        private set
        {
            ElementData.ElementType = value;
        }
    }

    public SocialFriendInfo FriendData
    {
        get
        {
            return ElementData.Friend;
        }
        private set
        {
            ElementData.Friend = value;
        }
    }

    public PlayerFromLastBattle PlayerFromLastBattleData
    {
        get
        {
            return ElementData.PlayerFromLastBattleData;
        }
        private set
        {
            ElementData.PlayerFromLastBattleData = value;
        }
    }

    public string PlayerId
    {
        get
        {
            return ElementData.PlayerId;
        }
        private set
        {
            ElementData.PlayerId = value;
        }
    }

    public SquadListElementState State
    {
        get
        {
            return ElementData.State;
        }
        set
        {
            ElementData.State = value;
            // The value is stored before the refresh, so an override of RefreshState sees the new
            // state.
            RefreshState();
        }
    }

    public virtual void AddedAsComponent()
    {

    }

    public virtual void OnAddPlayerClick()
    {
        if(OnRowClick != null)
        {
            OnRowClick(this);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Creates a fresh data object after base.Awake has run; callbacks or state assigned before
        // this point belong to the discarded instance.
        ElementData = new SquadListElementData();
    }

    protected override void Start()
    {
        // The background is cached here, but SetTransparency looks it up itself if it runs first.
        _background = GetComponent<Image>();
        base.Start();
    }

    public void PointerUp()
    {
        if (OnPointerUp != null)
        {
            OnPointerUp();
        }
    }

    public void PointerDown()
    {
        if (OnPointerDown != null)
        {
            OnPointerDown();
        }
    }

    public virtual void RefreshState()
    {

    }

    /// <summary>
    /// Alternating rows keep their colour and change only alpha: odd rows get 0.3 and even rows
    /// 0.5. With no Image on the object the method returns early and the base call is skipped.
    /// </summary>
    public override void SetTransparency(bool odd)
    {
        if (_background == null)
        {
            _background = GetComponent<Image>();
            if (_background == null)
            {
                return;
            }
        }

        _background.color = new Color(_background.color.r, _background.color.g, _background.color.b, odd ? 0.3f : 0.5f);

        base.SetTransparency(odd);
    }
}
