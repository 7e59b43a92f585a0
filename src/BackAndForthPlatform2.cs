/*
 * Moves the platform back and forth between the Right and Left objects' positions forever,
 * choosing the first direction at random each time it is enabled. Each leg is a coroutine that
 * eases toward its target with SmoothDamp for a fixed time and then hands over to the other leg.
 * Both legs share one velocity, so motion carries across each turn, and OnDisable stops the loop.
 */
using System.Collections;
using UnityEngine;

public class BackAndForthPlatform2 : Platform {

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
     
    void OnEnable () {
		// Integer Random.Range excludes 10, so values 5 to 9 (five of nine) start rightward and 1
		// to 4 start leftward.
		if(Random.Range (1,10) >= 5){
			StartCoroutine (GoDirection ());
		}else{
			StartCoroutine (GoOtherDirection ());
		}
    }

    void OnDisable () {
		StopAllCoroutines ();
    }

    private IEnumerator GoDirection () {
		while(true){
			yield return StartCoroutine(GoRight());
			yield return StartCoroutine(GoLeft());
		}
    }
	private IEnumerator GoOtherDirection () {
		while(true){
			yield return StartCoroutine(GoLeft());
			yield return StartCoroutine(GoRight());
		}
	}

    private IEnumerator GoRight()
    {
        float i = 0;
        // i reaches 3 after about 3 × 0.75 = 2.25 seconds, so each leg lasts that long whether or
        // not the target is reached.
        float rate = 1 / 0.75f;
        while (i < 3)
        {
            i += Time.deltaTime * rate;
            transform.position = Vector3.SmoothDamp(transform.position, Right.transform.position, ref velocity, dampTime);
			transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -1000f, 1000f), Mathf.Clamp(transform.position.y, -1000f, 1000f), transform.position.z);
            yield return null;
        }
    }

    private IEnumerator GoLeft()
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
