using UnityEngine;

/// <summary>
/// A draggable card instance. Dropping it on a beacon tints the beacon and consumes the card;
/// hitting the enemy ends the turn.
/// </summary>
public class ScentCard : MonoBehaviour
{
    public CardTier Tier;
    public int Damage;

    private int effectsDelay;
    private GameObject spawner;

    private bool isDragging = false;
    private Vector3 offset;
    private GameObject targetObject;

    // Start is called before the first frame update
    void Start()
    {
        // The delay is set from the tier as in Card. Combat builds its own Card from Tier and
        // Damage, so this counter is separate.
        effectsDelay = (int)Tier;
    }

    // Update is called once per frame
    void Update()
    {
        DetectScentSelection();
    }

    private void DetectScentSelection()
    {

        if (Input.GetMouseButtonDown(0)) // Left mouse button
        {
            // Check if we clicked on a draggable object
            RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay(Input.mousePosition));
            foreach (var hit in hits)
            {
                if (hit.collider != null && hit.collider.gameObject.tag == "Candle")
                {
                    targetObject = hit.collider.gameObject;
                    isDragging = true;
                    offset = targetObject.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0)) // Release left mouse button
        {

            isDragging = false;
        }

        if (isDragging && targetObject != null)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos += offset;
            // Keeps the original depth so the sprite's draw order and 2D physics plane are
            // unchanged.
            mousePos.z = targetObject.transform.position.z; // keep z coordinate correct

            // update position
            targetObject.transform.position = mousePos;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("collide!");
        // throw dirt on card
        if (collision.gameObject.tag == "Beacon")
        {
            var color1 = gameObject.GetComponent<SpriteRenderer>();
            var color2 = collision.gameObject.GetComponent<SpriteRenderer>();

            // Additive tint. Channels above 1 add nothing more visibly, so repeated drops push the
            // beacon toward white.
            float r = color2.color.r + color1.color.r;
            float g = color2.color.g + color1.color.g;
            float b = color2.color.b + color1.color.b;
            float a = color2.color.a + color1.color.a;

            Color c = new Color(r, g, b, a);
            color2.color = c;
            // Destroying the card removes it before combat's own collision handler can read it
            // only if that runs later. Both react to the same contact.
            Destroy(gameObject);

        }

        // throw card at the enemy :D 
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<Rigidbody2D>().AddTorque(50);
            // make CM respond to a an enemy hit
            FindObjectOfType<CardCombatManager>().EndTurn();
            // Deactivated rather than destroyed, so the instance stays in the scene.
            gameObject.SetActive(false);
        }
    }

    // sets where we came from so we can kill him after. quite rude, but fun
    public void SetSpawner(GameObject source)
    {
        spawner = source;
    }

    public void DestroySpawner()
    {
        // Removes the spawner as well, so that slot produces no more cards on later turns.
        Destroy(spawner);
        Destroy(gameObject);
    }

    public bool isActive()
    {
        return effectsDelay > 0;
    }

    public int GetDamageForTurn()
    {
        effectsDelay--;
        return effectsDelay == 0 ? Damage : 0;
    }
}
