using UnityEngine;

/// <summary>
/// Has no behaviour of its own; anything it does comes from SmellObject.
/// </summary>
public class Candle : SmellObject
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    
}
