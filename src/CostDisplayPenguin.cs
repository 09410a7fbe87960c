/*
 * Shows a building type's red and green cost as text; GetBuildingTypes must come first, storing
 * the list and showing entry 0, because SetIndex reads that list.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class CostDisplayPenguin : MonoBehaviour
{
    public static CostDisplayPenguin instance;

    public TMP_Text text;
    List<PenguinConstruct.BuildingType> types;

    void Awake()
    {
        instance = this;
    }

    public void GetBuildingTypes(List<PenguinConstruct.BuildingType> b)
    {
        types = b;
        SetIndex(0);
    }

    public void SetIndex(int i)
    {
        text.text = types[i].redOreCost + " red, " + types[i].greenOreCost + " green";
    }
}
