/*
 * Drives a single shared modal dialog with a blocker behind it. Each Show variant stops pending
 * coroutines, stores callbacks, fills the labels, hides every button and enables only its own,
 * then shows the contents and replays the slide-in tween from its start. Button handlers run the
 * stored callback and then hide unless otherDialogFollows is set. Hiding plays the tween backward,
 * and FinishHide, attached through the cached ed delegate, deactivates the contents and blocker
 * when it ends.
 */
using System;
using System.Collections;
using UnityEngine;

public class GenericDialog : MonoBehaviour {

	public static GenericDialog instance;

	public GameObject dialogContents;
	public TweenPosition positionTween;

	public UILabel titleLabel;
	public UILabel bodyLabel;

    public GameObject yesButton;
    public GameObject noButton;
    public GameObject okButton;
	public GameObject cancelButton;

	public GameObject blocker;

	private Action yesAction;
	private Action noAction;
	/// <summary>
	/// Set from ShowOk's leaveUp so the dialog stays open after OK, letting the callback open the
	/// next dialog without a hide animation in between.
	/// </summary>
	private bool otherDialogFollows = false;

	/// <summary>
	/// One cached delegate is used for both SetOnFinished and RemoveOnFinished, so the removal
	/// targets the same instance that was attached.
	/// </summary>
	private EventDelegate ed;

	void Awake()
	{
		instance = this;
		// Starts hidden, with contents and blocker deactivated before any Show call.
		FinishHide();

		ed = new EventDelegate(FinishHide);
	}
	
	public void ShowYesNo(string title, string body, string yes, string no, Action yesAction, Action noAction)
	{
		// Stops a cancel button still pending from an earlier dialog without buttons.
		StopAllCoroutines();
		otherDialogFollows = false;
		this.yesAction = yesAction;
		this.noAction = noAction;

		if(titleLabel)
		{
			titleLabel.text = title;
		}

		if(bodyLabel)
		{
			bodyLabel.text = body;
		}

        HideAllButtons();

		if(yesButton)
		{
			NGUITools.SetActive(yesButton, true);
		}

		if(noButton)
		{
			NGUITools.SetActive(noButton, true);
		}
		
		blocker.SetActive(true);
		dialogContents.SetActive(true);

		// Resetting before playing restarts the slide-in from its first frame even if an earlier
		// hide was still mid-way.
		if(positionTween != null)
		{
			positionTween.ResetToBeginning();
		}
		
		if (positionTween != null)
		{
			positionTween.Play(true);
		}
	}

	public void ShowOk(string title, string body, string yes, Action yesAction = null, bool leaveUp = false)
	{
		StopAllCoroutines();
		otherDialogFollows = leaveUp;

		this.yesAction = yesAction;
		this.noAction = null;
		if(titleLabel)
		{
			titleLabel.text = title;
		}
		
		if(bodyLabel)
		{
			bodyLabel.text = body;
		}

        HideAllButtons();

		if(okButton)
		{
			NGUITools.SetActive(okButton, true);
		}
		
		blocker.SetActive(true);
		dialogContents.SetActive(true);

		if(positionTween != null)
		{
			positionTween.ResetToBeginning();
		}
		
		if (positionTween != null)
		{
			positionTween.Play(true);
		}
	}

    public void ShowNoButtons( string title, string body)
    {
		StopAllCoroutines();
		otherDialogFollows = false;
		this.noAction = null;
        
        if (titleLabel)
        {
            titleLabel.text = title;
        }

        if (bodyLabel)
        {
            bodyLabel.text = body;
        }

        // HideAllButtons below also hides cancel, but the coroutine waits five seconds before
        // enabling it, so that call does not undo it.
        StartCoroutine( waitToProvideCancelButton(5f) );

        HideAllButtons();
        
		blocker.SetActive(true);
		dialogContents.SetActive(true);

		if(positionTween != null)
		{
			positionTween.ResetToBeginning();
		}

		if (positionTween != null)
		{
			positionTween.Play(true);
		}
    }

	public void OnOkClicked()
	{
		OnYesClicked();
	}

	/// <summary>
	/// Cancel routes to the no path; after ShowNoButtons, noAction is null, so it logs an error and
	/// just hides.
	/// </summary>
	public void OnCancelClicked()
	{
		OnNoClicked();
	}

	public void OnNoClicked()
	{
		if(noAction != null)
		{
			noAction();
		}
		else
		{
			Debug.LogError("No noAction hooked up!");
		}
		HideMe();
	}

	public void OnYesClicked()
	{
		if(yesAction != null)
		{
			yesAction();
		}
		else
		{
			Debug.LogError("No yesAction hooked up!");
		}

		HideMe();
	}

	void HideMe()
	{
		if(!otherDialogFollows)
		{
			Hide();
		}
	}

	public void Hide()
	{
		if (positionTween != null)
        {
			positionTween.SetOnFinished(ed);
            positionTween.Play(false);
        }
        else
        {
            FinishHide();
        }
	}

	/// <summary>
	/// Runs when the reverse tween finishes, or directly from Hide when there is no tween.
	/// </summary>
	void FinishHide()
	{
		dialogContents.SetActive(false);
		blocker.SetActive(false);
		Debug.Log("Finish Hide");
		
		if (positionTween != null)
		{
			positionTween.RemoveOnFinished(ed);
		}
	}

    IEnumerator waitToProvideCancelButton( float waitTime )
    {

        yield return new WaitForSeconds( waitTime );

        cancelButton.gameObject.SetActive( true);
    }


    void HideAllButtons()
    {
		if(cancelButton)
        {
			NGUITools.SetActive(cancelButton, false);
		}
        if (yesButton)
        {
			NGUITools.SetActive( yesButton, false);
		}
        if (noButton)
        {
			NGUITools.SetActive(noButton, false);
		}
        if (okButton)
        {	
			NGUITools.SetActive(okButton, false);
		}
    }

}
