/*
 * Starts the crowd, the dance and looped music. A mouse press stops the music, destroys the crowd
 * and returns ST_IDLE.
 */
using UnityEngine;

public class StateHarlem : BasicState {

    public StateHarlem(Zombie target, int id) : base(target, id)
    {
        Harlem.Instance.Prepare();
        target.animation.CrossFade("harlem");
        MusicController.Instance.PlayEffectByNameLooped("harlem_shake");
    }


    public override int Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MusicController.Instance.StopPlaying();
            Harlem.Instance.Finish();
            return ST_IDLE;
        }
        return id;
    }
}
