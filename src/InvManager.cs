/*
 * Holds the ore stock; PayRes takes a cost only if both amounts are covered, otherwise nothing
 * changes and it returns false.
 */
using UnityEngine;

public class InvManager : MonoBehaviour
{
    public static InvManager instance;

    public int redOre;
    public int greenOre;

    void Awake()
    {
        instance = this;
    }

    public bool PayRes(int red, int green)
    {
        if (redOre < red || greenOre < green)
            return false;
        redOre -= red;
        greenOre -= green;
        return true;
    }
}
