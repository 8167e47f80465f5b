/*
 * Shows one tutorial step the first time the player enters this trigger. If player data already
 * marks this tutorial point as reached, the object disables itself in Awake. Otherwise it creates
 * its own tutorial UI, attaches that UI under the game UI in Start, and starts the tutorial on the
 * first collider entry.
 */
using UnityEngine;

public class TutorPointTrigger : MonoBehaviour
{
    public TutorialType type = TutorialType.TutorialClimb;
	public GameObject WarningSign;

    TutorUIController tutorUI;
    bool _played = false;
    void Awake()
    {
        if(Singletone<PlayerData>.Instance.IsTutorPointReached(type))
        {
            // An inactive object never runs Start or OnTriggerEnter, so no tutorial UI is created
            // or used.
            gameObject.SetActive(false);
        }
        else
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/TutorUI")) as GameObject;
            tutorUI = go.GetComponent<TutorUIController>();
        }
    }
	
    void Start ()
    {       
        // SetParent keeps the world transform, so the position, size and scale are reset
        // afterwards so the UI fills its new parent.
        tutorUI.gameObject.transform.SetParent(Singletone<GameUIController>.Instance.gameObject.transform);
        RectTransform tutorUIRect = tutorUI.GetComponent<RectTransform>();
        tutorUIRect.anchoredPosition = Vector2.zero;
        tutorUIRect.sizeDelta = Vector2.zero;
        tutorUIRect.localScale = Vector3.one;
        tutorUI.gameObject.transform.localPosition = Vector3.zero;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!_played)
        {
            _played = true;
            Singletone<PlayerData>.Instance.TutorType = type;
            // Recording the point in player data makes Awake disable this trigger on later runs.
            Singletone<PlayerData>.Instance.ReachTutorPoint(type);
            tutorUI.StartTutor(type);
        }
		// The warning sign is hidden on every entry, not only the first.
		if(WarningSign!=null)
			WarningSign.SetActive(false);
    }
}
