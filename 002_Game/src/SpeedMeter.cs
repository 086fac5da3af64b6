/*
 * Shows a debug label with the player's speed, measured from how far PlayerActor moved over each
 * timeInterval. Start keeps one meter through the static instance and takes the main camera
 * position as the first sample; Update accumulates time and recomputes _speed; OnGUI draws it
 * where GetLabelRect places it.
 */
using UnityEngine;
using Game.Actor;

public class SpeedMeter : MonoBehaviour
{
	public bool showOnlyOnDevelop = true;
	public bool dontDestroyOnLoad = false;
	public bool snapToBottom = false;
	public bool snapToRight = false;
	public int fontSize = 25;
	public float timeInterval = 0.5f;

	/// <summary>
	/// Object of the first live meter; later meters destroy themselves in Start.
	/// </summary>
	public static GameObject instance = null;

	private float _frameTime = 0f;
	private Vector3 _startPosition;
	private float _speed;

	private void Start()
	{
		// Do not show if not debug built
		if(!Debug.isDebugBuild && showOnlyOnDevelop)
		{
			Destroy(this.gameObject);
		}

		if(instance != null)
		{
			Destroy(this.gameObject);
			return;
		}

		instance = this.gameObject;

		if(dontDestroyOnLoad) 
			DontDestroyOnLoad(this.gameObject);

		_frameTime = 0f;

		// The first sample comes from the main camera, not the player; later samples use the
		// player position.
		_startPosition = Camera.main.GetComponent<Transform>().position;
	}

	private void OnGUI()
	{
		GUIStyle style  = new GUIStyle("label");
		style.fontSize  = fontSize;

		Rect r = this.GetLabelRect();

		GUI.Label( r , "<color=#00ff00>SPD: " + _speed.ToString("N2") +" kM/H</color>", style);
	}

	private Rect GetLabelRect()
	{
		int leftOffsetPer = 0;
		int topOffsetPer = 0;
		int labelWidth = 250;
		int labelHeight = 50;

		if(snapToBottom)
		{
			// Snapping uses screen size; on a 1080-pixel-high screen the label top lands at 1030.
			topOffsetPer = Screen.height - labelHeight;
		}

		if(snapToRight)
		{
			leftOffsetPer = Screen.width - labelWidth;
		}
		else
		{
			leftOffsetPer = Screen.width/2 - (labelWidth/25);
		}

		Rect r = new Rect(
			leftOffsetPer,
			topOffsetPer,
			labelWidth,
			labelHeight
		);

		return r;
	}

	void Update ()
	{
		_frameTime += Time.smoothDeltaTime;

		if(_frameTime > this.timeInterval)
		{
			IActor player = PlayerActor.instance;
			if(player != null)
			{
				Vector3 newPosition = player.position;
				float distance = Vector3.Distance( _startPosition, newPosition);

				// Distance over elapsed time, times 3; 5 units moved in 0.5 s shows 30.00.
				_speed = distance / _frameTime * 3.0f;

				_startPosition = newPosition;
			}

			// The timer resets even without a player, so the next sample covers a fresh interval.
			_frameTime = 0f;
		}
	}
}
