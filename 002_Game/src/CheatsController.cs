/*
 * Draws a cheat menu with Unity's immediate-mode GUI, and only in development builds. Subclasses
 * override RegisterCheatsInUI and call RegisterCheatInUI to fill the entry list. Awake runs that
 * registration first, then scales the window, toggle button and rows from 1024x768 to the current
 * screen and sizes the scroll content to the entry count. DoMyWindow draws each entry as a button
 * that calls its action with the stored parameter, or as a label for separators.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BuildSettings;

public class CheatsController : MonoBehaviour {
	
	/// <summary>
	/// Holds the first controller's GameObject; while it is set, Start destroys any later
	/// controller.
	/// </summary>
	public static GameObject instance;
	public bool dragable;
	public bool onlyOnThisScene = true;

	public float targetResolutionX = 1024;
	public float targetResolutionY = 768;

	public float windowHeight = 200f;
	public float windowWidth = 200f;
	public Rect cheatsButtonRect = new Rect(20f, 20f, 200f, 80f);
	public float listElementHeight = 80f;
	public float elmentsPudding = 30f;

	private Rect _windowRect = new Rect(20f, 20f, 320f, 350f);
	private Rect _scrollRect = new Rect(20f, 20f, 300f, 300f);
	private Rect _scrollActiveRect = new Rect(0f, 0f, 400f, 400f);

	private bool _showWindow;
	private Vector2 _scrollPosition = Vector2.zero;
	private int _elementsCount = 2;
	private float _heightFix = 1f;

	private Vector2 elementsOffset;
	private bool isAllCheatsRegistered;

	private List<CheatListElement> _cheatsElements = new List<CheatListElement>();

	class CheatListElement {
		public string caption = string.Empty;
		public Func<string> captionParam;
		public bool isSeparator = false;
		public float param = 0f;
		public Action<float> cheatFunction = null;
	}

	protected virtual void Awake() {
		RegisterCheatsInUI();
		// Vertical scale from the reference height. For example, a 1536-pixel-high screen gives
		// 1536 / 768 = 2, which doubles the row height, the padding and the close button.
		_heightFix = Screen.height/targetResolutionY;
		FixWindowSizeToResolution();
		FixButtonSizeToResolution();

		// This must follow FixWindowSizeToResolution, because the scroll area is derived from the
		// already scaled window rect.
		_scrollRect = GetScrolViewRect();

		listElementHeight = listElementHeight * _heightFix;
		elmentsPudding = elmentsPudding * _heightFix;
		_elementsCount = _cheatsElements.Count + 1;
		// The content height leaves room beyond the rows. With three cheats and a scale of 2, each
		// row is 160 plus 60 padding, _elementsCount is 4, and the height is 220 * 5 = 1100.
		_scrollActiveRect = new Rect(0, 0, _scrollRect.width, (listElementHeight + elmentsPudding)*(_elementsCount + 1));
	}

	protected virtual void Start() {
		if (instance != null) {
			Destroy(gameObject);
			return;
		}

		instance = gameObject;

		if (!onlyOnThisScene) {
			DontDestroyOnLoad(gameObject);
		}
	}

	private void OnGUI() {
		if ( !BuildInfo.isDevelopmentBuild  ) {
			return;
		}

		if (GUI.Button( cheatsButtonRect, "Cheats" )) {
			_showWindow = !_showWindow;
		}

		if (_showWindow) {
			// GUI.Window returns the rect after any dragging, so storing it back keeps the new
			// position across frames.
			_windowRect = GUI.Window( 0, _windowRect, DoMyWindow, "Cheats" );
		}
	}

	void DoMyWindow(int windowID) {
		GUIStyle horizontalScrollbar = new GUIStyle( "horizontalscrollbar" );
		GUIStyle verticalscrollbar = new GUIStyle( "verticalscrollbar" );

		horizontalScrollbar.fixedHeight = 40f;
		verticalscrollbar.fixedWidth = 40f;

		_scrollPosition = GUI.BeginScrollView( _scrollRect, _scrollPosition, _scrollActiveRect,
		                                      horizontalScrollbar,
		                                      verticalscrollbar );
		
		CheatListElement element = null;

		for (int i = 0; i < _cheatsElements.Count; i++) {
			elementsOffset.y = ( listElementHeight + elmentsPudding ) * i;
			element = _cheatsElements[i];
			// captionParam is called on every GUI pass, so the caption shows the current value,
			// with caption used as the format string.
			string text = element.captionParam != null ? string.Format( element.caption, element.captionParam() ) : element.caption;

			if ( !element.isSeparator ) {
				// The action runs only on the frame the button is clicked, and only if one was
				// registered.
				if ( GUI.Button( new Rect( 0f, 
				                          elementsOffset.y, 
				                          _scrollRect.width, 
				                          listElementHeight ), text ) && element.cheatFunction != null) {
					element.cheatFunction( element.param );
				}					
			}
			else {
				GUI.Label( new Rect( 0f, 
				                          elementsOffset.y, 
				                          _scrollRect.width, 
				                          listElementHeight ), text );				
			}
		}

		GUI.EndScrollView();

		float closeButtonSize = 60f * _heightFix;
		
		if ( GUI.Button( new Rect(_windowRect.width - closeButtonSize, 0f, closeButtonSize, closeButtonSize), "X" ) ) {
			_showWindow = !_showWindow;
		}

		if (dragable) {
			// This is called after all the controls so they take their clicks first; without a
			// rect, the whole window becomes the drag area.
			GUI.DragWindow();
		}
	}

	private void FixWindowSizeToResolution() {
		float widthAdapter = Screen.width / targetResolutionX;
		float heightAdapter = Screen.height / targetResolutionY;

		windowWidth *= widthAdapter;
		windowHeight *= heightAdapter;

		// windowWidth and windowHeight are scaled in place before centring. For example, a
		// 2048x1536 screen turns 200x200 into 400x400, placed at (824, 568).
		_windowRect = new Rect( ( Screen.width / 2 ) - (windowWidth / 2f), ( Screen.height / 2 ) - (windowHeight / 2f), windowWidth, windowHeight );
	}

	private void FixButtonSizeToResolution() {
		float widthAdapter = Screen.width / targetResolutionX;
		float heightAdapter = Screen.height / targetResolutionY;

		cheatsButtonRect = new Rect(cheatsButtonRect.x * widthAdapter, 
		                            cheatsButtonRect.y * heightAdapter, 
		                            cheatsButtonRect.width * widthAdapter, 
		                            cheatsButtonRect.height * heightAdapter);
	}

	/// <summary>
	/// Centres a scroll area of 75% width and 65% height inside the window; for a 400x400 window
	/// that is 300x260 at (50, 70).
	/// </summary>
	private Rect GetScrolViewRect() {
		float width = _windowRect.width * 0.75f;
		float height = _windowRect.height * 0.65f;
		float x = _windowRect.width / 2f - width / 2f;
		float y = _windowRect.height / 2f - height / 2f;

		return new Rect( x, y, width, height );
	}

	protected void ShowCheatWindow() {
		_showWindow = true;
	}

	protected void HideCheatWindow() {
		_showWindow = false;
	}

	protected virtual void RegisterCheatsInUI() {
		
		if (isAllCheatsRegistered) {
			return;
		}

		isAllCheatsRegistered = true;
	}

	protected void RegisterCheatInUI(string caption, Action<float> action, float param) {
		RegisterCheatInUI( caption, null, action, param, false );
	}

	protected void RegisterCheatInUI(string caption, Action<float> action, float param, bool isSeparator) {
		RegisterCheatInUI( caption, null, action, param, isSeparator );
	}

	/// <summary>
	/// Entries are appended, so rows appear in registration order; only entries added before Awake
	/// counts them get room in the scroll content.
	/// </summary>
	protected void RegisterCheatInUI(string caption, Func<string> captionParam, Action<float> action, float param, bool isSeparator) {
		CheatListElement element = new CheatListElement();

		element.caption = caption;
		element.captionParam = captionParam;
		element.isSeparator = isSeparator;
		element.cheatFunction = action;
		element.param = param;

		_cheatsElements.Add( element );
	}
}
