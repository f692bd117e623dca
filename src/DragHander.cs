/*
 * Handles a shop icon that places a unit by dragging it onto a lane. While the icon is dragged, a
 * point raycast finds the lane under the pointer and stores its name in GameManager, which
 * LightWay reads to highlight that lane. A drop on a lane with enough coins spawns CharacterObj,
 * spends CoinsBuy and starts a cooldown. Update redraws the cooldown overlay and the unaffordable
 * frame every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragHander : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// This field is shared by every icon. It holds the icon being dragged and is cleared on drop.
    /// </summary>
    public static GameObject ItemBeingDragged;
    public GameObject CharacterObj;
    public GameObject BackgroundSlider;
    public GameObject FrameNoBuy;
    public Slider sliderCountDown;
    public float CountDown;

    public int CoinsBuy;
    public int PiratesID;

    private Vector3 startPosition;
    private Transform startParent;
    private float timer;
    private float currentCount;

    private void Start()
    {
        // Starting at CountDown means no cooldown overlay shows before the first placement.
        timer = CountDown;
        currentCount = 0;
        BackgroundSlider.SetActive(false);
    }

    private void Update()
    {
        timer += Time.deltaTime;
        UpdateCountDown();
        UpdateSlideCountDown();
        UpdateBuyPirates();
    }

    private void UpdateCountDown()
    {
        // The overlay stays visible until CountDown seconds have passed since the last placement.
        if (timer >= CountDown)
        {
            BackgroundSlider.SetActive(false);
        }else
        {
            BackgroundSlider.SetActive(true);
        }
    }
    private void UpdateBuyPirates()
    {
        if (GameManager.Instance.CoinBuyPirates < CoinsBuy)
        {
            FrameNoBuy.SetActive(true);
        }else
        {
            FrameNoBuy.SetActive(false);
        }
    }
    /// <summary>
    /// currentCount falls from CountDown, so the slider drains from 1. With CountDown 5, two
    /// seconds after a drop it reads 3/5 = 0.6.
    /// </summary>
    private void UpdateSlideCountDown()
    {
        currentCount -= Time.deltaTime;
        sliderCountDown.value = currentCount/ CountDown;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlayTakePirart(PiratesID);
        
        ItemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
        GameManager.Instance.IsDragCharacter = true;

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A raycast with a zero direction acts as a point query for the collider under the
        // pointer. The lane name is only overwritten over a lane, so the last lane hovered stays
        // highlighted.
        RaycastHit2D hitInfo = Physics2D.Raycast(mousePos, Vector2.zero);
        if (hitInfo.collider != null)
        {            
            if (hitInfo.collider.gameObject.tag == "LightWay")
            {
                GameManager.Instance.LightWayName = hitInfo.collider.name;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ItemBeingDragged = null;
        
        // Clearing this flag makes every LightWay hide its highlight, whatever the drop result.
        GameManager.Instance.IsDragCharacter = false;
        
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hitInfo = Physics2D.Raycast(mousePos, Vector2.zero);
        if(hitInfo.collider != null)
        {            
            
            if (hitInfo.collider.gameObject.tag == "LightWay")
            {
                // Dropping off a lane, or without enough coins, spends nothing and spawns nothing.
                if (GameManager.Instance.CoinBuyPirates >= CoinsBuy)
                {
                    // The unit takes the drop's x but the lane's own y. A drop at (3.2, 1.4) on a
                    // lane at y 0.9 spawns at (3.2, 0.9, 0).
                    Vector3 Pos = new Vector3(hitInfo.point.x, hitInfo.collider.gameObject.transform.position.y, 0);
                    Instantiate(CharacterObj, Pos, transform.rotation);

                    timer = 0;
                    currentCount = CountDown;
                    GameManager.Instance.LightWayName = "";
                    GameManager.Instance.CoinBuyPirates -= CoinsBuy;
                    sliderCountDown.gameObject.SetActive(true);
                    AudioManager.Instance.PlayPiratAudio();

                    // Setting Game Tutorial
                    if (PlayerPrefs.GetInt("FirtsPlay") == 0)
                    {
                        // The first successful placement ends the tutorial and starts the enemy
                        // spawning that OnClickButtonLevel held back.
                        UIManager.Instance.HideAllToturial();
                        PlayerPrefs.SetInt("FirtsPlay", 1);
                        UIManager.Instance.SpawnEnemyCurrentLevel();
                    }
                }
            }
        }
        // The icon always snaps back to where the drag began.
        transform.position = startPosition;
    }
}
