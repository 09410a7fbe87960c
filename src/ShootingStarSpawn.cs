/*
 * Spawns shooting star prefabs at random screen positions with a random size, destroying each one
 * after five seconds. starSpawned is never set, so the coroutine keeps spawning one star every 5
 * to 15 seconds for the object's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShootingStarSpawn : MonoBehaviour
{
    public GameObject shootingstar;
    public Vector3 pastPos;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnStar());
        Debug.Log(Screen.width.ToString() + "x" + Screen.height.ToString());
    }

    IEnumerator SpawnStar ()
    {
        bool starSpawned = false;

        while(!starSpawned)
        {
            // The int overload of Random.Range excludes Screen.width and Screen.height; a z of 1
            // places the point one unit in front of Camera.main.
            Vector3 screenPosition = Camera.main.ScreenToWorldPoint (new Vector3(Random.Range(0, Screen.width), Random.Range(0, Screen.height), 1));
            pastPos = screenPosition;
            GameObject starInst = Instantiate(shootingstar, screenPosition, quaternion.identity);
            float starScale = Random.Range(1f, 10f);
            starInst.transform.localScale = new Vector3(starScale, starScale, 1f);

            Destroy(starInst, 5.0f);
            yield return new WaitForSeconds(Random.Range(5.0f, 15.0f));
        }

    }
}
