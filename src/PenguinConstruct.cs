/*
 * Lets the penguin build the selected building type just ahead of itself when down is held while
 * it is grounded. The player cycles through the list b, and CostDisplayPenguin shows the
 * selection. A coroutine checks placement and pays ore, then locks movement and jumping and fills
 * a slider over the build time. Finally it instantiates the prefab, registers it with Baubehoerde
 * and places it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class PenguinConstruct : MonoBehaviour
{
    [System.Serializable]
    public struct BuildingType
    {
        public GameObject building;
        public int redOreCost;
        public int greenOreCost;
        public float constructionTime;
    }

    public List<BuildingType> b;

    public int activeBuilding = 0;
    public GameObject buildingPrefab;
    public float constructTime = 1;
    public bool constructing = false;

    CharacterMove cm;

    public Slider slider;

    ParticleSystem failParticle;

    // Start is called before the first frame update
    void Start()
    {
        cm = GetComponent<CharacterMove>();
        slider.gameObject.SetActive(false);

        failParticle = GetComponentInChildren<ParticleSystem>();

        CostDisplayPenguin.instance.GetBuildingTypes(b);
    }

    // Update is called once per frame
    void Update()
    {
        // cast peng control
        Vector2 movement = cm.movement;
        if (!constructing && movement.y < 0 && cm.canJump)
            StartCoroutine("ConstructBuilding");
    }

    public void SwitchBuildingType(InputAction.CallbackContext context)
    {
        float val = context.ReadValue<float>();
        if (val > 0) activeBuilding += 1;
        if (val < 0) activeBuilding -= 1;

        if (activeBuilding < 0)
            activeBuilding += b.Count;

        // Wraps the index in both directions: with 3 types, stepping down from 0 gives -1 and then
        // 2, and stepping up from 2 gives 3 and then 0.
        activeBuilding = activeBuilding % b.Count;

        CostDisplayPenguin.instance.SetIndex(activeBuilding);
    }

    IEnumerator ConstructBuilding()
    {
        // take in arguments
        BuildingType bt = b[activeBuilding];

        buildingPrefab = bt.building;
        // determine where 
        float progressToBuildAt = cm.position + cm.dir * 0.02f;

        // check if the place is allowed to build at, disallow building on your speccy planet :(
        if (!Baubehoerde.instance.AllowPlacement(progressToBuildAt) || !InvManager.instance.PayRes(bt.redOreCost, bt.greenOreCost))
        {
            // Ore is paid only when placement is allowed, because || short-circuits; the fail
            // particle is skipped when ore lies in range.
            if (!Baubehoerde.instance.FindOreInRange(progressToBuildAt))
                failParticle.Play();
            yield break;
        }
        cm.canJump = false;
        // switch to buildmode
        slider.SetValueWithoutNotify(0);
        slider.gameObject.SetActive(true);
        cm.canMove = false;
        constructing = true;

        int steps = 10;
        for (int i = 0; i < steps; i++)
        {
            yield return new WaitForSeconds(bt.constructionTime / steps);
            // i runs from 0 to 9, so the slider peaks at 0.9 before it is hidden.
            slider.SetValueWithoutNotify((float)i / steps);

        }

        //instantiate thing on planet
        GameObject newBuilding = Instantiate(buildingPrefab);


        Placeable p = newBuilding.GetComponent<Placeable>();
        Baubehoerde.instance.AddBuilding(p);

        // Setup parents the new building to cm.center and rotates it by progressToBuildAt times
        // 360 degrees.
        p.Setup(cm.center, progressToBuildAt);

        constructing = false;
        cm.canMove = true;
        slider.gameObject.SetActive(false);
        cm.canJump = true;
    }
}
