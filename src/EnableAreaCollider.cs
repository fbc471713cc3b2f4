using UnityEngine;

/// <summary>
/// Enables this collider only after the wheel has settled.
/// </summary>
public class EnableAreaCollider : MonoBehaviour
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
        // Follows enablePointCollider each frame: true only after a stop, false from StartSpin.
        if(SpinTheWheel.instance.enablePointCollider == true)
        {
            c2d.enabled = true;
        }
        else
        {
            c2d.enabled = false;
        }


    }
}
