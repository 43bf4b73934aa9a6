using UnityEngine;

public class FireyObject : SmellObject
{   

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    
    public void Extinguish()
    {
        GetComponent<ParticleSystem>().Stop();
        GetComponent<SpriteRenderer>().color = Color.white;
        // Retagging as Collectable changes how other code treats it once the fire is out.
        gameObject.tag = "Collectable";
        // Assumes the first child is the fire visual; with no children GetChild throws.
        Destroy(gameObject.transform.GetChild(0).gameObject);
    }
}
