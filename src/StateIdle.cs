/*
 * Waits a random time, then asks for ST_ACTION. Meanwhile it turns presses on named colliders into
 * transitions. A press on the ragdoll collider switches at once. Tickle and slap presses arm a
 * flag that fires once the held pointer has moved far enough.
 */
using UnityEngine;

public class StateIdle : BasicState {

	const float TIME_BEFORE_ACTION = 7f;

    float beforeAction;

	public StateIdle(Zombie target, int id) : base(target, id)
    {
        // Integer Random.Range leaves out its upper bound, so the wait is a whole 7 to 15 seconds.
        beforeAction = Random.Range(7, 16);
        target.model.animation.CrossFade("idle");
    }

    Vector3 OldMouse;
    bool itchClicked;
    bool leftSlapClicked;
    bool rightSlapClicked;

    public override int Update()
    {
		// Once the wait runs out, ST_ACTION is requested every frame until the caller switches.
		if (beforeAction <= 0)
			return ST_ACTION;//random actions
		beforeAction -= Time.deltaTime;
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) &&
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000.0f, Zombie.Instance.ZombieMask))
        {
            Debug.Log(hit.transform.name);
            if (hit.transform.name == "TickleActivator") //tickling
            {
                OldMouse = Input.mousePosition;
                itchClicked = true;
            }
            if (hit.transform.name == "RagdollActivator")
            {
                target.Ragdoll();
                // A second ray from the same point pins the dummy where it hits and joins it by
                // its SpringJoint to the body that was hit.
                RaycastHit hit1;

                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit1, 10000.0f, Zombie.Instance.ZombieMask))
                {
                    target.dummy.position = hit1.point;
                    target.dummy.GetComponent<SpringJoint>().connectedBody = hit1.rigidbody;
                    target.dummy.gameObject.SetActiveRecursively(true);
                }
                target.isScrolling = true;
                return ST_RAGDOLL;
            }
            if (hit.transform.name == "LeftSlapActivator")
            {
                OldMouse = Input.mousePosition;
                leftSlapClicked = true;
            }
            if (hit.transform.name == "RightSlapActivator")
            {
                OldMouse = Input.mousePosition;
                rightSlapClicked = true;
            }
        }
        // The flags are fields, so a press armed on one frame still counts on later frames while
        // the button is held.
        if (Input.GetMouseButton(0))
        {
            // Tickling needs a move of more than 50 pixels in any direction.
            if (itchClicked && Vector3.Distance(OldMouse, Input.mousePosition) > 50.0f)
            {
                itchClicked = false;
                return ST_ITCH; //tickling
            }
            if (leftSlapClicked)
            {
                // Pressing at x 100 and dragging to 125 gives -25, which is a left slap.
                if (OldMouse.x - Input.mousePosition.x < -20.0f)
                {
                    leftSlapClicked = false;
                    return ST_SLAPLEFT;
                }
            }
            if (rightSlapClicked)
            {
                if (OldMouse.x - Input.mousePosition.x > 20.0f)
                {
                    rightSlapClicked = false;
                    return ST_SLAPRIGHT;
                }
            }
        }
        return id;
    }
}
