/*
 * Pulls a Rigidbody2D toward the object tagged PlanetCenter on every physics step, with a force
 * equal to the distance vector times speed.
 */
using UnityEngine;

public class MeteoriteGravity : MonoBehaviour
{
    [SerializeField] private float speed = 2f;
    Transform planetCenter;
    void Awake()
    {
        planetCenter = GameObject.FindWithTag("PlanetCenter").transform;
    }
    private void FixedUpdate()
    {
        transform.GetComponent<Rigidbody2D>().AddForce((planetCenter.position - transform.position) * speed);
    }
}
