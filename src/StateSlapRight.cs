/*
 * Crossfades the model to the slap_from_right animation on creation.
 */
using UnityEngine;

public class StateSlapRight : BasicState {

    public StateSlapRight(Zombie target, int id) : base(target, id)
    {
        target.model.animation.CrossFade("slap_from_right");
    }
}
