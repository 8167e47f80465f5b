/*
 * Shows one locked map block with its star requirement and price, and hides itself and its map
 * section once the block is unlocked. Start loads the block template by blockId and then runs
 * UpdateLock. UpdateLock either hides the block now or subscribes to the unlock event. When
 * IsAvaliable is false, the lock check, the subscription and the star text are all skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockLockMapUI : MonoBehaviour
{
    public Text startCount;
    public Text unlockPrice;
    public GameObject MapSection;
    public string blockId;

    private TrackBlockTemplate BlockTpl;

	public bool IsAvaliable = true;
    
    private int PriceValue;

    void Start()
    {
        BlockTpl = NonMonoSingleton<TrackBlocksConfig>.Instance.GetTrackBlockTemplate(blockId);
        PriceValue = BlockTpl.Price;
		
        UpdateLock();
        if(unlockPrice != null)
        {
            unlockPrice.text = PriceValue.ToString();
        }
        
    }

    void UpdateLock()
    {
		if(!IsAvaliable)
			return;
		
        // If the block is already unlocked, both objects are hidden and no handler is added.
        if (Singletone<UnlockController>.Instance.IsBlockUnlocked(BlockTpl))
        {
            gameObject.SetActive(false);
            MapSection.SetActive(false);
        }
        else
        {
            UnlockController.ActionBlockUnlocked += HandleBlockUnlockedAction;
        }

        // Shown as current stars over the stars the block needs, e.g. "12/30".
        startCount.text = Singletone<PlayerData>.Instance.StarsCount + "/" + BlockTpl.StarsToOpen;
    }

    public void UnlockBlock()
    {
        Singletone<UnlockController>.Instance.UnlockBlock(BlockTpl);
    }

    void HandleBlockUnlockedAction(TrackBlockTemplate unlockedBlock)
    {
        // The event fires for any unlocked block, so only a matching id hides this one.
        if (unlockedBlock.Id.Equals(blockId))
        {
            gameObject.SetActive(false);
            MapSection.SetActive(false);

        }

    }

    void OnDestroy()
    {
        // Removing a handler that was never added does nothing in C#, so this runs every time.
        UnlockController.ActionBlockUnlocked -= HandleBlockUnlockedAction;
    }
   
}
