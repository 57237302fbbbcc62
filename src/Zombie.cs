using UnityEngine;
using System.Collections.Generic;

public class Zombie : MonoBehaviour {
    public static Zombie Instance;
    // The GameObject whose Animation the states play.
    public GameObject model;
    public Transform dummy;
    public bool isScrolling;
    public int ZombieMask;
    public int PlaneMask;
    public List<GameObject> Tools = new List<GameObject>();
    // The first two show normally, the last two in strip and dances.
    public Renderer[] ModelMeshRenderers;
    public GameObject CamButton;
    public GameObject PlayButton;
    public GameObject StopButton;
    public Renderer ModelMR;
    public Texture[] ModelTextures;
    public List<int> PaidStatesAndroid = new List<int>();
    public List<int> NonTrackedStates = new List<int>();
    public bool canDance;
    public BasicState currentState;

    private bool ragdoll;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ChangeState(BasicState.ST_IDLE);
    }

    void Update()
    {
        int next = currentState.Update();
        if (next != currentState.id)
        {
            ChangeState(next);
        }
    }

    public void ChangeState(int id)
    {
        if (currentState != null)
        {
            currentState.Complete();
        }
        // An id with no state goes to idle.
        currentState = BasicState.CreateState(this, id) ?? BasicState.CreateState(this, BasicState.ST_IDLE);
    }

    // Toggles the ragdoll: the animation stops and the bodies fall free, and back on the next call.
    public void Ragdoll()
    {
        ragdoll = !ragdoll;
        model.animation.enabled = !ragdoll;
        foreach (Rigidbody body in model.GetComponentsInChildren<Rigidbody>())
        {
            body.isKinematic = !ragdoll;
        }
    }

    // Animation events hand their action to the current state.
    public void DoAction(string action)
    {
        currentState.DoAction(action);
    }
}
