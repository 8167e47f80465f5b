/*
 * Moves an object steadily along its right axis while it bobs up and down. It returns the object
 * to its start when level physics are restored.
 */
using UnityEngine;

public class Zeppelin : MonoBehaviour {

    public float Speed = 1f;
    public float Amplitude = 0.5f;
    public float DirectionChangedTime = 5f;

    private float movedTime = 0;

    private Vector3 initialPos;
    private float initialA;

    void Start()
    {
        // Inspector values are scaled, so a Speed of 1 moves 0.01 units per physics step.
        Speed *= 0.01f;
        Amplitude *= 0.01f;

        initialPos = transform.position;
        initialA = Amplitude;
        movedTime = DirectionChangedTime;
        Singletone<LevelPhysicsController>.Instance.OnPhysicsRestoreComplete += OnPhysicsRestoreComplete;
    }

    void FixedUpdate()
    {
        // The vertical step is Amplitude times (1 - |movedTime - DirectionChangedTime| /
        // DirectionChangedTime). With a value of 5 it peaks at movedTime 5 and falls to zero at 0
        // and 10, where the direction flips.
        var mtime = Mathf.Abs(movedTime - DirectionChangedTime);
        var persent = mtime / DirectionChangedTime;
        transform.Translate(transform.right * Speed + transform.up * (Amplitude - Amplitude * persent), Space.World);

        movedTime += Time.fixedDeltaTime;
        if (movedTime >= DirectionChangedTime * 2)
        {
            ChangeDicrection();
        }

    }

    void ChangeDicrection()
    {
        movedTime =0;     
        Amplitude = -Amplitude;  
    }

    void OnPhysicsRestoreComplete()
    {
        transform.position = initialPos;
        Amplitude = initialA;
        movedTime = DirectionChangedTime;
    }
	
}
