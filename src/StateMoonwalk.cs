using UnityEngine;

/// <summary>
/// Shows renderers 2 and 3 and hides 0 and 1. It also freezes the gyro camera at a fixed angle and
/// moves the camera button. Complete undoes all three.
/// </summary>
public class StateMoonwalk : BasicState {

    /// <summary>
    /// Keeps the gyro flag from before this state so that Complete can restore it.
    /// </summary>
    bool prevGyro;

    public StateMoonwalk(Zombie target, int id) : base(target, id)
    {
        for (int i = 0; i < 4; ++i)
            target.ModelMeshRenderers[i].enabled = i > 1;
        prevGyro = iPhoneGyroCam2.Instance.enabled;
        iPhoneGyroCam2.Instance.enabled = false;
        iPhoneGyroCam2.Instance.gameObject.transform.eulerAngles = new Vector3(7.034029f, 179.8082f, 0.3059382f);
        target.model.animation.CrossFade("moonwalk");
        SpringPosition.Begin(target.CamButton, new Vector3(143.1f, -150f, 0f), 10);
    }

    public override void Complete()
    {
        base.Complete();
        iPhoneGyroCam2.Instance.enabled = prevGyro;
        SpringPosition.Begin(target.CamButton, new Vector3(143.1f, 0f, 0f), 10);
        for (int i = 0; i < 4; ++i)
            target.ModelMeshRenderers[i].enabled = i < 2;
    }
}
