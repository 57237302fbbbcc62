using UnityEngine;

/// <summary>
/// Holds no behaviour; dragging is handled in StateRagdoll.
/// </summary>
public class RagdollDrag : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
