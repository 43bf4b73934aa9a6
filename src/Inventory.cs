using System.Collections.Generic;
using UnityEngine;
using static SmellObject;


public class Inventory : MonoBehaviour
{
    //<Note Category, Intensity>
    public Dictionary<Note_Category, int> ObtainedNotes;
    public List<Note_Category> NoteStack;

    UIManager uiManager;

    // Start is called before the first frame update
    void Start()
    {
        ObtainedNotes = new Dictionary<Note_Category, int>();
        NoteStack = new List<Note_Category>();

        uiManager = GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddNote(SmellObject smellObject)
    {
        // Adds the intensity to the note's total, then pushes the note on the ordered stack.
        Note_Category note = smellObject.note;
        AddNoteToDict(smellObject, note);
        AddNoteToStack(smellObject);
    }

    void AddNoteToDict(SmellObject smellObject, Note_Category note)
    {
        if (ObtainedNotes.ContainsKey(note))
        {
            // Repeated notes accumulate intensity, e.g. two Citrus objects of intensity 3 give
            // Citrus = 6.
            ObtainedNotes[note] += smellObject.intensity;
        }
        else
        {
            ObtainedNotes.Add(note, smellObject.intensity);
        }
        Debug.Log(ObtainedNotes.ToString());
    }

    public int AddNoteToStack(SmellObject smellObject)
    {
        NoteStack.Add(smellObject.note);
        // Each push lights the next wing slot, so the stack and the UI stay in step one entry per
        // note.
        uiManager.PushScentColor(smellObject.GetColor());
        return NoteStack.Count;
    }
    
    public Candle CraftCandle()
    {
        // Stack and wing colours are cleared together so the display never shows notes that are no
        // longer held.
        NoteStack.Clear();
        uiManager.ClearScentColors();
        Candle newCandle = new Candle();
        return newCandle;
    }

}
