using UnityEngine;

public class StankBullet : MonoBehaviour
{
    public GameObject Target;
    public int speed = 1;

    private Vector2 dif;
    // Start is called before the first frame update
    void Start()
    {
        // The Rigidbody2D is added at runtime, so the prefab should not already have one.
        gameObject.AddComponent<Rigidbody2D>();

        dif = Target.transform.position - gameObject.transform.position;
        // Speed is units per second along the line to the target, fixed at spawn, so it does not
        // follow a moving target.
        dif = dif.normalized * speed;
        gameObject.GetComponent<Rigidbody2D>().velocity = dif;
    }


    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collision) // trigger to coliider
    {
        if (collision.gameObject.tag == "Candle")
        {
            collision.gameObject.GetComponent<ScentCard>().DestroySpawner();
        }
    }

    public void FireBullet()
    {
    }
}
