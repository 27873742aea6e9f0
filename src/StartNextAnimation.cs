/*
 * Shows one of three animated objects, chosen by ID 0 (ball), 1 (token) or 2 (ball surprise). It
 * toggles each Animator's enabled flag and the ball's and surprise's UISprite, then plays the
 * matching state. StopAnimation leaves only the given ID's Animator enabled, hides the ball sprite
 * and raises completeAnim, whose handlers get this object as sender and null event data.
 */
using UnityEngine;

public class StartNextAnimation : MonoBehaviour {

    public event AnimationCompleted completeAnim;

    public Animator ballObject;
    public Animator tokenObject;
    public Animator ballSurpriseObject;

    protected virtual void CompleteAnimation()
    {
        if (completeAnim != null)
        {
           
            completeAnim(this, null);
        }
    }

	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// The token gets no Play call; only its Animator's enabled flag changes.
    /// </summary>
    void PlayAnim(bool ball, bool ballSurprise)
    {
        if (ball)
            ballObject.Play("Ball 1");

        if (ballSurprise)
            ballSurpriseObject.Play("BallOpen 1");
    }

    public void StartAnimation(int objectID)
    {
        // IDs other than 0, 1 and 2 match no branch and change nothing.
        bool iBall = (objectID == 0) ? true : false;
        bool iBallSurprise = (objectID == 2) ? true : false;
        bool iToken = (objectID == 1) ? true : false;

        if (iBall)
        {
            // Only the ball branch activates the ball's GameObject and shows its sprite.
            ballObject.gameObject.SetActive(iBall);
            ballObject.enabled = iBall;
            tokenObject.enabled = iToken;
            ballSurpriseObject.enabled = iBallSurprise;
            ballObject.GetComponent<UISprite>().enabled = true;
            PlayAnim(iBall, iBallSurprise);
        }
        else if (iToken)
        {
            ballObject.enabled = iBall;
            tokenObject.enabled = iToken;
            ballSurpriseObject.enabled = iBallSurprise;
            PlayAnim(iBall, iBallSurprise);
            // The token branch also activates the surprise object and hides the ball sprite, but
            // leaves the surprise sprite as it was.
            ballSurpriseObject.gameObject.SetActive(true);
            ballObject.GetComponent<UISprite>().enabled = false;
        }
        else if (iBallSurprise)
        {
            ballObject.enabled = iBall;
            tokenObject.enabled = iToken;
            ballSurpriseObject.enabled = iBallSurprise;
            PlayAnim(iBall, iBallSurprise);
            ballSurpriseObject.gameObject.SetActive(true);
            ballObject.GetComponent<UISprite>().enabled = false;
            ballSurpriseObject.GetComponent<UISprite>().enabled = true;
        }
    }

    public void StopAnimation(int objectID)
    {
        bool iBall = (objectID == 0) ? true : false;
        bool iBallSurprise = (objectID == 2) ? true : false;
        bool iToken = (objectID == 1) ? true : false;

        ballObject.enabled = iBall;
        tokenObject.enabled = iToken;
        ballSurpriseObject.enabled = iBallSurprise;
        
        // Runs for any ID, and the event fires afterwards even for an ID outside 0 to 2, which
        // disables all three Animators.
        ballObject.GetComponent<UISprite>().enabled = false;
        CompleteAnimation();
    }
}

public delegate void AnimationCompleted(object sender, System.EventArgs e);
