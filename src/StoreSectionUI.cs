/*
 * Marks a GameObject with the StoreSections value chosen in the Inspector.
 */
using UnityEngine;

public class StoreSectionUI : MonoBehaviour 
{
    public StoreSections sectionType;
}
