/*
 * Lets the player drag the ragdolled Zombie. A press on the Zombie attaches the dummy's
 * SpringJoint to the hit body, and dragging moves the dummy across the plane layer. Release
 * detaches it. After 3 seconds with no dragging, the tools come back, Ragdoll is called and Update
 * returns ST_IDLE.
 */
using UnityEngine;

public class StateRagdoll : BasicState {

    /// <summary>
    /// Counts down only when no drag is under way; each dragging frame sets it back to 3.
    /// </summary>
    float timeToDeactivate = 3.0f;

    public StateRagdoll(Zombie target, int id) : base(target, id)
    {
        // Tools stay hidden for the whole ragdoll phase.
        target.Tools.ForEach(p => p.SetActiveRecursively(false));
    }

    public override int Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10000.0f, Zombie.Instance.ZombieMask))
            {
                target.dummy.position = hit.point;
                target.dummy.GetComponent<SpringJoint>().connectedBody = hit.rigidbody;
                target.dummy.gameObject.SetActiveRecursively(true);
                target.isScrolling = true;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            target.dummy.gameObject.SetActiveRecursively(false);
            target.isScrolling = false;
        }
        if (target.isScrolling)
        {
            timeToDeactivate = 3f;
            RaycastHit hit;
            // While dragging, the ray is cast against PlaneMask, not ZombieMask, so the dummy
            // follows the pointer across the plane.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10000.0f, Zombie.Instance.PlaneMask))
            {
                target.dummy.position = hit.point;
            }
        }
        else
        {
            timeToDeactivate -= Time.deltaTime;
            if (timeToDeactivate <= 0)
            {
                // Tools are restored before Ragdoll is called and the state returns ST_IDLE.
                target.Tools.ForEach(p => p.SetActiveRecursively(true));
                target.Ragdoll();
                return ST_IDLE;
            }
        }
        return id;
    }
}
