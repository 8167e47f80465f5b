/*
 * Knocks the helmet off. It hides the static helmet, then detaches and plays the animated copy,
 * with the particles attached to it and a destroy set for 0.5 seconds later. It then resets the
 * player's helmet customization and plays a sound.
 */
using UnityEngine;

public class BonusHelmet : MonoBehaviour
{
	public GameObject Helmet_static;

	public Animation Helmet_animated;

	public ParticleSystem blowParticles;

	public void PlayHelmentAnim()
	{
		this.Helmet_static.SetActive(false);
		// Detaching the animated helmet lets it move free of the rider while it plays.
		this.Helmet_animated.transform.parent = null;
		this.Helmet_animated.gameObject.SetActive(true);
		this.Helmet_animated.Play();
		// Parenting the particles to the animated helmet makes the burst follow the flying helmet.
		this.blowParticles.transform.parent = this.Helmet_animated.transform;
		DelayedDestroy delayedDestroy = this.Helmet_animated.gameObject.AddComponent<DelayedDestroy>();
		delayedDestroy.DestroyWithDelay(0.5f);
		this.blowParticles.Play();
		this.ResetHelmet();
		ESoundManager.PlaySound(GameConfig.HELMET_OFF_SOUND);
	}

	private void ResetHelmet()
	{
		Singletone<CustomizationController>.Instance.ResetHelmet(Singletone<GamePlayController>.Instance.CurrentPlayer.gameObject, null);
	}
}
