using UnityEngine;

/// <summary>
/// Enables the handle's collider only while the wheel is spinning.
/// </summary>
public class DisableHandleCollider : MonoBehaviour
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
       // Checked every frame, so the collider follows ShouldSpinWheel with at most one frame of
       // lag.
       if(SpinControllerNew.instance.ShouldSpinWheel == false)
        {
            c2d.enabled = false;
        }
       else
        {
            c2d.enabled = true;
        }

    }
}
