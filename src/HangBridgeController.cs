/*
 * Builds and manages a hanging bridge made of physics planks instantiated from Part as children of
 * this object. CreateBridge lays out PartsQuantity planks from scratch, UpdateBridge reconciles an
 * existing chain with a changed PartsQuantity, and ClearBridge destroys them all. Every plank
 * after the first hangs on a limited hinge joint to the one before it, and the first and last
 * planks also get fixed joints. newPos is shared state: each creation advances it so that the next
 * plank lands further along local x. At run time FixedUpdate shows the planks only while the
 * player's bike is near the bridge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HangBridgeController : MonoBehaviour
{
    public List<GameObject> parts = new List<GameObject>();

    public bool ResizeParts;
    public Vector3 PartSize;
    public Vector3 PartAngle;
    public float PartMass;
    public int PartsQuantity;
    public float Space;
    public float JointLimitMin;
    public float JointLimitMax;

    public GameObject Part;

    /// <summary>
    /// Extra distance added to half the bridge length when deciding whether the player is close
    /// enough for the planks to be shown.
    /// </summary>
    public float AdditiveToDistance = 5f;

    public bool IsOpen = true;

    /// <summary>
    /// Local position for the next plank. CreatePart reads it, and every creation moves it on by
    /// Space + PartSize.x / 2; with a size of 2 and a Space of 0.5, each step is 1.5.
    /// </summary>
    private Vector3 newPos;
    private float BridgeLength;
    private bool isActive;

    // Use this for initialization
    void Start()
    {
        foreach (var part in parts)
        {
            part.SetActive(false);
        }
        isActive = false;
        // Uses the prefab's x scale, not PartSize. With scale 2, 10 parts, Space 0.5 and the
        // default extra 5, this gives (20 + 5) / 2 + 5 = 17.5.
        this.BridgeLength = ( (Part.transform.localScale.x * parts.Count) + parts.Count * Space ) / 2f + AdditiveToDistance;
    }

    public void ClearBridge()
    {
        foreach (var part in parts)
        {
            if (part != null)
            {
                DestroyImmediate(part.gameObject);
            }
        }
        parts.Clear();
    }

    public void UpdateBridge()
    {
        // An empty list is left alone; only CreateBridge builds the first chain.
        if (parts.Count == 0)
            return;

        if (parts.Count == PartsQuantity)
        {
            for (int i = 0; i < PartsQuantity; i++)
            {
                // Ascending order matters: RecreatePart(i) connects to parts[i - 1], which must
                // already be the new plank.
                RecreatePart(i);
            }
        }
        else
        {
            if (PartsQuantity < parts.Count)
            {
                // Removing from the end backwards keeps the remaining indices valid across
                // RemoveAt.
                for (int i = parts.Count - 1; i >= PartsQuantity; i--)
                {
                    DestroyImmediate(parts[i].gameObject);
                    parts.RemoveAt(i);
                }
            }
            else
            {
                if (parts.Count < PartsQuantity)
                {
                    int idx = parts.Count - 1;
                    newPos = new Vector3(parts[idx].transform.localPosition.x + Space + (PartSize.x / 2f), parts[idx].transform.localPosition.y, parts[idx].transform.localPosition.z);
                    for (int i = parts.Count; i < PartsQuantity; i++)
                    {
                        CreatePart(i);
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (Singletone<GamePlayController>.Instance.CurrentPlayer == null)
        {
            return;
        }

        // This is the bike's world position, compared with the bridge's world position.
        Vector3 playerLocalPos = Singletone<GamePlayController>.Instance.CurrentPlayer.bike.gameObject.transform.position;

        if (Vector3.Distance(playerLocalPos, transform.position) < this.BridgeLength)
        {
            // isActive keeps the planks from being toggled on every physics step; they change only
            // when the player crosses the distance limit.
            if (isActive == false)
            {
                isActive = true;
                foreach (GameObject part in parts)
                {
                    if (part != null)
                    {
                        part.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (isActive == true)
            {
                isActive = false;
                foreach (GameObject part in parts)
                {
                    if (part != null)
                    {
                        part.SetActive(false);
                    }
                }
            }
        }
    }

    public void RecreatePart(int i)
    {
        Vector3 localPos = parts[i].transform.localPosition;
        Quaternion localRot = parts[i].transform.localRotation;
        Vector3 localScale = parts[i].transform.localScale;
        DestroyImmediate(parts[i].gameObject);
        parts[i] = null;

        // The replacement takes the old plank's local position, rotation and scale, so the layout
        // survives a rebuild.
        GameObject partTMP = (GameObject)Instantiate(Part);
        partTMP.name = i.ToString();
        partTMP.transform.parent = gameObject.transform;
        partTMP.transform.localPosition = localPos;
        partTMP.transform.localRotation = localRot;
        partTMP.transform.localScale = localScale;
        partTMP.layer = gameObject.layer;
        partTMP.SetActive(true);
        parts[i] = partTMP;

        this.newPos = new Vector3(parts[i].transform.localPosition.x + Space + (PartSize.x / 2f),
                                  parts[i].transform.localPosition.y, parts[i].transform.localPosition.z
                                  );

        // A fixed joint with no connected body pins the first plank to the world.
        if (i == 0)
        {
            partTMP.AddComponent<FixedJoint>();
        }
        else
        {
            HingeJoint joint = partTMP.AddComponent<HingeJoint>();
            JointLimits limit = new JointLimits();
            limit.max = JointLimitMax;
            limit.min = JointLimitMin;
            joint.useLimits = true;
            joint.limits = limit;
            // Hinges to the previous plank's Rigidbody. Mass is set only on that previous plank,
            // so the last plank keeps the prefab's mass.
            Rigidbody parent = parts[i - 1].GetComponent<Rigidbody>();
            parent.mass = PartMass;
            joint.connectedBody = parent;
            joint.axis = new Vector3(0, 0, -1);

            // The last plank is also pinned by a fixed joint, which anchors the far end; planks in
            // between get HangBridgePart instead.
            if (i == PartsQuantity - 1)
            {
                partTMP.AddComponent<FixedJoint>();
            }
            else
            {
                partTMP.AddComponent<HangBridgePart>();
            }
        }
    }

    public void CreatePart(int i)
    {
        GameObject partTMP = (GameObject)Instantiate(Part);
        partTMP.name = i.ToString();
        partTMP.transform.parent = gameObject.transform;
        // i must equal parts.Count on entry, because parts[i] below is read as the plank just
        // added.
        partTMP.transform.localPosition = newPos;
        partTMP.layer = gameObject.layer;
        partTMP.SetActive(true);
        // With ResizeParts set, the prefab's own scale and angle are kept.
        if (ResizeParts == false)
        {
            partTMP.transform.localScale = PartSize;
            partTMP.transform.localEulerAngles = PartAngle;
        }
        parts.Add(partTMP);

        this.newPos = new Vector3(parts[i].transform.localPosition.x + Space + (PartSize.x / 2f),
                                  parts[i].transform.localPosition.y, parts[i].transform.localPosition.z
                                  );

        if (i == 0)
        {
            partTMP.AddComponent<FixedJoint>();
        }
        else
        {
            HingeJoint joint = partTMP.AddComponent<HingeJoint>();
            JointLimits limit = new JointLimits();
            limit.max = JointLimitMax;
            limit.min = JointLimitMin;
            joint.useLimits = true;
            joint.limits = limit;
            Rigidbody parent = parts[i - 1].GetComponent<Rigidbody>();
            parent.mass = PartMass;
            joint.connectedBody = parent;
            joint.axis = new Vector3(0, 0, -1);

            if (i == PartsQuantity - 1)
            {
                partTMP.AddComponent<FixedJoint>();
            }
            else
            {
                partTMP.AddComponent<HangBridgePart>();
            }
        }
    }

    public void CreateBridge()
    {
        // Starts the chain at this object's localPosition. The list must be empty on entry, for
        // example after ClearBridge, because CreatePart indexes by i.
        this.newPos = transform.localPosition;
        for (int i = 0; i < PartsQuantity; i++)
        {
            CreatePart(i);
        }
    }
}
