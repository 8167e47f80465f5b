/*
 * A CheckButton that raises a static event when checked and moves itself to the end of its
 * siblings, so it draws above them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MultiplayerCheckButton : CheckButton
{
	public Text Label;
	public MultiplayerSections Section;

	public static event Action<MultiplayerCheckButton> WasCheckedEvent = delegate {};

	protected override void DoOnCheck ()
	{
		WasCheckedEvent(this);
	}

	public override void Check()
	{
		transform.SetAsLastSibling();
		base.Check();
	}

	public override void Uncheck()
	{
		base.Uncheck();
	}
}
