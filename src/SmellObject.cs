/*
 * Gives a scented object a note category and an intensity, and maps each category to a display
 * colour; Start tints the object's sprite with that colour. Inventory reads note and intensity to
 * add to its per-note totals and passes GetColor's result on to UIManager's wing images.
 */
using UnityEngine;

public class SmellObject : MonoBehaviour
{
    public enum Note_Category
    {
        Citrus,
        Aromatics,
        Floral,
        Green,
        Fruity,
        Spices,
        Wooded,
        Balsamic
    }
    
    /* Each object carries its fragrance family and a specified intensity. */
    [SerializeField] public int intensity;        
    [SerializeField] public Note_Category note;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().color = GetColor();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public Color GetColor()
    {
        // new Color() is transparent black; it is returned only for a value outside the eight
        // categories, since each named one has a case.
        Color color = new Color();
        // Logs the note on every call, including each Start and each inventory pickup.
        Debug.Log(note);
        switch (note)
        {
            case Note_Category.Citrus:
                color = Color.yellow;
                break;
            case Note_Category.Aromatics:
                color = Color.magenta;
                break;
            case Note_Category.Balsamic:
                //rgb - Brown
                color = new Color(70f / 255f, 52f / 255f, 0f / 255f, 255f / 255f);
                break;
            case Note_Category.Floral:
                //rgb - Pink
                color = new Color(255f / 255f, 138f / 255f, 245f / 255f, 255f / 255f);
                break;
            case Note_Category.Fruity:
                //rgb - Red
                color = new Color(255f / 255f, 61f / 255f, 61f / 255f, 255f / 255f);
                break;
            case Note_Category.Green:
                //rgb - Green
                color = new Color(63f / 255f, 156f / 255f, 42f / 255f, 255f / 255f);
                break;
            case Note_Category.Spices:
                //rgb - Orange
                color = new Color(219f / 255f, 135f / 255f, 0f / 255f, 255f / 255f);
                break;
            case Note_Category.Wooded:
                //rgb - Dark Brown
                color = new Color(41f / 255f, 24f / 255f, 0f / 255f, 255f / 255f);
                break;
        }

        return color;
    }

}
