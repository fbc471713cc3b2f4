using UnityEngine;

public class MasroomTrigger : MonoBehaviour
{


    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.CompareTag("Player") && PlayerOfGame.instance.isAlive)
        {
            PlayerOfGame.instance.PlayerAudio.PlayOneShot(PlayerOfGame.instance.BounceClip);//chạy nhạc nảy
            // Assigning the whole velocity cancels any fall and horizontal speed, so every bounce
            // launches straight up at 10.
            PlayerOfGame.instance.PlayerRigidBody.velocity = new Vector2(0f, 10f);//Nảy lên theo phương y lực bằng 10
        }
    }


}
