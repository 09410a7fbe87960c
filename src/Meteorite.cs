/*
 * Spawns meteorite prefabs from a spawn point in timed waves, and on a test input action, while
 * spinning its own transform every frame. Start runs WaveManager, which waits on GenerateWave for
 * each of ten waves and then tries to place one red and one green ore at random positions before
 * pausing. Each meteorite gets a single impulse along the spawn point's negative right axis, and a
 * negative speed sends it the other way.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class Meteorite : MonoBehaviour
{
    public GameObject meteoriteSpawn;
    public GameObject meteorite;
    public float rotSpeed;
    public float meteorSpeed;
    public int waveNum = 1;
    public float delayBetweenWaves = 2f;
    private TestActions _testActions;
    private InputAction shoot;
    public Transform target;

    private void Awake() {
        _testActions = new TestActions();
    }
    private void Start() {
        // Difficulty.diffLvl is read only once here, so later changes to it do not affect the
        // waves already running.
        IEnumerator wave = WaveManager(Difficulty.diffLvl);
        StartCoroutine(wave);
    }
    /// <summary>
    /// generator for waves
    /// </summary>
    private IEnumerator WaveManager(int diff)
    {
        for (int i = 0; i < 10;i++)
        {
            // WaveManager passes diff + 1 and GenerateWave adds 1 again, so wave i launches
            // (diffLvl + 2) * i meteors: with diffLvl 1, wave 3 gives 9, and wave 0 gives none.
            yield return GenerateWave(diff + 1, i);

            float val = Random.value;
            if (Baubehoerde.instance.AllowPlacement(val))
                PlanetOreManager.instance.CreateRedOre(val);

            val = Random.value;
            if (Baubehoerde.instance.AllowPlacement(val))
                PlanetOreManager.instance.CreateGreenOre(val);

            yield return new WaitForSeconds(delayBetweenWaves);
            Debug.Log("Wave done! Next incoming. Spawned some ores");
        }

       
    }

    /// <summary>
    /// Generates each wave.
    /// </summary>
    private IEnumerator GenerateWave(int diff, int wave)
    {
        float frequency = 2.0f / (diff + 1) / Mathf.Log(wave);
        int meteorNumber = (diff + 1) * wave;
        // This fixed 0.3 second spacing replaces the value computed above, so only meteorNumber
        // depends on the arguments.
        frequency = 0.3f;


        for(int i = 0; i < meteorNumber; i++)
        {
            float spd = UnityEngine.Random.Range(-25f, 25f);
            launchMeteor(spd);

            yield return new WaitForSeconds(frequency);
        }
    }
    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(0.0f, 0.0f, rotSpeed * Time.deltaTime);
    }

    private void OnEnable()
    {
        _testActions.TestMap.MeteorTest.performed += launchMeteor;
        
        _testActions.TestMap.MeteorTest.Enable();
        
    }
    private void OnDisable()
    {
        _testActions.TestMap.MeteorTest.performed -= launchMeteor;
        _testActions.TestMap.Disable();
    }
    private void launchMeteor(float speed)
    {
        GameObject meteor = Instantiate(meteorite, meteoriteSpawn.transform.position, Quaternion.identity);
        meteor.GetComponent<Rigidbody2D>().AddForce(-meteoriteSpawn.transform.right * speed, ForceMode2D.Impulse);
    }
    private void launchMeteor(InputAction.CallbackContext obj)
    {
        GameObject meteor = Instantiate(meteorite, meteoriteSpawn.transform.position, Quaternion.identity);
        // The int overload of Random.Range returns -10 to 9, so the impulse ranges from ten times
        // meteorSpeed one way to nine times the other, or zero.
        meteor.GetComponent<Rigidbody2D>().AddForce(-meteoriteSpawn.transform.right * meteorSpeed * Random.Range(-10 , 10), ForceMode2D.Impulse);
    }
}
