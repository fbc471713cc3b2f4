using UnityEngine;

public class PlatformCollision : MonoBehaviour
{
	private void OnCollisionExit2D(Collision2D target)
	{
		if (target.gameObject.CompareTag("Player")) //kiểm tra gameObject va chạm có phải là gameObjectPlayer hay không nếu đúng thì thực hiện lệnh bên dưới
		{
			PlayerOfGame.instance.IsWalk = false;	//biến chuyển động đang tắt
			PlayerOfGame.instance.CharacterAnimation.SetTrigger("Flap");	//kích hoạt animation Flap
			transform.rotation = Quaternion.Euler(0f, 0f, 0f);  //Quay vật thể trở về trạng thái ban đầu
		}
	}
	private void OnCollisionEnter2D(Collision2D target)
	{
		// The IsWalk check makes Walk fire only on landing; further contacts while already walking
		// don't retrigger the animation.
		if (target.gameObject.CompareTag("Player") && PlayerOfGame.instance.isAlive && !PlayerOfGame.instance.IsWalk)  //kiểm tra gameObject va chạm có phải là gameObjectPlayer hay không nếu đúng thì thực hiện lệnh bên dưới
		{
			PlayerOfGame.instance.IsWalk = true; //biến chuyển động đang bật
			PlayerOfGame.instance.CharacterAnimation.SetTrigger("Walk"); //kích hoạt animation Walk
			PlayerOfGame.instance.isAlive = true;  //biến còn sống bật
		}
	}
}
