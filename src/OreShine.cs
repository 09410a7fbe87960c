using UnityEngine;

public class OreShine : MonoBehaviour
{
    static readonly int ShineTrigger = Animator.StringToHash("Shine");

    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponentInChildren<Animator>();
        Shine();
    }

    private void Shine()
    {
        anim.SetTrigger(ShineTrigger);
        // Reschedules itself by name every 0.5 to 3 s, so renaming Shine breaks the loop.
        Invoke("Shine", Random.Range(0.5f, 3f));
    }
}
