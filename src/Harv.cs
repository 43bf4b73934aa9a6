/*
 * Moves the object in a random walk: one second after Start and then every four seconds, saunter
 * sets its Rigidbody2D velocity to a random cardinal unit vector times speed.
 */
using UnityEngine;

public class Harv : MonoBehaviour
{
    [SerializeField] private int speed;


    void saunter()
    {
        Rigidbody2D rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        Vector2 direction = chooseDirection();
        rigidbody2D.velocity = direction * speed;
    }

    void Start()
    {
        InvokeRepeating("saunter", 1, 4);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private Vector2 chooseDirection()
    {
        // Integer Random.Range excludes the upper bound, so only 1 to 4 occur and each case sets a
        // direction.
        int direction = Random.Range(1, 5);
        Vector2 pathway = Vector2.zero;
        switch (direction)
        {
            case 1:
                pathway = Vector2.up;
                break;
            case 2:
                pathway = Vector2.right;
                break;
            case 3:
                pathway = Vector2.left;
                break;
            case 4:
                pathway = Vector2.down;
                break;
        }
        return pathway;
    }

}
