/*
 * Fills the upgrade screen for the bike picked in the menu: name, next cost, current and next
 * stats, and one sector per level. Show and Hide animate the stats and indicator panels in and
 * out. An upgrade click goes to UpgradeController, whose upgraded event then refreshes the cost,
 * sectors and bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesUIController : Singletone<UpgradesUIController>
{
	public Animator animator;

	public GameObject UpgradeStatsPanel;
	public GameObject UpgradeIndicatorPanel;

	public Text bikeName;
	public Text upgradeCost;

	public Image LookAtImage;

	public GameObject UpgradeButton;

	public UpgradeSectorUIController[] upgradeSectors;

	public BikeStatsUIController topSpeedBar;
	public BikeStatsUIController gripBar;
	public BikeStatsUIController accelerationBar;
	public BikeStatsUIController stabilityBar;


	void Start ()
	{
		UpgradeController.ActionBikeUpgraded += OnBikeUpgraded;
	}

	void OnDestroy()
	{
		UpgradeController.ActionBikeUpgraded -= OnBikeUpgraded;
	}

	public void Show()
	{
		BikeTemplate tpl = BikesConfig.Instance.GetBikeTemplate(PlayerData.Instance.MenuBikeId);
		
		bikeName.text = tpl.Name;
		upgradeCost.text = tpl.NextStats.UpgradeCost.ToString();
		UpdateSectors(tpl);
		
		UpdateStatsBar(tpl.CurrentStats, tpl.NextStats);
		
		int i = 0;
		foreach(var item in upgradeSectors)
		{
			
			// Sectors below CurrentLevel are unlocked, the one at it is current and later ones are
			// locked. At level 2, sectors 0 and 1 unlock and sector 2 is current.
			if(i < tpl.CurrentLevel)
			{
				item.SetUnlocked();
			}
			else if(i == tpl.CurrentLevel)
			{
				item.SetActive();
			}
			else
			{
				item.SetDefault();
			}
			i++;
		}

		// The look-at image appears only after the need-upgrade popup was shown and while its info
		// step is unfinished.
		if (PlayerData.Instance.NeedUpgradePopUpShowed && !PlayerData.Instance.NeedUpgradeInfoFinished)
		{
			LookAtImage.gameObject.SetActive(true);
		}
		else
		{
			LookAtImage.gameObject.SetActive(false);
		}

		AnimationManager.Instance.PlayAnimationForwardAnyway(UpgradeStatsPanel);
		AnimationManager.Instance.PlayAnimationForwardAnyway(UpgradeIndicatorPanel);
	}

	public void Hide()
	{
		LookAtImage.gameObject.SetActive(false);
		AnimationManager.Instance.PlayAnimationBackwardAnyway(UpgradeStatsPanel);
		AnimationManager.Instance.PlayAnimationBackwardAnyway(UpgradeIndicatorPanel);
	}

	public void ButtonUpgradeClick()
	{
		LookAtImage.gameObject.SetActive(false);
		UpgradeController.Instance.UpgradeBike(PlayerData.Instance.MenuBikeId);
	}

	private void UpdateStatsBar(BikeStatsTemplate current, BikeStatsTemplate next)
	{
		topSpeedBar.SetLevelInverted(current.TopSpeed, next.TopSpeed, true);
		gripBar.SetLevelInverted(current.Grip, next.Grip, true);
		accelerationBar.SetLevelInverted(current.Acceleration, next.Acceleration, true);
		stabilityBar.SetLevelInverted(current.Stability, next.Stability, true);
	}

	private void UpdateSectors(BikeTemplate template)
	{
		int i = 0;
		foreach (var item in upgradeSectors)
		{
			
			if(i < template.CurrentLevel)
			{
				item.SetUnlocked();
			}
			else if(i == template.CurrentLevel)
			{
				item.SetActive();
			}
			else
			{
				item.SetDefault();
			}
			i++;
		}
		// The button is shown only while CurrentLevel is below GameConfig.MAX_UPGRADE_LEVEL, so a
		// fully upgraded bike shows none.
		UpgradeButton.SetActive(template.CurrentLevel < GameConfig.MAX_UPGRADE_LEVEL);
	}

	private void OnBikeUpgraded(BikeTemplate template)
	{
		// Show is not rerun here, so the bike name and the look-at image keep their state after an
		// upgrade.
		upgradeCost.text = template.NextStats.UpgradeCost.ToString();
		UpdateSectors(template);
		UpdateStatsBar(template.CurrentStats, template.NextStats);
	}
}
