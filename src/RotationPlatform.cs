/*
 * Moves the platform around a circle of the given radius, centred on offset, working out its
 * position afresh from Time.time in each DoUpdate so no state carries between frames. On enable it
 * defaults the pivot object to its parent. When offsetIsCenter is set, it also takes its current
 * position as the centre, so the platform first jumps out to the rim. Characters standing on it
 * are parented to myTransform.
 */
using System.Collections;
using UnityEngine;

public class RotationPlatform : Platform {

    public float leftBound;
    public float rightBound;
    public GameObject Right;
    public GameObject Left;
    public bool switchDirection;
    public float xVel;
    public float yVel;

    public GameObject rotateAroundObject;
    public Vector3 offset;
    private Vector3 velocity = Vector3.zero; 
    public float smoothTime = 1.5f;
    public float dampTime = 0.5f;

    private Vector3 rotationMask = new Vector3 (0f, 0f, 1f);
    public float rotationSpeed = 25f;
    public bool clockwise = true;

	public float radius = 10f;
	public float speed = 1f;
	public bool offsetIsCenter = true;

    void OnEnable ()
    {
		if (rotateAroundObject == null){
			// A parent is required whenever rotateAroundObject is left empty.
			rotateAroundObject = transform.parent.gameObject;
		}
		if (offsetIsCenter){
			offset = transform.position;
		}
    }

    IEnumerator GoDirection ()
    {
        while (true)
        {
            yield return StartCoroutine(GoRight());
            yield return StartCoroutine(GoLeft());
        }
    }

    IEnumerator GoRight()
    {
        float i = 0;
        float rate = 1 / 0.75f;
        while (i < 3)
        {
            i += Time.deltaTime * rate;
            transform.position = Vector3.SmoothDamp(transform.position, Right.transform.position, ref velocity, dampTime);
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

    protected override void DoStart () { }
    protected override void DoUpdate ()
    {
		// The angle is Time.time × speed in radians. With speed 1, one lap takes 2π ≈ 6.28
		// seconds, and at t = 0 the platform sits radius units to the right of the centre. z stays
		// at offset.z.
		myTransform.position = new Vector3 (radius * Mathf.Cos (Time.time * speed) + offset.x, radius * Mathf.Sin (Time.time * speed) + offset.y, offset.z);

		velocity = myTransform.position;
    }

    public override Transform ParentOnStand(RaycastCharacterController character)
    {
        return myTransform;
    }

}
