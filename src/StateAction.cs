/*
 * Crossfades the model to the looking animation when the state is created.
 */
using UnityEngine;

public class StateAction : BasicState {
	
    public StateAction(Zombie target, int id) : base(target, id)
    {
        DoRandomAction();
    }

    void DoRandomAction()
    {
        target.model.animation.CrossFade("looking");
    }
}
