/*
 * Tags its GameObject with one MultiplayerSections value set in the Inspector.
 */
using UnityEngine;

public class MultiplayerSectionUI : MonoBehaviour
{
    public MultiplayerSections        Section;
}
