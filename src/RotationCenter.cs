using UnityEngine;

public class RotationCenter : MonoBehaviour
{
    public static RotationCenter instance;

    public float radius;
    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, so code running in other Awake calls still sees null.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
