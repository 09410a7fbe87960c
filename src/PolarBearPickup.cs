/*
 * Lets the polar bear pick up a placed building and set it down elsewhere when down is held while
 * grounded. Update starts PickupBuilding when nothing is carried and ConstructBuilding otherwise.
 * Both lock movement, set constructing so no new action starts, and fill a slider in ten steps.
 * Pickup unregisters and hides the building and shows a copy of its first child at pickupSpot.
 * Construct reactivates the building, registers it again at the new spot and destroys the copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class PolarBearPickup : MonoBehaviour
{
    public float constructTime = 0.5f;
    public float deconstructTime = 0.75f;
    public bool constructing = false;

    public Transform pickupSpot;

    public Placeable carriedBuilding;
    public GameObject carriedRepres;
    CharacterMove cm;

    public Slider slider;

    ParticleSystem failParticle;

    public Animator anim;

    static readonly int Pickup = Animator.StringToHash("Pickup");


    // Start is called before the first frame update
    void Start()
    {
        cm = GetComponent<CharacterMove>();
        slider.gameObject.SetActive(false);

        failParticle = GetComponentInChildren<ParticleSystem>();

        anim = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // cast peng control
        Vector2 movement = cm.movement;
        if (!constructing && movement.y < 0 && cm.canJump)
        {
            // if we carry a building, construct
            // else deconstruct
            if (carriedBuilding)
            {
                //construct
                StartCoroutine("ConstructBuilding");
            }
            else
            {
                //deconstruct
                StartCoroutine("PickupBuilding");
            }
        }
    }

    IEnumerator PickupBuilding ()
    {
        float progressToBuildAt = cm.position + cm.dir * 0.02f;

        // check if building here
        Placeable p = Baubehoerde.instance.FindPlaceableInRange(progressToBuildAt);
        if (!p)
        {
            failParticle.Play();
            yield break;
        }
        anim.SetTrigger(Pickup);
        // switch to buildmode
        slider.SetValueWithoutNotify(0);
        slider.gameObject.SetActive(true);
        cm.canMove = false;
        constructing = true;

        int steps = 10;
        for (int i = 0; i < steps; i++)
        {
            yield return new WaitForSeconds(deconstructTime / steps);
            slider.SetValueWithoutNotify((float)i / steps);
        }

        // This is assigned before the check below, so a failed check must clear it again or Update
        // would treat the bear as carrying.
        carriedBuilding = p;

        // Looks up the spot again after the wait, and cancels the pickup if the building there
        // changed or is gone.
        if (Baubehoerde.instance.FindPlaceableInRange(progressToBuildAt) != p)
        {
            failParticle.Play();
            carriedBuilding = null;
            constructing = false;
            cm.canMove = true;
            slider.gameObject.SetActive(false);
            yield break;
        }

        carriedRepres = carriedBuilding.transform.GetChild(0).gameObject;
        // The instance replaces the reference to the child, so carriedRepres holds the copy
        // parented to pickupSpot.
        carriedRepres = Instantiate(carriedRepres, Vector3.zero, Quaternion.identity, pickupSpot);
        // The copy sits at local z -1 and, when it has a SpriteRenderer, gets sorting order 2 so
        // it draws over sprites of lower order.
        carriedRepres.transform.localPosition = new Vector3(0, 0, -1);
        carriedRepres.transform.localRotation = Quaternion.identity;
        SpriteRenderer sr = carriedRepres.GetComponent<SpriteRenderer>();
        if (sr) sr.sortingOrder = 2;

        // The building is unregistered from Baubehoerde and deactivated while it is carried.
        Baubehoerde.instance.RemoveBuilding(carriedBuilding);
        carriedBuilding.gameObject.SetActive(false);

        // Setup moves the hidden building's parent and rotation to the pickup spot.
        carriedBuilding.Setup(cm.center, progressToBuildAt);

        constructing = false;
        cm.canMove = true;
        slider.gameObject.SetActive(false);
    }

    IEnumerator ConstructBuilding()
    {
        // determine where 
        float progressToBuildAt = cm.position + cm.dir * 0.02f;

        // check if the place is allowed to build at, disallow building on your speccy planet :(
        if (!Baubehoerde.instance.AllowPlacement(progressToBuildAt))
        {
            // No cost check happens here: a carried building is moved, not paid for again.
            failParticle.Play();
            yield break;
        }

        // switch to buildmode
        slider.SetValueWithoutNotify(0);
        slider.gameObject.SetActive(true);
        cm.canMove = false;
        constructing = true;

        int steps = 10;
        for (int i = 0; i < steps; i++)
        {
            yield return new WaitForSeconds(constructTime / steps);
            slider.SetValueWithoutNotify((float)i / steps);
        }

        // put carried building back on planet
        carriedBuilding.gameObject.SetActive(true);
        Baubehoerde.instance.AddBuilding(carriedBuilding);
        carriedBuilding.Setup(cm.center, progressToBuildAt);

        constructing = false;
        cm.canMove = true;
        slider.gameObject.SetActive(false);
        carriedBuilding = null;
        // Destroys the copy at pickupSpot now that the real building is visible again.
        Destroy(carriedRepres);
    }
}
