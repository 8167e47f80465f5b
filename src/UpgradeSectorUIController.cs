/*
 * Shows one upgrade step as locked, current or unlocked by enabling exactly one of three images.
 * The animator's IsActive flag is true only for the current step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSectorUIController : MonoBehaviour
{
	public Animator animator;
	
	public Image lockedImage;
	public Image activeImage;
	public Image unlockedImage;

	public Text upgradeNumber;

	void Start ()
	{
	}

	public void SetDefault()
	{
		lockedImage.enabled = true;
		activeImage.enabled = false;
		unlockedImage.enabled = false;
		
		animator.SetBool("IsActive", false);
	}

	public void SetActive()
	{
		lockedImage.enabled = false;
		activeImage.enabled = true;
		unlockedImage.enabled = false;
		
		animator.SetBool("IsActive", true);
	}

	public void SetUnlocked()
	{
		lockedImage.enabled = false;
		activeImage.enabled = false;
		unlockedImage.enabled = true;
		
		animator.SetBool("IsActive", false);
	}
}
