using System.Collections;
using UnityEngine;

/// <summary>
/// Lights when a fire object hits it, then grows its light area.
/// </summary>
public class Beacon : MonoBehaviour
{
    bool isActive;
    private int GrowRate = 20;
    public Sprite unlitBeacon;
    public Sprite litBeacon;
    public GameObject LightUpArea;
    private int SafetyRadius = 100;

	public void setActive(bool b)
	{
		isActive = b;
		changeSprite();
        ChangeActiveArea(); // toggles beacon safety area
    }

    
    //sets the correct sprite
	public void changeSprite()
	{
		if (isActive)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = litBeacon;
		}
		else
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = unlitBeacon;
		}
	}

    // Enables or disables light objects
    public void ChangeActiveArea()
    {
        LightUpArea.SetActive(isActive);
    }

    public bool checkActive()
    {
        return isActive;
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        // check if beacon hit by fire obj and ignites if it is fire
        var FireComponent = collision.gameObject.GetComponent<FireyObject>();
        // Already-lit beacons ignore fire, so the fire isn't consumed and the growth doesn't
        // restart.
        if (FireComponent != null && !isActive)
        {
            FireComponent.Extinguish();
            setActive(true);
            GrowBeaconSafeZone();
        }
    }


	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

    // lets beacon safe circle grow instead of appear instantaneously
    private void GrowBeaconSafeZone()
    {
        StartCoroutine(GrowSafeZone());
    }

    private IEnumerator GrowSafeZone()
    {
        var currentSize = LightUpArea.transform.localScale;

        // Compared with ==, which for Vector3 is approximate; MoveTowards lands exactly on the
        // target, so the loop ends.
        while (currentSize != Vector3.one * SafetyRadius)
        {
            currentSize = LightUpArea.transform.localScale;

            // At 20 units per second, growing from scale 0 to 100 takes about 5 seconds.
            float step = Time.deltaTime * GrowRate;

            LightUpArea.transform.localScale = Vector3.MoveTowards(currentSize, Vector3.one * SafetyRadius, step);

            yield return 0;
        }
    }
}
