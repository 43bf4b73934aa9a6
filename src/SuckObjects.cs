/*
 * While Fire1 is held, sweeps a sphere out from this 3D body and pushes each other rigidbody it
 * touches toward this body. An editor gizmo shows the swept area.
 */
using UnityEngine;

public class SuckObjects : MonoBehaviour
{
    /// <summary>
    /// The sign sets the side: Vector3.left times -8 points along +x, and the sweep length is its
    /// absolute value, 8.
    /// </summary>
    public int SuckDistance = -8;
    public int SuckSpeed = 10;
    // radius of the circle that sweeps
    public int SuckRadius = 5;

    // to easily toggle showing the suck sphere
    public bool ShowBubble = false;

    private Rigidbody player;
    private Rigidbody objRigidbody;
    private void Start()
    {
        player = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Fire1"))
        {
            // shoot a sweep thing forward and pull
            var hits = Physics.SphereCastAll(transform.position, SuckRadius, Vector3.left * SuckDistance, Mathf.Abs(SuckDistance));
            foreach (var hit in hits)
            {
                // Skipping its own body stops this object from pulling itself.
                if (hit.rigidbody != null && hit.rigidbody != player)
                {
                    Debug.Log("pulling ");
                    var target = (player.transform.position - hit.transform.position).normalized;
                    target *= SuckSpeed;
                    Debug.Log(target);
                    // The force has a fixed size toward this body, whatever the distance, and is
                    // applied again every frame the button is held.
                    hit.rigidbody.AddForce(target, ForceMode.Force);
                    Debug.Log("pulling " + hit.rigidbody.gameObject.name);
                }
            }
        }
    }

    // visualize
    private void OnDrawGizmosSelected()
    {
        if (Input.GetButton("Fire1") || ShowBubble)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, transform.position + Vector3.left * SuckDistance);
            Gizmos.DrawWireSphere(transform.position + Vector3.left * SuckDistance, SuckRadius);
        }
    }
}
