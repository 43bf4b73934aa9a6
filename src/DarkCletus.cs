/*
 * Moves an enemy in a random compass direction picked anew every frame. It is tinted red until a
 * Candle-tagged object touches it, and white from then on.
 */
using UnityEngine;

public class DarkCletus : MonoBehaviour
{
    [SerializeField]
    private int speed;
    /// <summary>
    /// Velocity is replaced, not added to, so the body always moves at speed in the last direction
    /// picked.
    /// </summary>
    private void saunter()
    {
        Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
        var direction = chooseDirection();
        body.velocity = direction * speed;
    }

	bool isClean;

	// Start is called before the first frame update
	void Start()
    {
		
    }

	// Update is called once per frame
	void Update()
    {
		if (isClean)
		{
			BeClean();
		}
		else
		{
			BeEvil();
		}
    }

    private void BeEvil()
    {
        saunter();
        GetComponent<SpriteRenderer>().color = Color.red;
    }
    
    private void BeClean()
    {
        saunter();
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    private Vector2 chooseDirection()
    {
        // The integer overload excludes 5, so one of the four cases is always taken and the
        // default branch is never reached.
        int direction = Random.Range(1, 5);
        Vector2 return_value = Vector2.zero;
        switch (direction)
        {
            case 1:
                return_value = Vector2.up;
                break;
            case 2:
                return_value = Vector2.right;
                break;
            case 3:
                return_value = Vector2.left;
                break;
            case 4:
                return_value = Vector2.down;
                break;
            default:
                break;
        }

        return return_value;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Candle"))
        {
            // Nothing shown here sets it back to false.
            isClean = true;
        }
    }
}
