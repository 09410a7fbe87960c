using UnityEngine;

public class ProgBar : MonoBehaviour
{
    RectTransform subBar;
    // Start is called before the first frame update
    void Start()
    {
        subBar = transform.GetChild(0) as RectTransform;
    }

    void GoTo (float progress)
    {
        // Only x is scaled: 0.5 shows half the bar, shrinking toward the pivot.
        subBar.localScale = new Vector3(progress, 1, 1);
    }
}
