using UnityEngine;

public class CandleManager : MonoBehaviour
{

    [SerializeField]
    private GameObject CandlePrefab;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public GameObject SpawnCandle(Candle candle)
    {
        // Spawns at the manager's transform and inherits its body's velocity, so the candle leaves
        // moving with the player.
        var candleInstance = Instantiate(CandlePrefab, transform.position, transform.rotation);
        // Both the prefab and this object need a Rigidbody2D.
        candleInstance.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
        return candleInstance;
    }
}
