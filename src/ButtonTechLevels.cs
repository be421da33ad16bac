/*
 * Serializable data pairing an integer cost with a sprite for Inspector editing.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ButtonTechLevels
{
    public int MKcost;
    public Sprite MK;
}
