using UnityEngine;

public class StateAngry : BasicState {

    public StateAngry(Zombie target, int id) : base(target, id)
    {
        // Cross-fading to an empty name requests no named clip.
        target.model.animation.CrossFade(string.Empty);
    }
}
