/*
 * Calls the assigned tutorial controller's next step when the inherited point trigger fires.
 */
using UnityEngine;

public class TutorialTrigger : BasePointTriger {
	public TutorialController T_C;
	
	protected override void PointTrigered ()
	{
		T_C.ShowTutorialByState();
	}
}
