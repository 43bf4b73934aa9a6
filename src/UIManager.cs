using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Three slots match the stack capacity; index 0 is the bottom slot.
    /// </summary>
    [SerializeField] private Image[] WingImages = new Image[3];
    //Holds scent color of items placed in inventory, fills from bottom
    private Stack<Color> ScentColorStack = new Stack<Color>(3);
    /// <summary>
    /// Unity does not serialize Dictionary fields, so this stays empty unless filled in code.
    /// </summary>
    [SerializeField] private Dictionary<SmellObject.Note_Category, Color> NoteDict = new Dictionary<SmellObject.Note_Category, Color>();
    
    [SerializeField] private Image ctrlImage;
    [SerializeField] private Image altImage;
    private Color activeColor = new Color(1.0f, 0f, 0f, 1.0f);

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < WingImages.Length; ++i)
        {
            WingImages[i].color = new Color(0, 0, 0, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PushScentColor(Color color)
    {
        int stacksize = ScentColorStack.Count;
        // The current count is the next free slot, so a fourth push with three images is out of
        // range.
        WingImages[stacksize].color = color;
        ScentColorStack.Push(color);
    }

    public void ClearScentColors()
    {
        // Pops until the stack is empty, so clearing works with fewer than three colours too.
        while(ScentColorStack.Count > 0)
        {
            PopScentColor();
        }
    }

    public void PopScentColor()
    {
        ScentColorStack.Pop();
        int stacksize = ScentColorStack.Count;
        // After the pop the count points at the slot just vacated, which is cleared to
        // transparent.
        WingImages[stacksize].color = new Color(0, 0, 0, 0);
    }

    public void activateCtrlColor(bool isActive)
    {
        if(isActive)    ctrlImage.color = activeColor;
        else            ctrlImage.color = new Color(0, 0, 0, 0);
    }

    public void activateAltColor(bool isActive)
    {
        if(isActive)     altImage.color = activeColor;
        else            altImage.color = new Color(0, 0, 0, 0);
    }
}
