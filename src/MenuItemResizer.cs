/*
 * Scales and lifts a row of menu items by how near each one is to the centre of a sliding strip.
 * When the mouse button is released, the strip springs to the nearest item slot.
 */
using UnityEngine;

public class MenuItemResizer : MonoBehaviour
{
    public float MaxPos = 183.5f;
    public float Step = 80f;
    public Transform[] Elements;
    private int elemLength;

    private Transform tr;

	// Use this for initialization
	void Start () 
    {
        elemLength = Elements.Length;
        tr = transform;
        // The strip starts two steps left, which centres element 2.
        tr.localPosition = new Vector3(-2 * Step, 0, 0);
	}
	
	// Update is called once per frame
	void Update () 
    {
        for (int i = 0; i < elemLength; ++i)
        {
            // With x = -160 and Step 80, element 2 gets factor 1 (scale 0.8, height 0) and element
            // 1 about 0.56; Lerp clamps, so elements past MaxPos stay at 0.55 and 13.
            float factor = 1 - Mathf.Abs(tr.localPosition.x + i * Step) / MaxPos;
            float scale = Mathf.Lerp(0.55f, 0.8f, factor);
            float pos = Mathf.Lerp(13, 0.0f, factor);
            Elements[i].localScale = new Vector3(scale, scale, scale);
            Elements[i].localPosition = new Vector3(Elements[i].localPosition.x, pos, 0);
            // Dividing by scale keeps the collider 80 by 80 in parent space.
            Elements[i].GetComponent<BoxCollider>().size = new Vector3(80.0f / scale, 80.0f / scale, 0.0f);
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Snaps x to a whole step; with 6 elements it lands between -240 and -160.
            float pos = Mathf.Clamp(Mathf.RoundToInt(tr.localPosition.x / Step), -elemLength + 3, -2) * Step;
            SpringPosition spring = SpringPosition.Begin(this.gameObject, new Vector3(pos, 0, 0), 13);
            spring.ignoreTimeScale = true;
            spring.worldSpace = false;
        }
	}
}
