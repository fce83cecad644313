/*
 * Types an uppercase message into a UILabel one letter at a time with a coroutine. It dispatches
 * ON_COMPLETE_TEXT after the last letter and ON_CLOSE when the message is clicked closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggeringMessageActions : FMonoBehaviour
{
    public const string ON_COMPLETE_TEXT = "on_complete_text";
    public const string ON_CLOSE = "on_close";
    
    private float _letterDelay = 0.01f;
    private string _currentText;
    private string _currentFullText = string.Empty;

    public GameObject mainObject;
    public UILabel    uilabel;

    void Awake()
    {
    }

    public void setText(string pText)
    {
        mainObject.SetActive(true);
        _currentText     = string.Empty;
        uilabel.text     = _currentText;
        // Letters are taken from the uppercased copy, so the text is shown in capitals.
        _currentFullText = pText.ToUpper();

        // The running coroutine is stopped by name first, so two coroutines never append to the
        // same text.
        StopCoroutine("addLetter");
        StartCoroutine("addLetter", _letterDelay);
        uilabel.text     = string.Empty;
    }

    public void OnClick()
    {
        hideMessage();
		
		dispatchEvent(ON_CLOSE);
    }

    public void hideMessage()
    {
            // Stopping the coroutine means ON_COMPLETE_TEXT is not dispatched for a message hidden
            // before it finishes.
            StopCoroutine("addLetter");
            mainObject.SetActive(false);
    }

    IEnumerator addLetter(float pLetterDelay)
    {
        while (_currentText.Length != _currentFullText.Length)
        {
			// Letters are added only while PLAY_CLICKED is set. Otherwise the loop keeps waiting,
			// which delays completion.
			if (GameGlobalVariables.PLAY_CLICKED)
			{
	            _currentText += _currentFullText[_currentText.Length];
	            uilabel.text = _currentText;
			}
           yield return new WaitForSeconds(pLetterDelay);
        }
		
		// One more delay comes after the last letter before the completion event.
		yield return new WaitForSeconds(pLetterDelay);	
		
		dispatchEvent(ON_COMPLETE_TEXT);
	}
}
