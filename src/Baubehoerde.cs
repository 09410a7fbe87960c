/*
 * Keeps the placed buildings and ores by their position in turns around the planet, and tells
 * whether a spot is free: it is taken when any listed item lies within range of it. Awake
 * publishes the instance that other scripts call.
 */
using System.Collections.Generic;
using UnityEngine;

public class Baubehoerde : MonoBehaviour
{
    public static Baubehoerde instance;

    // In turns around the planet.
    public float range = 0.05f;
    public List<Placeable> buildings = new List<Placeable>();
    public List<Placeable> ores = new List<Placeable>();

    void Awake()
    {
        instance = this;
    }

    public void AddBuilding(Placeable p)
    {
        buildings.Add(p);
    }

    public void RemoveBuilding(Placeable p)
    {
        buildings.Remove(p);
    }

    public void AddOre(Placeable p)
    {
        ores.Add(p);
    }

    public bool AllowPlacement(float progress)
    {
        return !FindPlaceableInRange(progress) && !FindOreInRange(progress);
    }

    public Placeable FindPlaceableInRange(float progress)
    {
        return FindInRange(buildings, progress);
    }

    public Placeable FindOreInRange(float progress)
    {
        return FindInRange(ores, progress);
    }

    Placeable FindInRange(List<Placeable> placed, float progress)
    {
        // The first match in list order is returned, not the nearest.
        foreach (Placeable p in placed)
        {
            // Measured around the circle, so 0.99 and 0.01 are 0.02 apart.
            float d = Mathf.Repeat(p.progress - progress, 1);
            // The test is strict, so an item exactly range away does not block.
            if (Mathf.Min(d, 1 - d) < range)
                return p;
        }
        return null;
    }
}
