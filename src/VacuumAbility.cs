/*
 * Lets the player pull or push nearby rigidbodies and throw crafted candles. Each physics step it
 * records the last nonzero movement direction, lights the Ctrl and Alt indicators for held Fire1
 * and Fire2, and sweeps a circle along that direction, pulling hits in on Fire1 and pushing them
 * out on Fire2. Releasing Fire2 asks Character for a candle and launches it. UIManager,
 * Rigidbody2D, Collider2D and Character must share this object.
 */
using UnityEngine;

public class VacuumAbility : MonoBehaviour
{
    public int Range = 20;
    public int Power = 80;
    public int Radius = 3;
    public int LaunchPower = 20;

    private Vector2 Direction = Vector2.left;

    private bool isSucking;
    private bool isYeeting;

    private bool doneYeeting;

    UIManager uiManager;

    // Start is called before the first frame update
    void Start()
    {
        uiManager = GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Read in Update because button-up is true only during the frame of release, which a
        // physics step may not see.
        doneYeeting = Input.GetButtonUp("Fire2");
        if (doneYeeting)
        {
            if (gameObject.GetComponent<Character>().CanCraftCandle())
            {
                GameObject candlethingy = gameObject.GetComponent<Character>().CraftCandle();

                Physics2D.IgnoreCollision(candlethingy.GetComponent<Collider2D>(), gameObject.GetComponent<Collider2D>());
                // The candle inherits the player's velocity plus the boost: player velocity (2,
                // 0), Direction (1, 0) and LaunchPower 20 give (22, 0).
                candlethingy.GetComponent<Rigidbody2D>().velocity = gameObject.GetComponent<Rigidbody2D>().velocity + Direction * LaunchPower;

                doneYeeting = false;

            }
        }

    }
    void FixedUpdate()
    {
        // Runs first so both casts below use this step's direction.
        CheckLastDirection();
        isSucking = Input.GetButton("Fire1");
        isYeeting = Input.GetButton("Fire2");
        Rigidbody2D playerRigidbody = GetComponent<Rigidbody2D>();
        uiManager.activateCtrlColor(isSucking);
        uiManager.activateAltColor(isYeeting);
        if (isSucking == true)
            GetStuff(playerRigidbody);
        // Fire1 and Fire2 can both apply in one step; the pull and push on a hit are equal and
        // opposite at the same point, so they cancel.
        if (isYeeting == true)
            YeetStuff(playerRigidbody);

    }

    void SuccObjectsBasic(Rigidbody2D playerRigidbody)
    {
        Vector2 playerDirection = gameObject.GetComponent<Rigidbody2D>().velocity.normalized;
        Debug.DrawRay(gameObject.transform.position, playerDirection * Range);
        RaycastHit2D[] hits2D = Physics2D.RaycastAll(transform.position, playerDirection, Range);
        foreach (RaycastHit2D hit2D in hits2D)
        {
            Rigidbody2D hitRigidbody = hit2D.rigidbody;

            if (hitRigidbody != null && hitRigidbody != playerRigidbody)
            {
                Vector3 target = (playerRigidbody.position - hitRigidbody.position).normalized * Power;
                hitRigidbody.AddForce(target);
            }
        }
    }

    void GetStuff(Rigidbody2D playerRigidbody)
    {
        RaycastHit2D[] hits2D = Physics2D.CircleCastAll(transform.position, Radius, Direction, Range);
        Debug.DrawRay(gameObject.transform.position, Direction * Range);
        foreach (RaycastHit2D hit2D in hits2D)
        {
            Rigidbody2D hitRigidbody = hit2D.rigidbody;

            // The cast can report the player's own body, which is skipped; every other hit gets a
            // force of size Power toward the player, whatever its distance.
            if (hitRigidbody != null && hitRigidbody != playerRigidbody)
            {
                Vector3 target = (playerRigidbody.position - hitRigidbody.position).normalized * Power;
                hitRigidbody.AddForceAtPosition(target, hit2D.point);
            }
        }
    }

    void YeetStuff(Rigidbody2D playerRigidbody)
    {
        RaycastHit2D[] hits2D = Physics2D.CircleCastAll(transform.position, Radius, Direction, Range);
        Debug.DrawRay(gameObject.transform.position, Direction * Range);
        foreach (RaycastHit2D hit2D in hits2D)
        {
            Rigidbody2D hitRigidbody = hit2D.rigidbody;

            if (hitRigidbody != null && hitRigidbody != playerRigidbody)
            {
                // Same sweep as GetStuff with the force reversed, so hits are pushed away from the
                // player.
                Vector3 target = (hitRigidbody.position - playerRigidbody.position).normalized * Power;
                hitRigidbody.AddForceAtPosition(target, hit2D.point);
            }
        }
    }

    void CheckLastDirection()
    {
        Vector2 playerForce = gameObject.GetComponent<Rigidbody2D>().velocity.normalized;
        // Normalizing a zero velocity gives zero, so standing still keeps the previous Direction,
        // which starts as left.
        if (Mathf.Abs(playerForce.x) > 0 || Mathf.Abs(playerForce.y) > 0)
        {
            Direction = playerForce;
        }
    }

    public bool IsVacuumActive()
    {
        return isSucking || isYeeting;
    }

}
