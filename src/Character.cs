using UnityEngine;


public class Character : MonoBehaviour
{

    private Rigidbody2D body;
    private float horizontal;
    private float vertical;
    /// <summary>
    /// 0.7 is about 1/√2, so diagonal speed stays close to straight-line speed.
    /// </summary>
    private float moveLimiter = 0.7f;
    private bool playerControl = true;
    private Vector2 lastDustPos;

    // particle system to stir up dirt when we move
    public ParticleSystem particleSystem;
    [SerializeField]
    public GameObject CombatManager;

    [SerializeField]
    public AudioSource audioSource;
    public AudioClip pickupSound;
    public Inventory inventory;
    public CandleManager CandleManager;

    public Sprite SuckingSprite;
    public Sprite WalkingSprite;
    public Sprite StandingSprite;
    // variables
    public float runSpeed = 20.0f;
    public int DustKickUpDistance = 5;
    public Direction LastDirection;

    bool HoldingCandle = false;

    void Start()
    {
        LastDirection = Direction.Right;
        body = GetComponent<Rigidbody2D>();
        // Dust distance is measured from the spawn point.
        lastDustPos = body.transform.position;

        audioSource = GetComponent<AudioSource>();
        CandleManager = GetComponent<CandleManager>();
    }

    void Update()
    {
        if (playerControl)
        {
            GetInput();
        }
        else
        {
            // stop and stand there
            horizontal = 0;
            vertical = 0;
        }


        // "last direction" used for sprite flip
        if (horizontal > 0)
        {
            LastDirection = Direction.Right;
        }
        else if (horizontal < 0)
        {
            LastDirection = Direction.Left;
        }
    }

    void FixedUpdate()
    {
        // limit diagonal movement speed
        float speed = runSpeed;
        if (horizontal != 0 && vertical != 0)
        {
            speed *= moveLimiter;
        }

        // body motion movement
        body.velocity = new Vector2(horizontal * speed, vertical * speed);

        SpawnDust();
        ChangeSprite();
    }

    private void GetInput()
    {
        horizontal = Input.GetAxisRaw("Horizontal");
        vertical = Input.GetAxisRaw("Vertical");
    }

    private void SpawnDust()
    {
        // this squashes the scale for a split second to give play effect
        body.transform.localScale = new Vector3(1f, 0.75f, 1f);

        // spawns dust if I have walked a certain distance since the last time I did
        if (Mathf.Abs(Vector2.Distance(lastDustPos, transform.position)) > DustKickUpDistance)
        {
            particleSystem.Play();
            lastDustPos = transform.position;
        }

        // flicker effect for ~harness the bounce of the walk~
        if (Mathf.Abs(Vector2.Distance(lastDustPos, transform.position))%2 < 1)
        {
            body.transform.localScale = new Vector3(1f, 0.75f, 1f);
        }
        else if (Mathf.Abs(Vector2.Distance(lastDustPos, transform.position))%2 > 1)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.name);
        // Pickups are refused once a candle is ready, so the inventory can't overfill before
        // crafting.
        if (collision.gameObject.CompareTag("Collectable") && !HoldingCandle)
        {
            PickupObject(collision);
        }
        //Combat Manager handles showing HP bars, Attacking and Healing
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // The target must have a public StartCombat(GameObject). SendMessage requires a
            // receiver by default.
            CombatManager.SendMessage("StartCombat", collision.gameObject);
        }
    }

    public void PickupObject(Collision2D collision)
    {
        Camera.main.GetComponent<CameraShake>().HitShake(0.1f, 0.1f);
        //feel the pickup!
        PlayPickupSound();
        var obj = collision.gameObject.GetComponent<SmellObject>();

        //log the obj for UI elements to take into account
        if (obj != null && inventory.AddNoteToStack(obj) == 3)
        {
            HoldingCandle = true;
        }
        // The object is destroyed even when it has no SmellObject, or when it didn't complete a
        // set.
        Destroy(collision.gameObject);
    }

    public bool CanCraftCandle()
    {
        return HoldingCandle;
    }

    public GameObject CraftCandle()
    {
        // Cleared before crafting so pickups are allowed again.
        HoldingCandle = false;
        //inventory.CraftCandle returns the candle that corresponds to the scent
        var candle = inventory.CraftCandle();

        return CandleManager.SpawnCandle(candle);
    }

    //random pitch for dank Player Feedback
    private void PlayPickupSound()
    {
        float voice_control = Random.Range(0.5f, 1.5f);
        audioSource.pitch = voice_control;
        audioSource.PlayOneShot(pickupSound);
    }


    // STOP CHARACTER CONTROLS
    private void StartCombat()
    {
        playerControl = false;
    }

    // RESUME CHARACTER CONTROLS
    private void EndCombat()
    {
        playerControl = true;
    }

    // changes sprite to different run animations depending on direction
    private void ChangeSprite()
    {
        // Needs a VacuumAbility on the same object, and the vacuum sprite takes priority over
        // walking.
        if (GetComponent<VacuumAbility>().IsVacuumActive())
        {
            GetComponent<SpriteRenderer>().sprite = SuckingSprite;
        }
        else if (body.velocity != Vector2.zero)
        {
            GetComponent<SpriteRenderer>().sprite = WalkingSprite;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = StandingSprite;
        }
        switch (LastDirection)
        {
            case Direction.Left:
                // Flipped when facing right, so the sprite art faces left.
                GetComponent<SpriteRenderer>().flipX = false;
                break;
            case Direction.Right:
                GetComponent<SpriteRenderer>().flipX = true;
                break;
            default:
                break;
        }
    }
}
