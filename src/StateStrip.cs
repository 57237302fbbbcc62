/*
 * Plays the strip clip while showing renderers 2 and 3 instead of 0 and 1, with gyro control off,
 * a fixed camera angle and the camera button sprung down; Complete undoes each change.
 */
using UnityEngine;

public class StateStrip : BasicState
{
	public StateStrip(Zombie target, int id) : base(target, id)
	{
		for (int i = 0; i < 4; i++)
		{
			target.ModelMeshRenderers[i].enabled = (i > 1);
		}
		// Saved so Complete restores the prior gyro flag instead of forcing it on.
		this.prevGyro = iPhoneGyroCam2.Instance.enabled;
		iPhoneGyroCam2.Instance.enabled = false;
		iPhoneGyroCam2.Instance.gameObject.transform.eulerAngles = new Vector3(7.034029f, 179.8082f, 0.3059382f);
		this.target.model.animation.CrossFade("strip");
		SpringPosition.Begin(this.target.CamButton, new Vector3(143.1f, -150f, 0f), 10f);
	}

	public override void Complete()
	{
		base.Complete();
		iPhoneGyroCam2.Instance.enabled = this.prevGyro;
		SpringPosition.Begin(this.target.CamButton, new Vector3(143.1f, 0f, 0f), 10f);
		for (int i = 0; i < 4; i++)
		{
			this.target.ModelMeshRenderers[i].enabled = (i < 2);
		}
	}

	public override void DoAction(string action)
	{
		// Any other action selects the second texture.
		if (action == "norm")
		{
			Zombie.Instance.ModelMR.sharedMaterial.mainTexture = Zombie.Instance.ModelTextures[0];
		}
		else
		{
			Zombie.Instance.ModelMR.sharedMaterial.mainTexture = Zombie.Instance.ModelTextures[1];
		}
	}

	private bool prevGyro;
}
