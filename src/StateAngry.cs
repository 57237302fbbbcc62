/*
 * Crossfades the model to the angry animation on creation.
 */
using UnityEngine;

public class StateAngry : BasicState {

    public StateAngry(Zombie target, int id) : base(target, id)
    {
        target.model.animation.CrossFade("angry");
    }
}
