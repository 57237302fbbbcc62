// Stand-in for the UI toolkit's SpringPosition: eases a transform toward a target, then snaps to it
// and switches itself off.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    public bool worldSpace;
    public bool ignoreTimeScale;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition spring = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    void Update()
    {
        Vector3 now = worldSpace ? transform.position : transform.localPosition;
        // ignoreTimeScale is never read: the step always uses Time.deltaTime, whereas the
        // toolkit's SpringPosition can step by real time.
        Vector3 next = now + (target - now) * (1f - (float)Math.Exp(-strength * Time.deltaTime));
        if (Vector3.Distance(next, target) < 0.01f)
        {
            next = target;
            enabled = false;
        }
        if (worldSpace)
        {
            transform.position = next;
        }
        else
        {
            transform.localPosition = next;
        }
    }
}
