/*
 * Animates four menu buttons in when the scene starts: each slides sideways into place, then moves
 * vertically to its target while three of them fade in, staggered.
 */
using UnityEngine;
using DG.Tweening;

public class MoveUI : MonoBehaviour
{

	public Transform startButton;
	public Transform moreGamesButton;
	public Transform rateButton;
	public Transform quitButton;
	public float firstMoveFrom;
	public float secondMoveFrom;
	public float thirdMoveFrom;
	public float fourthMoveFrom;
	public float firstMoveTO;
	public float secondMoveTO;
	public float thirdMoveTO;
	public float fourthMoveTO;

	// Use this for initialization
	void Start () 
	{

		DOTween.Init(false, true, LogBehaviour.Default);

		MoveHorizontal ();
		MoveVertical ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void MoveHorizontal ()
	{
		// From(true) makes the value an offset: the button tweens from its x plus that offset back
		// to its placed x over 1 s, after a 1 s delay.
		startButton.DOLocalMoveX (firstMoveFrom, 1).SetDelay (1).From(true);
		moreGamesButton.DOLocalMoveX (secondMoveFrom, 1).SetDelay (1).From(true);
		rateButton.DOLocalMoveX (thirdMoveFrom, 1).SetDelay (1).From(true);
		quitButton.DOLocalMoveX (fourthMoveFrom, 1).SetDelay (1).From(true);
	}

	public void MoveVertical()
	{
		// Vertical moves begin at 2 s, as the slides end (1 s delay plus 1 s), with later buttons
		// staggered to 2.1 and 2.3 s.
		startButton.DOLocalMoveY (firstMoveTO, 1).SetDelay (2);
		moreGamesButton.DOLocalMoveY (secondMoveTO, 1).SetDelay (2);
		moreGamesButton.gameObject.GetComponent<UnityEngine.UI.Image> ().DOFade (1, 1).SetDelay (2);
		rateButton.DOLocalMoveY (thirdMoveTO, 1).SetDelay (2.1f);
		rateButton.gameObject.GetComponent<UnityEngine.UI.Image> ().DOFade (1, 1).SetDelay (2.1f);
		quitButton.DOLocalMoveY (fourthMoveTO, 1).SetDelay (2.3f);
		quitButton.gameObject.GetComponent<UnityEngine.UI.Image> ().DOFade (1, 1).SetDelay (2.3f);
	}
}
