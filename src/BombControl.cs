/*
 * Runs a fuse from Start, then plays an audio clip, spawns ExposionFX for one second and removes
 * itself. This happens either when TimeToDestroy seconds pass or earlier when an enemy touches it.
 */
using UnityEngine;

public class BombControl : MonoBehaviour
{
    public GameObject ExposionFX;
    public float TimeToDestroy;

    private float timer;

    private void Start()
    {
        timer = 0;
    }
    private void Update()
    {
        timer += Time.deltaTime;
        if(timer >= TimeToDestroy)
        {
            AudioManager.Instance.PlayCarabinAudio();
            Destroy(Instantiate(ExposionFX, transform.position, transform.rotation), 1f);
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            GameObject ExposionObject = Instantiate(ExposionFX, transform.position, transform.rotation);
            // Contact kills the enemy outright through Die, whatever its remaining health.
            col.gameObject.GetComponent<BaseHealth>().Die();
            AudioManager.Instance.PlayCarabinAudio();
            Destroy(ExposionObject, 1f);
            Destroy(gameObject);
        }
    }
}
