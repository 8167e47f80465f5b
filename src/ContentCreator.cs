/*
 * Fills the outfit list for one section: UpdateConent removes the items shown before, then adds a
 * CustomizationContent for every configured item of that section, cheapest first (the order
 * CustomizationConfig keeps them in). The list's layout places the items.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentCreator : MonoBehaviour
{
	private List<GameObject> ContentList = new List<GameObject>();

	public void UpdateConent(CustomizationPart section)
	{
		foreach (GameObject item in ContentList)
		{
			Destroy(item);
		}
		ContentList.Clear();

		foreach (CustomizationTemplate tpl in SA_Singleton<CustomizationConfig>.instance.Customizations.Values)
		{
			if (tpl.Type != section) continue;

			GameObject content = ResourcesManager.LoadCustomizationContent(tpl.Id);
			content.transform.SetParent(transform);
			content.transform.localScale = Vector3.one;
			ContentList.Add(content);
		}
	}
}
