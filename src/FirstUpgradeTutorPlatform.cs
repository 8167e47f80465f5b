using UnityEngine;

/// <summary>
/// Once the upgrade tutorial is finished, moves the platform to local X 9.5 and Y 42.6, keeping its
/// Z. Otherwise it stays where it was placed.
/// </summary>
public class FirstUpgradeTutorPlatform : MonoBehaviour
{
	private float WithUpgradeXPos = 9.5f;

	private float WithUpgradeYPos = 42.6f;

	private void Start()
	{
		if (Singletone<PlayerData>.Instance.NeedUpgradeInfoFinished)
		{
			base.transform.localPosition = new Vector3(this.WithUpgradeXPos, this.WithUpgradeYPos, base.transform.localPosition.z);
		}
	}
}
