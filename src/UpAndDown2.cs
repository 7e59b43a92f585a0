/*
 * Shuttles the platform between the Right and Left objects' positions, with the first leg chosen
 * at random on enable; any vertical travel comes only from where those objects sit. Each leg eases
 * toward its target with SmoothDamp for a fixed time before the next starts, both legs sharing one
 * velocity, and OnDisable stops the loop. Standing characters are parented to myTransform.
 */
using System.Collections;
using UnityEngine;

public class UpAndDown2 : Platform {

    public float leftBound;
    public float rightBound;
    public float speed;
    public GameObject Right;
    public GameObject Left;
    public bool switchDirection;
    public float xVel;
    public float yVel;

	private Vector3 velocity = Vector3.zero; 
	public float smoothTime = 1.5f;

	public float dampTime = 0.5f;

    void OnEnable ()
    {
		// Values 1 to 4 start leftward and 5 to 9 start rightward; 10 is excluded.
		if (Random.Range (1, 10) >= 5) {
			StartCoroutine (GoDirection ());
		} else {
			StartCoroutine (GoOtherDirection ());
		}
    }

    void OnDisable ()
    {
		StopAllCoroutines ();
    }

    IEnumerator GoDirection ()
    {
		while (true) {
			yield return StartCoroutine (GoRight ());
			yield return StartCoroutine (GoLeft ());
		}
    }

    IEnumerator GoOtherDirection ()
    {
		while (true) {
			yield return StartCoroutine (GoLeft ());
			yield return StartCoroutine (GoRight ());
		}
    }

    IEnumerator GoRight()
    {
        float i = 0;
        // At a rate of 1/0.75, i reaches 3 after about 2.25 seconds of frames, ending the leg even
        // if Right's position has not been reached.
        float rate = 1 / 0.75f;
        while (i < 3)
        {
            i += Time.deltaTime * rate;
			transform.position = Vector3.SmoothDamp(transform.position, Right.transform.position, ref velocity, dampTime);
			// Clamps x and y to ±1000 after each step and leaves z untouched.
			transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -1000f, 1000f), Mathf.Clamp(transform.position.y, -1000f, 1000f), transform.position.z);
            yield return null;
        }
    }

    IEnumerator GoLeft()
    {
        float i = 0;
        float rate = 1 / 0.75f;
        while (i < 3)
        {
            i += Time.deltaTime * rate;
			transform.position = Vector3.SmoothDamp(transform.position, Left.transform.position, ref velocity, dampTime);
            transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -1000f, 1000f), Mathf.Clamp(transform.position.y, -1000f, 1000f), transform.position.z);
			yield return null;
        }
    }

    protected override void DoStart() {}
    protected override void DoUpdate() {}

    public override Transform ParentOnStand(RaycastCharacterController character)
    {
        return myTransform;
    }

}
