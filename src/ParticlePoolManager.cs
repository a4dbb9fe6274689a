using UnityEngine;

/// <summary>
/// Particle bursts by kind. A burst is replayed where it is needed, so one instance of each kind
/// serves every call, and it is handed out active.
/// </summary>
public class ParticlePoolManager : ObstaclePoolManager {

	public new GameObject getObstacle(int index)
	{
		GameObject particle= base.getObstacle (index);
		particle.SetActive (true);
		return particle;
	}

	protected override bool isFree(GameObject obj)
	{
		return true;
	}
}
