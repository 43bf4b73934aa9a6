/*
 * Lets the player grab a Beacon-tagged body with the mouse and spin it by moving the cursor. Once
 * it spins fast enough, the cauldron goop is hidden and the big candle is shown.
 */
using UnityEngine;

public class NewCombatManager : MonoBehaviour
{
    public GameObject prefab;
    public GameObject BigCandle;
    public GameObject CauldonGoop;
    public int numberOfObjects = 8;
    public float distance = 2f;

    // dragging variables
    private bool isDragging = false;
    private Vector3 offset;
    private GameObject targetObject;
    private int maxAngularVelocity = 1000;
    private Vector3 lastMousePos;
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

            // Only the first collider under the cursor is tested, so a Beacon behind another
            // collider can't be grabbed.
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
            // Mouse travel in screen pixels since the last frame becomes torque, negative so the
            // body turns clockwise; a still mouse adds none.
            float dif = Vector3.Distance(Input.mousePosition, lastMousePos);
            rigidbody.AddTorque(-dif);
            lastMousePos = Input.mousePosition;
            Debug.Log("Torque: +=" + dif);
            Debug.Log(rigidbody.angularVelocity);

            if (Mathf.Abs(rigidbody.angularVelocity) > maxAngularVelocity)
            {
                // Ending the drag here stops the swap from running again each frame while the body
                // is still spinning.
                isDragging = false;
                CauldonGoop.SetActive(false);
                BigCandle.SetActive(true);
            }
        }


    }
}
