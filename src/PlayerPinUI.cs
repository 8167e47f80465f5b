/*
 * Marker on the track progress bar that lazily caches its RectTransform and carries an id;
 * assigning an id also hides its selection highlight.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerPinUI : MonoBehaviour
{
	private RectTransform _rect;
	
	public GameObject selection;
	
	public float LastPos;
	
	private string _dummyId = string.Empty;
	
	public RectTransform rect
	{
		get
		{
			if (this._rect == null)
			{
				this._rect = base.GetComponent<RectTransform>();
			}
			return this._rect;
		}
	}
	
	public void SetDummyId(string id)
	{
		this._dummyId = id;
		this.selection.SetActive(false);
	}
	
	public string DummyId
	{
		get
		{
			return this._dummyId;
		}
	}
}
