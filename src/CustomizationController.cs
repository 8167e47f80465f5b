/*
 * Dresses a rider model by attaching customization prefabs to the CustomizationPoint components
 * found under it. Each public entry point first rescans the hierarchy with
 * FindCustomizationPoints, which also refills the head, body and leg lists that CustomizeOnePart
 * reads. Templates come either from the player's saved choices or from a list passed in and kept
 * in PreDefinedCustomization. That list stays set until the next CustomizeRider or ResetHelmet
 * call replaces it. The chosen template is loaded from resources and parented to the point,
 * replacing whatever the point held.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomizationController : Singletone<CustomizationController>
{
    /// <summary>
    /// When null, templates are looked up from the player's saved customization. Otherwise the
    /// first entry of the matching part type is used.
    /// </summary>
    List<CustomizationTemplate> PreDefinedCustomization;

    List<CustomizationPoint> HeadPoints = new List<CustomizationPoint>();
    List<CustomizationPoint> BodyPoints = new List<CustomizationPoint>();
    List<CustomizationPoint> LegPoints = new List<CustomizationPoint>();
    List<CustomizationPoint> SpecialPoints = new List<CustomizationPoint>();

    public void Init()
    {
    }

    public void CustomizeRider(Player player)
    {
        // Clearing the predefined list forces the saved player choices, and the applied templates
        // are stored on the player.
        PreDefinedCustomization = null;
        player.SetCustomizationInfo(CustomizeAllParts(player.rider.gameObject));
    }

    public void CustomizeRider(GameObject rider, List<CustomizationTemplate> customization = null)
    {
        PreDefinedCustomization = customization;
        CustomizeAllParts(rider);
    }

    CustomizationPoint[] FindCustomizationPoints(GameObject go)
    {
        // The lists are cleared before sorting, so they only reflect the last object scanned.
        // Point types not named in the switch are returned but go into no list.
        CustomizationPoint[] customizations = go.GetComponentsInChildren<CustomizationPoint>();
        HeadPoints.Clear();
        BodyPoints.Clear();
        LegPoints.Clear();
        SpecialPoints.Clear();
        foreach (var item in customizations)
        {
            switch (item.pointType)
            {
                case CustomizationPointType.Head:
                    HeadPoints.Add(item);
                    break;
                case CustomizationPointType.Chest:
                case CustomizationPointType.Shoulder:
                case CustomizationPointType.Forearm:
                case CustomizationPointType.Elbow:
                case CustomizationPointType.Glove:
                case CustomizationPointType.Arm:
                    BodyPoints.Add(item);
                    break;
                case CustomizationPointType.ShortsBase:
                case CustomizationPointType.ShortsPart:
                case CustomizationPointType.Knee:
                case CustomizationPointType.Boot:
                    LegPoints.Add(item);
                    break;
            }
        }

        return customizations;
    }

    public List<CustomizationTemplate> CustomizeAllParts(GameObject go)
    {
        // Collects only the templates actually applied. Points that get no template are emptied
        // and left out of the result.
        List<CustomizationTemplate> readyCustomization = new List<CustomizationTemplate>();
        CustomizationPoint[] customizationPoints = FindCustomizationPoints(go);
        foreach (var point in customizationPoints)
        {
            CustomizationTemplate template = null;
            switch (point.pointType)
            {
                case CustomizationPointType.Head:
                    template = SetCustomization(point, CustomizationPart.head);
                    break;
                case CustomizationPointType.Chest:
                case CustomizationPointType.Shoulder:
                case CustomizationPointType.Forearm:
                case CustomizationPointType.Elbow:
                case CustomizationPointType.Glove:
                case CustomizationPointType.Arm:
                    // Body and leg points pass their point type name as a suffix, so each sub-part
                    // loads its own prefab. For example, part body with Id "a" on a Glove point
                    // loads "body/aGlove".
                    template = SetCustomization(point, CustomizationPart.body, point.pointType.ToString());
                    break;
                case CustomizationPointType.ShortsBase:
                case CustomizationPointType.ShortsPart:
                case CustomizationPointType.Knee:
                case CustomizationPointType.Boot:
                    template = SetCustomization(point, CustomizationPart.legs, point.pointType.ToString());
                    break;
            }
            if (template != null)
            {
                readyCustomization.Add(template);
            }
        }

        return readyCustomization;
    }

    public void CustomizeOnePart(GameObject go, CustomizationPart part, CustomizationTemplate template)
    {
        
		Debug.Log("+++ CustomizeOnePart："+part);

        // Rescanning refreshes the category lists used below. The given template goes onto every
        // point of the part, with no lookup of player data.
        FindCustomizationPoints(go);
        switch (part)
        {
            case CustomizationPart.head:
                foreach (var item in HeadPoints)
                {
                    SetCustomization(item, template);
                }
                break;
            case CustomizationPart.body:
                foreach (var item in BodyPoints)
                {
                    SetCustomization(item, template, item.pointType.ToString());
                }
                break;
            case CustomizationPart.legs:
                foreach (var item in LegPoints)
                {
                    SetCustomization(item, template, item.pointType.ToString());
                }
                break;
            
        }
    }

    public void ResetHelmet(GameObject rider, List<CustomizationTemplate> customization = null)
    {
        PreDefinedCustomization = customization;
        CustomizationPoint helmetPoint = GetPointByType(rider, CustomizationPointType.Head);
        if (helmetPoint != null)
        {
            SetCustomization(helmetPoint, CustomizationPart.head);
        }
        else
        {
            Debug.LogError("Failed to Reset Helmet customization");
        }
    }

    /// <summary>
    /// Applies a template built here with Id "BonusHelmet" to the head point, regardless of saved
    /// choices.
    /// </summary>
    public void SetBounsHelment(GameObject rider)
    {
        FindCustomizationPoints(rider);
        CustomizationTemplate template = new CustomizationTemplate("BonusHelmet", 1,CustomizationPart.head);
        CustomizationPoint helmetPoint = GetPointByType(rider, CustomizationPointType.Head);
        if (helmetPoint != null)
        {
            SetCustomization(helmetPoint, template);
        }
        else
        {
            Debug.LogError("Failed to set customization for BounsHelment");
        }
    }

    CustomizationTemplate SetCustomization(CustomizationPoint point, CustomizationPart type, string customizePartName = "")
    {
        CustomizationTemplate template = null;
        // Saved choices are stored as a key into CustomizationConfig, and an unknown key leaves
        // the template null.
        if (PreDefinedCustomization == null)
        {
            string mask = PlayerData.Instance.GetCurrentCustomization(type);
            if (CustomizationConfig.instance.Customizations.ContainsKey(mask))
            {
                template = CustomizationConfig.instance.Customizations[mask];
            }
        }
        else
        {
            foreach (var item in PreDefinedCustomization)
            {
                if (item.Type == type)
                {
                    template = item;
                    break;
                }
            }
        }

        if (template != null)
        {
            SetCustomization(point, template, customizePartName);
        }
        else
        {
            // With no template the point is emptied, so an item that is no longer chosen
            // disappears from the model.
            DestoryAllChildren(point);
        }

        return template;
    }

    void SetCustomization(CustomizationPoint point, CustomizationTemplate template, string customizePartName = "")
    {
        point.Clear();

        // The path is the part type, a slash, the template Id, then the optional suffix. Head
        // points pass no suffix, as in "head/a".
        GameObject custom = ResourcesManager.LoadCustomization(template.Type.ToString() + "/" + template.Id + customizePartName); 

        // The prefab's own position, scale and rotation are read before reparenting and written
        // back as local values, so they act as offsets from the point.
        Vector3 pos = custom.transform.position;
        Vector3 scale = custom.transform.localScale;
        Quaternion rotation = custom.transform.localRotation;
        
        custom.transform.parent = point.transform;
        custom.transform.localPosition = pos;
        custom.transform.localScale = scale;
        custom.transform.localRotation = rotation;

      
    }

    void DestoryAllChildren(CustomizationPoint point)
    {
        point.Clear();
    }

    /// <summary>
    /// Returns the first point of the type in hierarchy order, or null when none exists. As a side
    /// effect it refills the category lists.
    /// </summary>
    public CustomizationPoint GetPointByType(GameObject go, CustomizationPointType pointType)
    {
        CustomizationPoint[] customizePoints = FindCustomizationPoints(go);
        foreach (var point in customizePoints)
        {
            if (point.pointType == pointType)
            {
                return point;
            }
        }
        return null;
    }
}
