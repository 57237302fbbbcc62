using UnityEngine;

/// <summary>
/// Plays a listening animation while MusicController reports recording, in three steps: intro, loop
/// and outro. It returns ST_IDLE when recording stops during the intro, or when the outro ends.
/// </summary>
public class StateListening : BasicState {

    private EPhases Phase;

    public StateListening(Zombie target, int id) : base(target, id)
    {
        target.model.animation.CrossFade("hearing_start");
        Phase = EPhases.PHASE_IN;
    }

    public override int Update()
    {
        // Leaves at once if recording stops during the intro; in the loop the outro plays first.
        if (!MusicController.Instance.IsRecording && Phase == EPhases.PHASE_IN)
            return ST_IDLE;
        switch (Phase)
        {
            case EPhases.PHASE_IN:
                {
                    // The intro is over when the Zombie's animation stops playing.
                    if (!target.animation.isPlaying)
                    {
                        target.animation.CrossFade("hearing_loop");
                        Phase = EPhases.PHASE_LOOP;
                    }
                    return id;
                }
            case EPhases.PHASE_LOOP:
                {
                    // Checked every loop frame, so the outro starts on the first frame recording
                    // is off.
                    if (!MusicController.Instance.IsRecording)
                    {
                        target.animation.CrossFade("hearing_end");
                        Phase = EPhases.PHASE_OUT;
                    }
                    return id;
                }
            case EPhases.PHASE_OUT:
                {
                    // In this phase recording no longer matters; only the end of the outro clip
                    // does.
                    if (!target.animation.isPlaying)
                    {
                        return ST_IDLE;
                    }
                    return id;
                }
        }
        return id;
    }

    /// <summary>
    /// Phases only advance, from IN to LOOP to OUT.
    /// </summary>
    private enum EPhases { PHASE_IN, PHASE_LOOP, PHASE_OUT }
}
