/*
 * Keeps a participant's avatar image floating next to a rider's head. SetPlayer starts an
 * asynchronous photo load, and SetImage applies the photo once. SetFollowedTransform finds the
 * head to follow, and Update then moves this object to the head position plus fixed offsets every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerPlayerPhoto : MonoBehaviour
{
    public Image AvatarImage;

    private Transform ThisTransform;
    public Transform StickmansHead;

    private UM_TBM_Participant Participant;
    /// <summary>
    /// World-space offset from the head, set per axis in the Inspector.
    /// </summary>
    public float DistanceX = 0.0f;
    public float DistanceY = 0.0f;
    public float DistanceZ = 0.0f;

    private void Awake()
    {
        ThisTransform = this.transform;
    }

    public void SetPlayer(UM_TBM_Participant participant)
    {
        Participant = participant;
        Participant.SmallPhotoLoaded += SetImage;
        Participant.LoadSmallPhoto();
    }

    public void SetFollowedTransform(GameObject PlayerObject)
    {
        CustomizationPoint[] points = PlayerObject.GetComponentsInChildren<CustomizationPoint>();
        foreach(CustomizationPoint point in points)
        {
            // If there are several face points, the last one found wins; the followed transform is
            // the point's parent, not the point itself.
            if(point.pointType == CustomizationPointType.Face)
            {
                StickmansHead = point.transform.parent.transform;
            }
        }
    }

    private void OnDestroy()
    {
        if (Participant != null)
            Participant.SmallPhotoLoaded -= SetImage;
    }

    private void SetImage(Texture2D img)
    {
        // The handler unsubscribes first, so it runs once for each SetPlayer call.
        Participant.SmallPhotoLoaded -= SetImage;
        if (img != null)
        {
            AvatarImage.overrideSprite = Sprite.Create(img,
                                                        new Rect(0, 0, img.width, img.height),
                                                        new Vector2(0.5f, 0.5f));
        }
    }

    void Update()
    {
        // Until a head is found, the photo stays where it is.
        if (StickmansHead != null)
        {
            Vector3 headPosition = StickmansHead.position;
            Vector3 newPos = new Vector3(headPosition.x + DistanceX, StickmansHead.position.y + DistanceY, StickmansHead.position.z + DistanceZ);
            ThisTransform.position = newPos;
        }
    }
}
