/*
 * Runs a dance in three phases. The intro plays until the Zombie's animation stops. The loop then
 * plays until a mouse press stops the music and starts the outro. When the outro ends, Update
 * returns ST_IDLE; on every other frame it returns this state's own id.
 */
using UnityEngine;

public class StateGangnam : BasicState {

    private EPhases Phase;

    public StateGangnam(Zombie target, int id) : base(target, id)
    {
        target.model.animation.CrossFade("gangnam_start");
        Phase = EPhases.PHASE_IN;
    }

    public override int Update()
    {
        switch (Phase)
        {
            case EPhases.PHASE_IN:
                {
                    // The intro has ended once nothing is playing; no timer is used.
                    if (!target.animation.isPlaying)
                    {
                        target.animation.CrossFade("gangnam_loop");
						Phase = EPhases.PHASE_LOOP;
                    }
                    return id;
                }
            case EPhases.PHASE_LOOP:
                {
                    // Only a fresh press counts, so a button held down from an earlier state does
                    // not end the loop.
                    if (Input.GetMouseButtonDown(0))
                    {
						MusicController.Instance.StopPlaying();
                        target.animation.CrossFade("gangnam_end");
						Phase = EPhases.PHASE_OUT;
                    }
                    return id;
                }
            case EPhases.PHASE_OUT:
                {
                    if (!target.animation.isPlaying)
                    {
                        // Returning ST_IDLE asks the caller to leave this state.
                        return ST_IDLE;
                    }
                    return id;
                }
        }
        return id;
    }

    /// <summary>
    /// Phases only move forward, from IN to LOOP to OUT.
    /// </summary>
    private enum EPhases { PHASE_IN, PHASE_LOOP, PHASE_OUT }
}
