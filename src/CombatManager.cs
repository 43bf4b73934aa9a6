using UnityEngine;


/// <summary>
/// Spawns the combat prefab above the player, freezes the player, and tears everything down once
/// the result passes 0.5.
/// </summary>
public class CombatManager : MonoBehaviour
{

    [SerializeField]
    private GameObject CombatSystemPrefab;

    [SerializeField]
    private int distAbovePlayer = 10;
    [SerializeField]
    private GameObject Player;
    private GameObject Enemy;
    private GameObject CombatInstance;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitCombatSystem()
    {
        var spawnLocation = Player.transform.position + Vector3.up * distAbovePlayer;
        CombatInstance = Instantiate(CombatSystemPrefab, spawnLocation, transform.rotation, this.transform);
        Player.SendMessage("StartCombat");
        // The enemy may not have a StartCombat, so a receiver is optional here; the player must
        // have one.
        Enemy.SendMessage("StartCombat", SendMessageOptions.DontRequireReceiver);
    }



    /**the lil strange result code is to test out enemy battling that doesn't use combat,
     * but instead diplomacy is probably more like it cuz we  *idk* need the stank
     * to control stanky enemies tee hee hee
     */
    public void EndTurn(float result)
    {
        // The result has to be over 0.5 to win. Anything else restarts rolling on the combat
        // instance.
        if (result > 0.5f)
        {
            EndCombat();
        }
        else
        { //spawn more dice for you to use;
            CombatInstance.SendMessage("StartRolling");
        }
    }

    public void StartCombat(GameObject enemy)
    {
        Enemy = enemy;
        InitCombatSystem();
    }

    public void EndCombat()
    {
        Player.SendMessage("EndCombat");
        Enemy.SendMessage("EndCombat", SendMessageOptions.DontRequireReceiver);
        // The enemy is told first, then destroyed along with the combat prefab.
        Destroy(Enemy);
        Destroy(CombatInstance);
    }

}
