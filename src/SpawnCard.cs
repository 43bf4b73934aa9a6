using UnityEngine;

/// <summary>
/// A card slot. Each one found in the scene spawns one card per turn.
/// </summary>
public class SpawnCard : MonoBehaviour
{
    public GameObject ScentCard;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnACard()
    {
        var scent = Instantiate(ScentCard, transform.position, transform.rotation);
        // The card keeps its spawner so an enemy bullet hitting the card can remove both.
        scent.GetComponent<ScentCard>().SetSpawner(gameObject); // give source to object to kill in spawner check
    }
}
