/*
 * Abstract toggle that shows either the checked or the unchecked sprite object and starts
 * unchecked in Awake. A click only calls the subclass's DoOnCheck, which decides whether to call
 * Check.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class CheckButton : MonoBehaviour
{
    private bool isChecked;
    public bool IsChecked { get { return isChecked; } }

    public GameObject CheckedSprite;
    public GameObject UncheckedSprite;

    void Awake()
    {
        isChecked = false;
        CheckedSprite.SetActive(false);
        UncheckedSprite.SetActive(true);
    }

    public void OnClickButton()
    {
        DoOnCheck();
    }

    public virtual void Check()
    {
        // Checking an already checked button, or unchecking an unchecked one, does nothing, so
        // repeated calls never toggle the sprites twice.
        if (isChecked)
            return;

        isChecked = true;
        CheckedSprite.SetActive(true);
        UncheckedSprite.SetActive(false);

    }

    public virtual void Uncheck()
    {
        if (!isChecked)
            return;

        isChecked = false;
        CheckedSprite.SetActive(false);
        UncheckedSprite.SetActive(true);
    }

    protected abstract void DoOnCheck();
}
