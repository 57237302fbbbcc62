using UnityEngine;

public class StateTalking : BasicState
{
	public StateTalking(Zombie target, int id) : base(target, id)
	{
		this.Talking();
	}

	public override int Update()
	{
		// When the audio stops, the play and stop buttons are swapped back and ST_IDLE is
		// returned.
		if (!MusicController.Instance.Source.isPlaying)
		{
			Zombie.Instance.PlayButton.SetActiveRecursively(true);
			Zombie.Instance.StopButton.SetActiveRecursively(false);
			return ST_IDLE;
		}
		return this.id;
	}

	private void Talking()
	{
		this.target.model.animation.CrossFade("talk");
	}
}
