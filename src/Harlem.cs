/*
 * Spawns a copy of a prefab and sets every child animation in it to idle. StartHarlem counts calls
 * and switches them all to the harlem clip on the call after LoopsCount. Finish destroys the copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Harlem : MonoBehaviour {

    public int LoopsCount = 4;

    public GameObject HarlemGO;
    private GameObject harlemInstance;

    private List<Animation> anims = new List<Animation>();

    private int i = 0;

	void Start () {
	
	}

    public static Harlem Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void Prepare()
    {
        // Resetting the counter lets each Prepare start a new count.
        i = 0;
        harlemInstance = (GameObject)Object.Instantiate(HarlemGO);
        anims = new List<Animation>(harlemInstance.GetComponentsInChildren<Animation>());
        anims.ForEach(p => p.CrossFade("idle"));
    }

    public void StartHarlem()
    {
        if (i < LoopsCount)
        {
            ++i;
        }
        else if (i == LoopsCount)
        {
            anims.ForEach(p => p.CrossFade("harlem"));
            // With LoopsCount 4, calls one to four count i up to 4 and the fifth starts the dance;
            // i set to 100 then matches neither branch.
            i = 100;
        }
    }

    public void Finish()
    {
        Destroy(harlemInstance);
    }
}
