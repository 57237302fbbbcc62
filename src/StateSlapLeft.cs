/*
 * Crossfades the model to the slap_from_left animation on creation.
 */
using UnityEngine;

public class StateSlapLeft : BasicState {

    public StateSlapLeft(Zombie target, int id) : base(target, id)
    {
        target.model.animation.CrossFade("slap_from_left");
    }
}
