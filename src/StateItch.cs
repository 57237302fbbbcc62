/*
 * Crossfades the Zombie to the itchi animation on creation.
 */
using UnityEngine;

public class StateItch : BasicState {

    public StateItch(Zombie target, int id) : base(target, id)
    {
        target.animation.CrossFade("itchi");
    }
}
