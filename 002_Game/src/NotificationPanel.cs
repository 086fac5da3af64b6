/*
 * Shows a stack of notification blocks. Text comes from NotificationPanelMessage mail as a
 * localization key, or from direct Show calls. Each block gets a time-to-live in seconds. Update
 * counts each block down and hides it when it expires, and reaching capacity evicts the block with
 * the least time left. A removed block is destroyed only after its hide animation reports
 * completion. Control-scheme changes bring up a popup loaded from Resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core;
using Game.Localization;
using Game.Mail;
using UnityEngine;

public class NotificationPanelMessage : MailMessage
{
    /// <summary>
    /// No message id is passed to the base.
    /// </summary>
    public NotificationPanelMessage(string str) : base(StorageType.IMMEDIATE_NOTIFICATION, null)
    {
        Text = str;
    }

    public string Text { get; protected set; }

}

public class NotificationPanel : MonoBehaviour, IMailSubscriber<NotificationPanelMessage> 
{
    [SerializeField] private float _blockTtl;
    [SerializeField] private int _maxBlocksCount;
    [SerializeField] private NotificationBlock _notificationBlockPrefab;

    /// <summary>
    /// Maps each live block to its remaining seconds; a removed block leaves this map before it is
    /// destroyed.
    /// </summary>
    private readonly Dictionary<NotificationBlock, float> _blocks = new Dictionary<NotificationBlock, float>();
    private NotificationBlock _currentBlock;
    private GameObject _changeControlPopup;
        
    private void OnEnable()
    {
        MailMessenger.Subscribe<NotificationPanelMessage>(this);
        ControlManager.ControlChangedEvent += OnControlChanged;
    }

    private void OnDisable()
    {
        MailMessenger.Unsubscribe<NotificationPanelMessage>(this);
        ControlManager.ControlChangedEvent -= OnControlChanged;
    }

    private void Update()
    {
        if (_blocks.Count > 0)
        {
            // Iterates over a copy of the keys, because RemoveBlock removes entries from _blocks
            // inside the loop.
            foreach (var block in _blocks.Keys.ToList())
            {
                _blocks[block] -= Time.deltaTime;
                if (_blocks[block] <= 0)
                    RemoveBlock(block);
            }
        }
    }

    public void Show(string text)
    {
        // Makes room before adding. With _maxBlocksCount 3 and three blocks holding 2.0, 0.4 and
        // 1.1 seconds, the 0.4 block is hidden first.
        if (_blocks.Count >= _maxBlocksCount)
            RemoveBlock(SelectBlockWithMinTime());
            
        _currentBlock = Instantiate(_notificationBlockPrefab.gameObject).GetComponent<NotificationBlock>();
        _currentBlock.transform.SetParent(transform);
        _currentBlock.SetText(text);
        _currentBlock.Show();
        _blocks.Add(_currentBlock, _blockTtl);
    }

    /// <summary>
    /// The entry leaves _blocks at once, so it no longer ticks or counts toward capacity. The
    /// GameObject stays until the hide animation event arrives.
    /// </summary>
    private void RemoveBlock(NotificationBlock block)
    {
        _blocks.Remove(block);
        block.IsHideAnimationFinishedEvent += OnBlockWasHiddenEvent;
        block.Hide();
    }
	    
    private void OnBlockWasHiddenEvent(NotificationBlock block)
    {
        block.IsHideAnimationFinishedEvent -= OnBlockWasHiddenEvent;
        Destroy(block.gameObject);
    }

    /// <summary>
    /// Scans for the smallest remaining time. Because the test is &lt;=, ties go to the last of the
    /// equal blocks in enumeration order; for {2.0, 1.5, 1.5} the second 1.5 is returned.
    /// </summary>
    private NotificationBlock SelectBlockWithMinTime()
    {
        var result = _blocks.First();
        foreach (var item in _blocks)
        {
            if (item.Value <= result.Value)
                result = item;
        }
		
        return result.Key;
    }

    public void MailReceived(NotificationPanelMessage message)
    {
        // The message text is a localization key; null or empty messages show nothing.
        if(!string.IsNullOrEmpty(message.Text))
        {
            Show(Localization.GetText(message.Text, false));
        }
    }

    private void OnControlChanged(ControlManager.ControlType controlType)
    {
        // _changeControlPopup first holds the loaded prefab and then the instance placed under
        // this panel's parent. Later events only reactivate that instance. If the resource is
        // missing, the field stays null and the next event tries the load again.
        if (_changeControlPopup == null)
        {
            _changeControlPopup = (GameObject)Resources.Load("UI/Popups/ChangeControlsPopup");
            if (_changeControlPopup == null)
                return;
            _changeControlPopup = Instantiate(_changeControlPopup, transform.parent);
        }
        _changeControlPopup.SetActive(true);
    }
}
