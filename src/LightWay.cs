/*
 * Each frame, shows this lane's sprite fully opaque only while a unit is being dragged and
 * GameManager's LightWayName matches this object's name. Otherwise the sprite is fully
 * transparent.
 */
using UnityEngine;

public class LightWay : MonoBehaviour
{
    private void Update()
    {
        ShowLightWay();
    }

    public void ShowLightWay()
    {
        if(GameManager.Instance.IsDragCharacter)
        {
            if (this.gameObject.name == GameManager.Instance.LightWayName)
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }else
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
        }else
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
    }
}
