using UnityEngine;

/// <summary>
/// Opposite of EnableAreaCollider: these two colliders are never enabled at the same time.
/// </summary>
public class DisableStopperPointCollider : MonoBehaviour
{
    private Collider2D c2d;

    // Start is called before the first frame update
    void Start()
    {
        c2d = this.transform.GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Off while enablePointCollider is true (wheel settled), on during a spin.
        if(SpinTheWheel.instance.enablePointCollider == true)
        {
            c2d.enabled = false;

        }
        else
        {
            c2d.enabled = true;
        }


    }
}
