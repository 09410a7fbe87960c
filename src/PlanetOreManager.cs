/*
 * Spawns ore at a turn position: it copies the red or green template, places the copy through
 * Placeable.Setup on the RotationCenter instance, and lists it with Baubehoerde so placement
 * checks see it.
 */
using UnityEngine;

public class PlanetOreManager : MonoBehaviour
{
    public static PlanetOreManager instance;

    public GameObject redOre;
    public GameObject greenOre;

    void Awake()
    {
        instance = this;
    }

    public void CreateRedOre(float progress)
    {
        CreateOre(redOre, progress);
    }

    public void CreateGreenOre(float progress)
    {
        CreateOre(greenOre, progress);
    }

    void CreateOre(GameObject ore, float progress)
    {
        Placeable p = Instantiate(ore).GetComponent<Placeable>();
        p.Setup(RotationCenter.instance, progress);
        Baubehoerde.instance.AddOre(p);
    }
}
