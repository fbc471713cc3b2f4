using UnityEngine;

public class StopCameraTrigger : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D target)
    {

        if (target.CompareTag("Player"))    //kiểm tra gameObject va chạm có phải là gameObjectPlayer hay không nếu đúng thì thực hiện lệnh bên dưới
        {
            // Nothing here clears the flag, so it stays set after the player leaves.
            PlayerOfGame.instance.CameraStop = true;   //khi chạm vào đối tượng camera sẽ dừng lại
        }
    }
}
