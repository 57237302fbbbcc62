using UnityEngine;

/// <summary>
/// Sleep cycle: play the start clip, loop until the screen is touched, then play the end clip and
/// report ST_IDLE.
/// </summary>
public class StateSleep : BasicState
{
	public StateSleep(Zombie target, int id) : base(target, id)
	{
		this.Phase = EPhases.PHASE_IN;
		this.target.animation.CrossFade("sleep_start");
	}

	/// <summary>
	/// Returns this.id while the state should stay active, and ST_IDLE once it has finished.
	/// </summary>
	public override int Update()
	{
		switch (this.Phase)
		{
		case EPhases.PHASE_OUT:
			// The phases progress by the model's animation stopping, while the clips are
			// cross-faded on target.animation.
			if (!this.target.model.animation.isPlaying)
			{
				return ST_IDLE;
			}
			break;
		case EPhases.PHASE_IDLE:
			if (Input.GetMouseButton(0))
			{
				MusicController.Instance.StopPlaying();
				this.Phase = EPhases.PHASE_OUT;
				this.target.animation.CrossFade("sleep_end");
			}
			break;
		case EPhases.PHASE_IN:
			if (!this.target.model.animation.isPlaying)
			{
				this.Phase = EPhases.PHASE_IDLE;
				this.target.animation.CrossFade("sleep_loop");
			}
			break;
		}
		return this.id;
	}

	private EPhases Phase;

	public enum EPhases
	{
		PHASE_IN,
		PHASE_OUT,
		PHASE_IDLE
	}
}
