/*
 * Shows or hides the first child object as the tick mark and records the state, so the object
 * needs at least one child when Awake runs.
 */
using UnityEngine;

public class CheckBoxUI : MonoBehaviour {

    GameObject Cheker;
    bool isChecked;
    public bool IsChecked { get { return isChecked; } }

    void Awake()
    {
        Cheker = transform.GetChild(0).gameObject;
    }

    public void Check()
    {
        Cheker.SetActive(true);
        isChecked = true;
    }
    public void Uncheck()
    {
        Cheker.SetActive(false);
        isChecked = false;
    }
}
