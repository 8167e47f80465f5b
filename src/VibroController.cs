/*
 * Holds a counter that Inc and Dec step and that txt shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibroController : MonoBehaviour {

	int main_value;
	public Text txt;  
	
	int Value
	{
		get{return main_value;}
		set
		{
			// Clamped to 0–123: Inc at 123 keeps 123, yet the label still refreshes.
			main_value = Mathf.Clamp(value,0,123);
			MainValueChanged();
		}
	}
	
	public void Inc()
	{
		Value++;
	}
	public void Dec()
	{
		Value--;
	}
	
	public void StartVibro(){
	}

	public void StopVibro(){
	}
	
	void MainValueChanged()
	{		
		txt.text = Value.ToString();
	}
}
