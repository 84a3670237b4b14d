/*
 * Loops a tutorial hand. It presses at a position, slides 3 right and 8 up over 0.6 s, then swaps
 * to the released sprite and holds for 0.8 s before jumping back and repeating. Each tween's
 * completion calls the next method, and AnimateUpperRight cancels running tweens so that calling
 * it again replaces the current loop.
 */
using UnityEngine;

public class TutorialHandAnimator : MonoBehaviour {

    public Sprite m_spriteDown;
    public Sprite m_spriteUp;

    private Vector3 currentPosition;

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AnimateUpperRight(Vector3 position)
    {
        LeanTween.cancel(this.gameObject);

        currentPosition = position;

        gameObject.transform.position = position;

        LeanTween.move(gameObject, gameObject.transform.position + new Vector3(3,8,0),0.6f).setOnComplete(AnimateRelease);
        this.GetComponent<SpriteRenderer>().sprite = m_spriteDown;
    }

    public void AnimateRelease()
    {
        // Tweening X to its current value moves nothing; it only times the 0.8 s hold before the
        // reset.
        LeanTween.moveX(gameObject, gameObject.transform.position.x, 0.8f).setOnComplete(AnimateReset);
        this.GetComponent<SpriteRenderer>().sprite = m_spriteUp;
    }

    public void AnimateReset()
    {
        transform.localPosition = currentPosition;
        AnimateUpperRight(currentPosition);
    }
}
