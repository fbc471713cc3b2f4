using UnityEngine;

public class StarTrigger : MonoBehaviour
{
    public StarState Point;     //Biến state
    private string PointName;   //Biến tên

    void Start()
    {
        // The enum name is cached once so each trigger compares the stored string.
        PointName = Point.ToString();
    }

    private void OnTriggerEnter2D(Collider2D target)
    {

        if (target.CompareTag("Player"))    //kiểm tra gameObject va chạm có phải là gameObjectPlayer hay không nếu đúng thì thực hiện lệnh bên dưới
        {
            // These strings must match the StarState member names; any other value sets no flag
            // but the star is still counted.
            if (PointName.Equals("StarOne"))    //nêu đúng tên ngôi sao 1
            {
                LevelManager.instance.StarOnePicked = true;  //trạng thái nhặt được picked
            }
            else if (PointName.Equals("StarTwo"))
            {
                LevelManager.instance.StarTwoPicked = true;
            }
            else if (PointName.Equals("StarThree"))
            {
                LevelManager.instance.StarThreePicked = true;
            }
            // Passes this star's own collider.
            PlayerOfGame.instance.CountStar(gameObject.GetComponent<Collider2D>());  //hàm đếm sao
        }
    }
}
