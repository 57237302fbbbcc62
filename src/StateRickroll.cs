/*
 * Shows the dance renderers and plays the dance with looped music. A mouse press stops the music,
 * restores renderers 0 and 1, and returns ST_IDLE.
 */
using UnityEngine;

public class StateRickroll : BasicState {

    public StateRickroll(Zombie target, int id) : base(target, id)
    {
        for (int i = 0; i < 4; ++i)
            target.ModelMeshRenderers[i].enabled = i > 1;
        target.model.animation.CrossFade("dance");
        MusicController.Instance.PlayEffectByNameLooped("dance");
    }

    public override int Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MusicController.Instance.StopPlaying();
            for (int i = 0; i < 4; ++i)
                target.ModelMeshRenderers[i].enabled = i < 2;
            return ST_IDLE;
        }
        return id;
    }
}
