using UnityEngine;

public class Placeable : MonoBehaviour
{
    public void Setup(RotationCenter rc, float progress)
    {
        this.progress = progress;

        // Parenting to the rotation center makes the building turn with it.
        transform.parent = rc.transform;
        transform.localPosition = Vector3.zero;
        // Progress is in full turns: 0.25 becomes 90 degrees.
        transform.rotation = Quaternion.Euler(0, 0, progress * 360);
        
        // Needs a first child, which is lifted by radius so it sits on the surface.
        transform.GetChild(0).transform.localPosition = new Vector3(0, rc.radius, 0);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public float progress;
}
