/*
 * Data holder tying a ZoneLevel to its level transforms and GUILevel list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIZoneScreen : MonoBehaviour
{
    internal ZoneLevel zone;

    public List<Transform> levels = new List<Transform>();

    internal List<GUILevel> guiLevels = new List<GUILevel>();
}
