using UnityEngine;

/// <summary>
/// Draggable scent item. It tints a beacon it hits, or shrinks an enemy it hits.
/// </summary>
public class ScentObject : MonoBehaviour
{


	// dragging variables
	private bool isDragging = false;
	private Vector3 offset;
	private GameObject targetObject;

    // Start is called before the first frame update
    void Start()
    {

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
			RaycastHit2D hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.mousePosition));

			// Only the first collider under the ray is checked, so anything in front blocks the
			// pick.
			if (hit.collider != null && hit.collider.gameObject.tag == "Candle")
			{
				targetObject = hit.collider.gameObject;
				isDragging = true;
				offset = targetObject.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}

		}
		else if (Input.GetMouseButtonUp(0)) // Release left mouse button
		{

			isDragging = false;
		}

		if (isDragging && targetObject != null)
		{
			// The grab offset is added back so the object doesn't snap its centre to the cursor.
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePos += offset;
			mousePos.z = targetObject.transform.position.z; // keep z coordinate correct

			// update position
			targetObject.transform.position = mousePos;
		}
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("collide!");
        // throw dirt on card
        if(collision.gameObject.tag == "Beacon")
        {
            var color1 = gameObject.GetComponent<SpriteRenderer>();
            var color2 = collision.gameObject.GetComponent<SpriteRenderer>();

            // Channels are summed, not averaged, so each drop can only brighten the beacon.
            float r = color2.color.r + color1.color.r;
            float g = color2.color.g + color1.color.g;
            float b = color2.color.b + color1.color.b;
            float a = color2.color.a + color1.color.a;
            
            Color c = new Color(r, g, b, a);
            color2.color = c;
            Destroy(gameObject);

        }

        // throw card at the enemy :D 
        if(collision.gameObject.tag == "Enemy")
        {
            // Each hit takes 0.5 off every axis. After two hits from scale 1 the scale is 0, and
            // it goes negative after that.
            var scale = Vector3.one / 2;
            collision.gameObject.GetComponent<Rigidbody2D>().AddTorque(50);
            collision.gameObject.transform.localScale -= scale;
            gameObject.SetActive(false);
        }
    }

}
