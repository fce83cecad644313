/*
 * A single-instance message box types each text in upper case, letter by letter, beside an avatar.
 * It queues new texts while one is on screen, and a separate message button replays or cuts short
 * the current text. ShowNewMessage dispatches ON_NEW_MESSAGE and hands a MessageBoxEntry to
 * ShowMessage. ShowMessage either starts the AnimationDelay-then-AddLeterDelay coroutine chain or
 * appends the entry to pending. Clicks only set _pendingSpeedUp and _pendingHide, which those
 * coroutines poll every frame. All waits stop counting while the ContextPausingManager fetched in
 * OnEnable reports a pause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garravel.NGUI;
using UnityEngine;

public sealed class MessageBox : FMonoBehaviour {
	
	public static float MessageDelay = 2f;
	private const float PULSE_DURATION = 0.2f;
	public static float LeterDelay = 0.01f;
	
	public const string REPLY_MESSAGE = "reply_message";
	public const string ON_COMPLETE = "on_complete";
	public const string ON_HIDE_MESSAGE = "on_hide_message";
	public const string ON_NEW_MESSAGE = "on_new_message";
	
	private string[] messages = new string[0];
	
	private UnityEngine.Animation _buttonPopupAnimation;
	
	private static MessageBox _myInstance;
	
	private UILabel _textLabel;
	private UIButton _textContentButton;
	
	private UIButton _lastMsgButton;
	private UnityEngine.GameObject _textConentet;
	private UnityEngine.GameObject _lastMsgGO;
	private UnityEngine.GameObject _buttonPulseOverlay;
	
	private int currentMessage = 0;
	private UITexture _avatarTexture;
	
	private bool _pendingSpeedUp = false;
	private bool _pendingHide = false;
	
	private List<MessageBoxEntry> pending = new List<MessageBoxEntry>();
	private MessageBoxEntry lastMessage = null;
	
	public bool inProgress {
		get;
		private set;
	}
	
	public static MessageBox GetInstance () {
		return _myInstance;
	}
	
	/// <summary>
	/// A second instance removes only this component and keeps its GameObject. The button animation
	/// is cached before that check.
	/// </summary>
	private new void Awake () {
		_buttonPopupAnimation = transform.parent.Find("MessageButton").animation;
		
		if (_myInstance == null) {
			_myInstance = this;
		} else {
			Destroy(this);
			return;
		}
	}
	
	private new void OnDestroy() {
		if (_textContentButton != null) {
			EventDelegate.Remove(_textContentButton.onClick, OnClickBody);
		}
		
		if (_lastMsgButton != null) {
			EventDelegate.Remove(_lastMsgButton.onClick, OnClickLastMessageButton);
		}
		
		StopPulseOverlay();
		
		pending.Clear();
		lastMessage = null;
	}
	
	private void Start () {
		_lastMsgGO = transform.parent.FindChild("MessageButton").gameObject;
		_lastMsgButton = _lastMsgGO.GetComponent<UIButton>();
		_buttonPulseOverlay = _lastMsgGO.transform.FindChild("OverlayPulse").gameObject;
		_buttonPulseOverlay.SetActive(false);
		
		_textLabel = transform.FindChild("TextContent/Label").GetComponent<UILabel>();
		if (DeviceDetector.isLowEndDevice()) {
			_textLabel.effectStyle = UILabel.Effect.Shadow;
		}
		_textContentButton = transform.FindChild("TextContent/LabelBG").GetComponent<UIButton>();
		
		if (_textContentButton) {
			EventDelegate.Add(_textContentButton.onClick, OnClickBody);
		}
		
		if (_lastMsgButton) {
			EventDelegate.Add(_lastMsgButton.onClick, OnClickLastMessageButton);
		}
		
		_textConentet = transform.FindChild("TextContent").gameObject;
		
		_avatarTexture = transform.FindChild("avatarBackGround/avatar").GetComponent<UITexture>();
		SetText(string.Empty);
	}
	
	/// <summary>
	/// IsGamePaused reads pausingManager, so the coroutines rely on it being set here while the box
	/// is enabled.
	/// </summary>
	private new void OnEnable() {
		pausingManager = ContextPausingManager.getInstance();
	}
	
	private new void OnDisable() {
		StopTypingSound();
		pausingManager = null;
		soundControl = null;
	}
	
	
	/// <summary>
	/// While a message is showing, the button cuts it short; otherwise it replays the last entry.
	/// </summary>
	private void OnClickLastMessageButton() {
		if (inProgress) {
			HideCurrentMessageInstantly();
		} else {
			ShowLastMssage();
		}
	}
	
	private void OnClickBody() {
		SpeedUpMessage();
	}
	
	private void SpeedUpMessage() {
		if (inProgress) {
			_pendingSpeedUp = true;
		}
	}
	
	/// <summary>
	/// Setting both flags ends typing at once and skips the closing wait, whereas speed-up alone
	/// only completes the text.
	/// </summary>
	private void HideCurrentMessageInstantly() {
		if (inProgress) {
			_pendingSpeedUp = true;
			_pendingHide = true;
		}
	}
	
	
	public void ShowNewMessage (string text, Texture2D avatar, bool pShowImmedietly = false) {
		dispatchEvent(ON_NEW_MESSAGE);
		ShowMessage(new MessageBoxEntry(text, avatar), pShowImmedietly);
	}
	
	private void showButton() {
		_buttonPopupAnimation.Play();
	}
	
	private void ShowMessage (MessageBoxEntry message, bool pShowImmedietly = false) {
		// An immediate show drops the queue and stops both named coroutines, the sound and the
		// pulse. It also clears inProgress so the new entry starts right away.
		if (pShowImmedietly) {
			pending.Clear();
			StopCoroutine("AddLeterDelay");
			StopCoroutine("AnimationDelay");
			StopPulseOverlay();
			StopTypingSound();
			inProgress = false;
		}
		
		// Only the first message plays the button pop-up animation, since lastMessage is reset to
		// null only in OnDestroy.
		if (lastMessage==null) {
			showButton();
		}
		if (!inProgress) {
			_pendingSpeedUp = false;
			_pendingHide = false;
			inProgress = true;
			
			SetText(string.Empty);
			
			_avatarTexture.mainTexture = message.avatar;
			
			animation.Play("MessageStart");
			
			StartCoroutine("AnimationDelay", message.message);
			
			if (message.isNew) {
				message.isNew = false;
				PulseOverlay();
			}
			
			lastMessage = message;
		} else if (message.isNew) {
			pending.Add(message);
		}
	}
	
	
	private void PulseOverlay() {
		
		_buttonPulseOverlay.SetActive(true);
		UIUtils.SetUIAlpha(_buttonPulseOverlay, 0f);
		// PingPong at 0.2 s per direction makes the overlay pulse 0→1→0 every 0.4 s until
		// StopPulseOverlay runs.
		TweenAlpha alpha = TweenAlpha.Begin(_buttonPulseOverlay, PULSE_DURATION, 1f);
		alpha.from = 0f;
		alpha.to = 1f;
		alpha.style = UITweener.Style.PingPong;
	}
	
	private void StopPulseOverlay() {
		Garravel.Tweening.TweenUtils.StopAllUITweens(_buttonPulseOverlay, true);
		_buttonPulseOverlay.SetActive(false);
	}
	
	public void ShowLastMssage () {
		if (lastMessage != null) {
			ShowMessage(lastMessage);
			dispatchEvent(REPLY_MESSAGE);
		}
	}
	
	private System.Collections.IEnumerator AnimationDelay (string text) {
		// Nothing advances until GameGlobalVariables.PLAY_CLICKED turns true.
		while(!GameGlobalVariables.PLAY_CLICKED){
			yield return null;
		}
		// Waits 0.4 s of unpaused time before typing; either click flag cuts the wait short.
		float delayLeft = 0.4f;
		while (delayLeft > 0 && !_pendingSpeedUp && !_pendingHide) {
			yield return null;

			if (!IsGamePaused)
				delayLeft -= Time.deltaTime;
		}
		text = text.ToUpper();
		StartCoroutine("AddLeterDelay", text);
	}

	private System.Collections.IEnumerator AddLeterDelay(string text)
	{
		while(!GameGlobalVariables.PLAY_CLICKED){
			yield return null;
		}
        inProgress = true;

        SetText(string.Empty);

        if (!_pendingHide)
        {
            for (int i = 0; i < text.Length; i++)
            {
                // The typing sound plays only for letters typed at normal pace in unpaused time.
                if (!_pendingSpeedUp && !_pendingHide && !IsGamePaused)
                {
                    PlayTypingSound();
                }

                SetText(_textLabel.text + text[i]);

                float timeToNextLetter = LeterDelay;
                // Once _pendingSpeedUp is set this loop no longer yields, so all remaining letters
                // are added within the same frame. Otherwise, with LeterDelay 0.01 s at 60 fps,
                // each letter takes one frame.
                while (timeToNextLetter > 0 && !_pendingSpeedUp && !_pendingHide)
                {
                    yield return null;

                    if (!IsGamePaused)
                        timeToNextLetter -= Time.deltaTime;
                    else
                        StopTypingSound();
                }
            }

            SetText(text);
            StopTypingSound();
            // Clearing speed-up here means the first click completes the text and a second click
            // is needed to skip the MessageDelay wait of 2 s.
            _pendingSpeedUp = false;
            float restTime = MessageDelay;
            while (restTime > 0 && !_pendingSpeedUp && !_pendingHide)
            {
                yield return null;

                if (!IsGamePaused)
                    restTime -= Time.deltaTime;
            }
        }

		_pendingSpeedUp = false;	
		_pendingHide = false;	
		currentMessage++;
        // currentMessage walks messages, and once it passes the last index the box closes. With
        // the initial empty array, 1 exceeds −1, so the box closes after one text.
        if (currentMessage > messages.Length - 1)
        {
            _lastMsgGO.SetActive(true);
            currentMessage = 0;
            animation.Play("MessageEnd");
            dispatchEvent(ON_HIDE_MESSAGE);
            SoundControl lSoundControl = SoundControl.getInstance();
            if (lSoundControl != null)
            {
                lSoundControl.playSound("btnX", false);
            }
            inProgress = false;
            SetText(string.Empty);

            // isCompleted makes ON_COMPLETE fire once per entry and not again on replays.
            if (!lastMessage.isCompleted)
            {
                lastMessage.isCompleted = true;
                dispatchEvent(ON_COMPLETE);
            }

            if (pending.Count > 0)
            {

                // The queue is first in, first out, and the next entry starts through ShowMessage.
                // The pulse stops only once pending is empty.
                MessageBoxEntry nextMessage = pending[0];
                pending.RemoveAt(0);
                ShowMessage(nextMessage);
            }
            else
            {
                StopPulseOverlay();
            }
        }
        else
        {
            StartCoroutine("AddLeterDelay", messages[currentMessage]);
        }
	}
	
	
	void SetText(string text){
		// Empty text also hides the TextContent object; non-empty text calls the label's Update
		// straight away.
		bool lIsTextSet = !string.IsNullOrEmpty(text);
		_textLabel.text = text;
		_textConentet.SetActive(lIsTextSet);
		if(lIsTextSet){
			_textLabel.Update();
		}
	}

	#region SoundControl

	private SoundControl soundControl	= null;
	
    private bool IsGamePaused
    {
        get
        {
            return pausingManager.isPause;
        }
    }
	
	private ContextPausingManager pausingManager;
	
	private void PlayTypingSound()
	{
		// The sound control is fetched lazily and cleared in OnDisable, so it is looked up again
		// after the box is re-enabled.
		if (soundControl == null) {
			soundControl = SoundControl.getInstance();
		}
		if(soundControl != null)
		{	
			soundControl.playSound("txtLoop", false);
		}
	}

	private void StopTypingSound()
	{
		if (soundControl) {
			soundControl.playSound("txtLoop", true);
		}
	}

	#endregion
}
