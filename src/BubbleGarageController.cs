/*
 * Cycles a localized speech bubble in the garage. Start calls ShowRandomBubble repeatedly, every
 * BubbleLifeTime plus IntervalBetweenBubbles seconds. Each call picks a bubble different from the
 * last one, sets its localized text, plays the show animation forward and schedules HideBubble to
 * play it backward after BubbleLifeTime. With the defaults, the bubble shows at 0 s, hides at 1 s
 * and shows again at 2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleGarageController : MonoBehaviour 
{
    public float BubbleLifeTime = 1f;
    public float IntervalBetweenBubbles = 1f;

    public GameObject AnimationObject;
    public Text BubbleText;

    int CurrentIndex;

    void Start()
    {
        InvokeRepeating("ShowRandomBubble", 0, BubbleLifeTime + IntervalBetweenBubbles);
        LocalizationController.LocalizationUpdated += LocalizationUpdated;
    }

    private LangCode _langCode;
    void LocalizationUpdated()
    {
        // Looks up the font using the previously stored language and the current font name, then
        // records the current language for the next update.
        BubbleText.font = LocalizationController.instance.GetFont(_langCode, BubbleText.font.name);
        _langCode = LocalizationController.instance.currentLang;
    }


    int GetRandomBubbleIndex()
    {
        int ind = 0;
        if (BubbleConfig.instance.GarageBubbleQuantity() <= 1)
        {
            return 0;
        }

        // Retries until the index differs from the last one shown. The early return above covers a
        // quantity of 0 or 1, where this loop could never finish. Because CurrentIndex starts at
        // 0, the first pick with three bubbles is 1 or 2.
        do
        {
            ind = Random.Range(0, BubbleConfig.instance.GarageBubbleQuantity());
        } while (ind == CurrentIndex);

        CurrentIndex = ind;
        return ind;
    }

    string GetTokenByIndex(int i)
    {
        return BubbleConfig.instance.GetGarageBubbleText(i);
    }

    public void ShowRandomBubble()
    {
        Invoke("HideBubble", BubbleLifeTime);
        BubbleText.text = LocalizationController.instance.GetLocalizedString(GetTokenByIndex(GetRandomBubbleIndex()));
        AnimationManager.Instance.PlayAnimationForwardAnyway(AnimationObject);
    }

    public void HideBubble()
    {
        AnimationManager.Instance.PlayAnimationBackwardAnyway(AnimationObject);
    }

    void OnDestroy()
    {
        LocalizationController.LocalizationUpdated -= LocalizationUpdated;
    }
}
