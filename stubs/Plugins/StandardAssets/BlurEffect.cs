// Stand-in for Unity Standard Assets' BlurEffect camera image effect: holds its shader and draws nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
	public Shader blurShader;
}
