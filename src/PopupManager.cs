/*
 * Shows popups one at a time, in request order, inside the active PopupHolder. A CreatePopup
 * overload loads or takes the prefab, deactivates it and parents it to the holder; passing the
 * result to ShowPopup queues it. On every frame with a non-empty queue, Update tries to show the
 * next popup, which needs the wait time to have run out and no popup to be current. Showing wires
 * close, closing and done-opening handlers, blocks the screen for blocking popups and tracks a
 * "popup" event through EventService. OnPopupClosed clears the current popup so the next one can
 * show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Commons.Utils;
using Commons.Controllers;
using Commons.Services.Events;
using Commons.Injector;

public class PopupManager : MonoBehaviour
{
	public event BasicEventHandler closeAll;
	public event PopupEventHandler onPopupShown;
	public event PopupEventHandler onPopupClosed;
	public event PopupEventHandler onPopupShowingComplete;

	/// <summary>
	/// Local scale given to every popup placed under a holder.
	/// </summary>
	public static Vector3 PopupSize = new Vector3(0.9f, 0.9f, 0.9f);
	
	/// <summary>
	/// A FIFO queue, so popups show in the order they were requested.
	/// </summary>
	private Queue<Popup> _popupQueue = new Queue<Popup>();
	private Popup _currentPopup;
	/// <summary>
	/// Read from realtimeSinceStartup when the popup shows, and used for the view time sent on
	/// close.
	/// </summary>
	private float _currentPopupOpenTime;
	
	/// <summary>
	/// Must be set, or found by Start, before any popup is created or shown: creation, layers and
	/// screen blocking all use it.
	/// </summary>
	public PopupHolder holder;
	
	private bool UnloadIsDone = true;
	private AsyncOperation unloadProgress = null;
	
	public Popup currentPopup 	{ get { return _currentPopup; } }
	
	public bool IsShowingPopup	{ get { return _currentPopup != null; } }

	/// <summary>
	/// Must be assigned before the first popup shows, since showing, button clicks and closing all
	/// track events through it.
	/// </summary>
	public IEventService EventService { protected get; set; }

	private MarketController marketController 
	{ 
		get 
		{
			return Context.Instance.GetObjectOrDefault<MarketController>("marketController", null);
		} 
	}
	
	
	/// <summary>
	/// Hides the current holder, then picks an active PopupHolder from the scene; the last one
	/// found wins, and the old holder is skipped because it is now inactive. If none is active the
	/// field keeps the old holder. Any current popup moves into the new holder, taking its layer,
	/// keeping its z, and getting PopupSize and its screen block.
	/// </summary>
	public void FindCurrentHolder()
	{
		if( holder != null ) {
			holder.gameObject.SetActive(false);
		}
		
		UnityEngine.Object[] objs = UnityEngine.Object.FindObjectsOfType(typeof(PopupHolder));
		PopupHolder activeHolder = null;
		
		foreach( UnityEngine.Object o in objs ) {
			PopupHolder ph = (PopupHolder) o;
			
			if( ph.gameObject.activeSelf ) {
				activeHolder = ph;
			}
		}
		
		if( activeHolder != null ) {
			this.holder = activeHolder;
			this.holder.UpdateBackgroundTexture();
			
			this.holder.backgroundObject.SetActive(false);
		
			if( _currentPopup != null ) {				
				foreach( Transform t in _currentPopup.GetComponentsInChildren<Transform>(true) ) {
					t.gameObject.layer = this.holder.gameObject.layer;
				}
				
				_currentPopup.gameObject.layer 				= this.holder.gameObject.layer;				
				float z 									= _currentPopup.transform.localPosition.z;
				_currentPopup.transform.parent 				= this.holder.transform;
				_currentPopup.transform.localPosition 		= new Vector3(0.0f, 0.0f, z);
				_currentPopup.transform.localScale 			= PopupSize;
				this.holder.ActivateBlock(_currentPopup.blockScreen, false);
			} else {
				this.holder.ActivateBlock(false, false);
			}
		}
	}
	
	
	void Start () 
	{
		FindCurrentHolder();
	}

	
	/// <summary>
	/// Always activates the holder. False blocks input with the holder's block and disables the
	/// ScreenController if one is registered; true unblocks and re-enables it.
	/// </summary>
	void SetScreenActive(bool active)
	{
		holder.gameObject.SetActive(true);
		holder.ActivateBlock(!active, true);
		
		ScreenController screenController = Context.Instance.GetObjectIfExists<ScreenController>("screenController", null);
		
		if (screenController != null)
		{
			screenController.enabled = active;
		}
		
	}
	
	/// <summary>
	/// Shows the popup
	/// </summary>
	/// <param name="popup">Popup.</param>
	public void ShowPopup(Popup popup)
	{
		ShowPopup(popup, false, false);
	}
	
	/// <summary>
	/// Shows the popup
	/// </summary>
	/// <param name="popup">Popup.</param>
	/// <param name="forceCloseAll">Force close all.</param>
	public void ShowPopup(Popup popup, bool forceCloseAll, bool unique)
	{	
		// Drops the request when unique is set and a popup of the same exact type is shown or
		// queued. It is also dropped when a force-close-all request arrives while the wait time is
		// still running; ordinary requests are still queued during the wait.
		if ((unique && IsPopupQueued(popup)) || ((HasPopupWaitTime) && (forceCloseAll != false)))
		{
			return;
		}
		
		if (_currentPopup != null)
		{
			// Records the type name of the popup that was on screen when this one was requested.
			popup.CurrentOnShow = _currentPopup.GetType().Name;
		}
		
		if (forceCloseAll)
		{
			if (marketController != null)
			{
				marketController.Close(false);
			}
			
			// Force-closes the current popup and empties the queue, so this popup is the only one
			// queued.
			ForceCloseAll();
		}
		
		AddPopupToShowList(popup);
	}
	
	
	private void AddPopupToShowList(Popup popup)
	{
		_popupQueue.Enqueue(popup);
	}
	
	private void TestShowPopup()
	{
		if (CanShowPopup())
		{
			Popup popup = _popupQueue.Peek();
			_popupQueue.Dequeue();			
			
			_currentPopup 					= popup;
			// realtimeSinceStartup ignores timeScale, so the view time sent on close also counts
			// time spent paused.
			_currentPopupOpenTime 			= Time.realtimeSinceStartup;
			
			ListenButtonEvents();
			
			popup.gameObject.SetActive(true);
			popup.gameObject.layer 			= holder.gameObject.layer;
			
			popup.Closed += OnPopupClosed;
			// Removing before adding keeps HandleClosing from being attached twice when the same
			// popup is shown again. The Closed and DoneOpening handlers instead detach themselves
			// when they fire.
			popup.Closing -= HandleClosing;
			popup.Closing += HandleClosing;
			popup.Init();
			
			// The popup and all its children, inactive ones included, take the holder's layer.
			foreach(Transform t in popup.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.layer 			= holder.gameObject.layer;
			
			}
			
			// Blocking popups block input and disable the ScreenController; HandleClosing undoes
			// this when the popup starts closing.
			SetScreenActive(!popup.blockScreen);
			
			if (onPopupShown != null)
			{
				onPopupShown(popup, new BasicEventArgs());
			}
			

			EventService.trackEvent(
				"popup",
				new Dictionary<string, object> {
					{ "Action", "open" },
					{ "Popup", _currentPopup },
					{ "Type", _currentPopup.GetType().Name }
				}
			);
			
			popup.DoneOpening += OnPopupDoneOpening;
			
			if (popup.blockScreen)
			{
				UIButtonMessage backButton = holder.backgroundObject.GetComponentInChildren<UIButtonMessage>();
				if (backButton != null)
				{
					// Clicks on the blocking background send their message to the popup's
					// GameObject.
					backButton.target = CurrentPopupObject;
				}
			}
			
			if (!UnloadIsDone || ((this.unloadProgress != null) && (!this.unloadProgress.isDone)))
			{
				Debug.Log("Unload Assets still in progress.");
			}
			
		}
		
	}
	
	/// <summary>
	/// Listens clicks on the buttons defined on the Popup
	/// </summary>
	private void ListenButtonEvents()
	{
		if (!_currentPopup.TrackButtonEvents)
		{
			return;
		}

		// Each click tracks a "buttonClick" event with the button's functionName. The lambda
		// captures this popup, so the event still names it after it stops being current.
		Popup popup = _currentPopup;

		foreach (UIButtonMessage buttonMessage in popup.GetComponentsInChildren<UIButtonMessage>(true))
		{
			UIEventListener.Get(buttonMessage.gameObject).onClick += (go) => {
				if (popup != null && go != null)
				{
					UIButtonMessage uibutton = go.GetComponent<UIButtonMessage>();
					if (uibutton != null)
					{
						EventService.trackEvent(
							"popup",
							new Dictionary<string, object> {
								{ "Action", "buttonClick" },
								{ "Popup", popup },
								{ "Type", popup.GetType().Name },
								{ "FunctionName", uibutton.functionName }
							}
						);
					}
				}
			};
		}
	}
	
	/// <summary>
	/// Reactivates the screen when the popup starts closing
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	private void HandleClosing(object sender, CancellableEventArgs e) {
		SetScreenActive(true);
	}
	
	/// <summary>
	/// Determines whether this instance can show popup.
	/// </summary>
	/// <returns><c>true</c> if this instance can show popup; otherwise, <c>false</c>.</returns>
	private bool CanShowPopup()
	{
		// The wait time counts down only here, so it drains by frame time only while popups are
		// queued, and nothing shows until it reaches zero. For example, 2 seconds of wait with a
		// waiting queue at 60 fps holds the queue for about 120 frames.
		if( HasPopupWaitTime ) {
			_showPopupWaitSecs -= Time.deltaTime;
			return false;
		}
		
		if (_currentPopup != null)
		{
			return false;
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Instantiates a popup of the specified type, assigns its data and places it in the holder
	/// </summary>
	/// <param name="popupName">Popup name.</param>
	/// <param name="data">Data.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T CreatePopup<T>(string popupName, PopupData data) where T : Popup
	{
		return CreatePopup<T>(popupName, data, this.holder.transform);
	}
	
	public T CreatePopup<T>(string popupName, PopupData data, Transform holder) where T : Popup
	{
		T popup = CreatePopup<T>(popupName, holder);
		
		popup.Data = data;
		
		return popup;
	}
	
	public Popup CreatePopup(string popupName, PopupData data)
	{
		Popup popup = CreatePopup(popupName);
		
		popup.Data = data;
		
		return popup;
	}
	
	public Popup CreatePopup(string popupName)
	{
		return CreatePopup<Popup>(popupName);
	}
	
	public T CreatePopup<T>(string popupName) where T : Popup
	{
		return CreatePopup<T>(popupName, this.holder.transform);
	}
	
	/// <summary>
	/// Every overload ends in the GameObject overload. This one loads the prefab by name from
	/// Resources under Prefabs/Popups and instantiates it.
	/// </summary>
	public T CreatePopup<T>(string popupName, Transform holder) where T : Popup
	{
		UnityEngine.Object popupObj = Resources.Load("Prefabs/Popups/" + popupName);
		
		GameObject instance = (GameObject) Instantiate(popupObj);
		
		return CreatePopup<T>(instance, popupName, holder);
	}
	
	public T CreatePopup<T>(GameObject popupObj, string popupName) where T : Popup
	{
		return CreatePopup<T>(popupObj, popupName, this.holder.transform);
	}
	
	public T CreatePopup<T>(GameObject popupObj, string popupName, Transform holder) where T : Popup
	{
		// Falls back to the manager's holder when none is given. The object stays inactive until
		// TestShowPopup shows it, keeps its z, and is centred and scaled to PopupSize. Its root
		// must carry a Popup component that is a T, or the cast throws.
		if (holder == null)
		{
			holder = this.holder.transform;
		}

		popupObj.SetActive(false);
		
		T popup = (T) popupObj.GetComponent<Popup>();
		popup.popupName = popupName;
		
		float z 						= popupObj.transform.localPosition.z;
		popupObj.transform.parent 		= holder;
		popupObj.transform.localPosition = new Vector3(0.0f, 0.0f, z);
		popupObj.transform.localScale = PopupSize;
		
		return popup;
	}
	
	/// <summary>
	/// Handles the popups closing event
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	private void OnPopupClosed(object sender, BasicEventArgs e) 
	{
		Popup popup = (Popup) sender;
		// Detaches itself so a popup shown again is not handled twice.
		popup.Closed -= OnPopupClosed;
		
		if (onPopupClosed != null)
		{
			onPopupClosed(sender, e);
		}

		if (_currentPopup != null)
		{
			float realtimeSinceStartup = Time.realtimeSinceStartup;
			int viewTime = 0;
			// Sends the seconds on screen, rounded with Math.Round, which rounds halves to even:
			// opened at 12.0 and closed at 14.5 gives 2. If the clock has not moved past the open
			// time, 0 is sent.
			if (realtimeSinceStartup > _currentPopupOpenTime) 
			{
				viewTime = (int)Math.Round(realtimeSinceStartup - _currentPopupOpenTime);
			}
			
			EventService.trackEvent(
				"popup",
				new Dictionary<string, object> {
					{ "Action", "close" },
					{ "Popup", _currentPopup },
					{ "Type", _currentPopup.GetType().Name },
					{ "Time", viewTime }
				}
			);

			// Clearing this lets Update show the next queued popup.
			_currentPopup = null;
		}
		
	}
	
	
	private void OnPopupDoneOpening(object sender, BasicEventArgs e)
	{
		Popup popup = (Popup) sender;
		popup.DoneOpening -= OnPopupDoneOpening;
		
		if (onPopupShowingComplete != null)
		{
			onPopupShowingComplete(sender, e);
		}
	}
	
	
	IEnumerator UnloadAssets() 
	{
		this.UnloadIsDone = false;
		yield return new WaitForSeconds(1f);
		
		if (this.unloadProgress == null || this.unloadProgress.isDone)
		{
			this.unloadProgress = Resources.UnloadUnusedAssets();
			
			Debug.Log("Unloading Unused Assets.");
		}
		else
		{
			Debug.Log("UnloadUnusedAssets is still working.");
		}
			
		yield return new WaitForSeconds(20f);
		
		this.UnloadIsDone = true;
		
		yield return null;
	}
	
	
	void Update() {
		if( _popupQueue.Count > 0 ) {
			TestShowPopup();
		}
	}
	
	/// <summary>
	/// Force the current opened popup (if any) to close
	/// </summary>
	public bool ForceClose()
	{
		bool wasClosed = false;
		
		// When a popup is current, only it is force-closed. Otherwise the first queued popup is
		// removed and force-closed, and closeAll is raised. The return value says whether anything
		// was closed.
		if (_currentPopup != null)
		{
			_currentPopup.ForceClose();
			wasClosed = true;
		}
		else if (_popupQueue.Count > 0)
		{
			_popupQueue.Dequeue().ForceClose();
			
			if (closeAll != null)
			{
				closeAll(this, new BasicEventArgs());
			}
			
			wasClosed = true;
		}
		
		return wasClosed;
	}
	
	
	public bool ForceCloseAll()
	{
		bool wasClosed = false;
		
		wasClosed = ForceClose();
		
		// The rest of the queue is dropped without being force-closed.
		_popupQueue.Clear();
		
		return wasClosed;
	}
	
	/// <summary>
	/// Returns true if there is a popup of blocker type opened
	/// </summary>
	/// <returns></returns>
	public bool IsBlockerPopupOpened()
	{
		if( _currentPopup != null && _currentPopup.blockScreen ) {
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Determines if a popup is the queued to be displayed or its already being displayed
	/// </summary>
	/// <param name="popup">Popup.</param>
	public bool IsPopupQueued(Popup popup)
	{
		// Compares exact runtime types, so a subclass does not match.
		if (_currentPopup != null && _currentPopup.GetType() == popup.GetType())
		{
			return true;
		}
		
		foreach(Popup p in _popupQueue)
		{
			if (popup.GetType() == p.GetType())
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Determines whether this instance is popup queued the specified T.
	/// </summary>
	/// <returns><c>true</c> if this instance is popup queued the specified popup; otherwise, <c>false</c>.</returns>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public bool IsPopupQueued<T>()
	{
		// Unlike the overload above, is also matches subclasses of T, and it is false when no
		// popup is current.
		if (_currentPopup is T)
		{
			return true;
		}
		
		foreach(Popup p in _popupQueue)
		{
			if (p is T)
			{
				return true;
			}
		}		
		
		return false;
	}
	
	/// <summary>
	/// Seconds to hold back queued popups. Any value above zero blocks showing and force-close-all
	/// requests, and ClearShowPopupWaitTime lifts the hold at once.
	/// </summary>
	private float _showPopupWaitSecs;
	private bool HasPopupWaitTime	{ get { return _showPopupWaitSecs > 0.0f; } }
	public void SetShowPopupWaitTime(float seconds)
	{
		_showPopupWaitSecs = seconds;
	}
	public void ClearShowPopupWaitTime()
	{
		_showPopupWaitSecs = 0.0f;
	}

	public GameObject CurrentPopupObject
	{
		get
		{
			return (_currentPopup != null) ? _currentPopup.gameObject : null;
		}
	}
	
}
