/*
 * Runs turn-based card combat. Spinning a Beacon-tagged body with the mouse, or landing enough
 * Candle-tagged scent cards on this object, brings out a big candle. Cards that hit this object go
 * into a per-turn list. EndTurn folds that list into the running list of active cards, subtracts
 * what they pay this turn from the enemy's HP, spawns fresh cards and runs the enemy turn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CardCombatManager : MonoBehaviour
{
    public bool AltPlay = false;
    public GameObject BigCandle;    
    public GameObject CauldonGoop;
    public Text EnemyHPText;
    public Text StankMeter;

    public int CardsToPlay = 3;
    public int EnemyHP = 30;

    public int Stankometer = 0;

    /// <summary>
    /// Once the HP label shows this text, Update stops overwriting it, so the defeat text stays on
    /// screen.
    /// </summary>
    private string deadText = "stankquished";
    // number of cards played this combat
    private int cardsPlayed;

    // list of scent cards played this combat
    private List<Card> ActiveCards;

    // list of scent cards played this turn
    private List<Card> CardsPlayedThisTurn;

    // dragging variables
    private bool isDragging = false;
    private Vector3 offset;
    private GameObject targetObject;
    private int maxAngularVelocity = 1000;
    private Vector3 lastMousePos;
    
    public GameObject StankBullet;

    // Start is called before the first frame update
    void Start()
    {
        EnemyHPText.text = EnemyHP.ToString();

        ActiveCards = new List<Card>();
        CardsPlayedThisTurn = new List<Card>();
        cardsPlayed = 0;
        SpawnCards();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (EnemyHPText.text != deadText)
        {
            EnemyHPText.text = EnemyHP.ToString();
        }

        StankMeter.text = Stankometer.ToString();
      

        DetectScentSelection();

    }

    private void DetectScentSelection()
    {

        if (Input.GetMouseButtonDown(0)) // Left mouse button
        {
            // Check if we clicked on a draggable object
            RaycastHit2D hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.mousePosition));

            if (hit.collider != null && hit.collider.gameObject.tag == "Beacon")
            {
                targetObject = hit.collider.gameObject;
                isDragging = true;
                offset = targetObject.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
                lastMousePos = Input.mousePosition;
            }

        }
        else if (Input.GetMouseButtonUp(0)) // Release left mouse button
        {

            isDragging = false;
        }

        if (isDragging && targetObject != null)
        {
            Rigidbody2D rigidbody = targetObject.GetComponent<Rigidbody2D>();
            // Torque grows with how far the mouse moved in screen pixels since the last frame, and
            // the minus sign makes it turn clockwise.
            float dif = Vector3.Distance(Input.mousePosition, lastMousePos);
            rigidbody.AddTorque(-dif);
            lastMousePos = Input.mousePosition;
            Debug.Log("Torque: +=" + dif);
            Debug.Log(rigidbody.angularVelocity);

            // Spinning past the limit in either direction ends the drag and brings out the big
            // candle; this check runs every frame while dragging.
            if (Mathf.Abs(rigidbody.angularVelocity) > maxAngularVelocity)
            {
                CreateCandle();
            }
        }


    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Candle")
        {
            var scentCard = collision.gameObject.GetComponent<ScentCard>();
            // The hitting object must carry a ScentCard, and its tier and damage go into a new
            // Card for this turn's list.
            var card = new Card(scentCard.Tier, scentCard.Damage);
            CardsPlayedThisTurn.Add(card);

            cardsPlayed++;

            // The count builds over the turn until EndTurn resets it; in AltPlay mode, reaching
            // the count does nothing here.
            if (cardsPlayed >= CardsToPlay)
            {
                if (!AltPlay)
                {
                    CreateCandle();
                }
            }
        }
    }

    private void CreateCandle()
    {
        isDragging = false;

        // candle is potentially flying absurdly fast so ignore collider
        Physics2D.IgnoreCollision(BigCandle.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        // Moves the candle to this object's x and y but keeps the candle's own z.
        BigCandle.transform.position = new Vector3(transform.position.x, transform.position.y, BigCandle.transform.position.z);

        BigCandle.SetActive(true);
    }


    public void EndTurn()
    {
        Debug.Log("end turn");
        // ApplyDamage has to read this turn's cards before the list is cleared, and EnemyTurn
        // checks HP only after the damage is in.
        ApplyDamage();
        SpawnCards();
        cardsPlayed = 0;
        CardsPlayedThisTurn.Clear();
        EnemyTurn();
    }

    private static void SpawnCards()
    {
        var beacons = FindObjectsOfType<SpawnCard>();
        foreach (var beacon in beacons)
        {
            beacon.SpawnACard();
        }
    }

    private void ApplyDamage()
    {
        // collect tiers
        bool top = false;
        bool mid = false;
        bool base_ = false;

        int baseDamage = 0;
        foreach (var card in CardsPlayedThisTurn)
        {
            switch (card.Tier)
            {
                case CardTier.Base:
                    base_ = true;
                    break;
                case CardTier.Mid:
                    mid = true;
                    break;
                case CardTier.Top:
                    top = true;
                    break;
            }
            baseDamage += card.Damage;
            ActiveCards.Add(card);
        }


        // apply any combos
        if (base_ && top && mid)
        {
            Card top_ = new Card(CardTier.Top, baseDamage); // add a "top layer" bonus card
            ActiveCards.Add(top_);
        }

        // roll for damage
        int total = 0;
        // Cards from every earlier turn are still in this list and are ticked down again. A card's
        // delay pays only once, on the call where it reaches zero. This turn's cards and the bonus
        // card are ticked on the turn they join.
        foreach (var card in ActiveCards)
        {
            var damage = card.GetDamageForTurn();
            total += damage;
            Debug.Log("Card damage:" + damage);
        }

        Debug.Log("Damge this turn: " + total);

        EnemyHP -= total;
    }

    public void EnemyTurn()
    {
        if (AltPlay == false)
        {
            // The meter rises by 4 on every enemy turn, and the enemy can be removed only in this
            // mode.
            Stankometer += 4;
            
            if (EnemyHP <= 0)
            {

                Destroy(GameObject.FindGameObjectWithTag("Enemy"));
                EnemyHPText.text = deadText;
            }
        }
        else
        {
            // spawn a stankbullet
            var spawn = GameObject.FindGameObjectWithTag("Enemy").transform.position;
            spawn.z = 0;
            var bullet = Instantiate(StankBullet, spawn, transform.rotation);
            
            // get cardspawner object and send as target
            var spawners = GameObject.FindGameObjectsWithTag("CardSpawner");
            // The integer overload excludes the upper bound, so the index runs from 0 to one less
            // than the spawner count.
            var choice = Random.Range(0, spawners.Length);
            bullet.GetComponent<StankBullet>().Target = spawners[choice];

            // fire away! 
            bullet.GetComponent<StankBullet>().FireBullet();
        }
    }

    public static void ResetScene()
    {
        // Reloads the combat scene by name, so its objects start over.
        SceneManager.LoadScene("CardCombatDemo");
    }
}
