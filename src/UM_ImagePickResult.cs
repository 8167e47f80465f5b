/*
 * Wraps a picked texture; a null texture marks the result as not succeeded.
 */
using UnityEngine;

public class UM_ImagePickResult : UM_BaseResult {

	Texture2D _image;
	
	public UM_ImagePickResult(Texture2D tex) {
		_image = tex;

		if(_image == null) {
			_IsSucceeded = false;
			return;
		}
		
		
	}
	
	public Texture2D image {
		get {
			return _image;
		}
	}
	
}
