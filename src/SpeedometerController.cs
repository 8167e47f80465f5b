using UnityEngine;

/// <summary>
/// Turns the speedometer arrow around Z in proportion to a normalized value.
/// </summary>
public class SpeedometerController : MonoBehaviour
{
    public GameObject Arrow;
    private float minAngle = 0f;
    private float maxAngle = 190f;

    public void SetAngleArrow(float val)
    {
        // Mathf.Lerp clamps val to 0 to 1, so 0.5 gives 95 degrees and anything above 1 stays at
        // 190.
        float eulerZ = Mathf.Lerp(minAngle, maxAngle, val);
        Arrow.transform.eulerAngles = new Vector3(0.0f, 0.0f, eulerZ);
    }
}
