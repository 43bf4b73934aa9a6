/*
 * Runs a roulette over the Options objects: each round hides and tints them all, then a coroutine
 * shows one note at a time, advancing every HangTime seconds. Pressing Space picks the shown note,
 * marks it green and drops it from the rotating list, and CanSelectNote allows at most one pick
 * per shown note. After NumberOfNotes picks, the picks are scored by tier and the score goes to
 * the parent's EndTurn. Setting StartRoll from outside starts a new round on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static SmellObject;

public class NotePyramidRoulette : MonoBehaviour
{
    [SerializeField]
    public GameObject[] Options;
    [SerializeField]
    public Color UnselectedColor;

    public float HangTime = 0.5f;
    public int selectedOption;
    public bool StartRoll;
    public int NumberOfNotes = 3; 
    public List<GameObject> SelectedNotes;

    List<GameObject> Notes;


    private bool CanSelectNote;

    // Start is called before the first frame update
    void Start()
    {
        StartRolling();
    }

    // Update is called once per frame
    void Update()
    {
        if (StartRoll == true)
        {
            // Cleared first so one request starts exactly one round.
            StartRoll = false;
            StartRolling();
        }

        if (Input.GetKeyDown(KeyCode.Space) && CanSelectNote == true)
        {
            SelectedNotes.Add(Notes[selectedOption]);
            CanSelectNote = false;
            Notes[selectedOption].GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 0f, .5f);
            Notes.RemoveAt(selectedOption);
            // Removing shifts later notes down one index, and stepping back makes the next advance
            // land on the note that slid into the picked slot: picking index 2 of 5 sets 1, and
            // the next spin shows the old index 3.
            if (selectedOption > 0)
            {
                selectedOption -= 1;
            }
            else
            {
                // From index 0 it steps back to the last note, so the next spin wraps to index 0.
                selectedOption = Notes.Count - 1;
            }
            Camera.main.SendMessage("SendHit");
        }
    }

    public void StartRolling()
    {
        NoteWheelInit();
        StartCoroutine(RollWheel());
    }

    IEnumerator RollWheel()
    {
        // The first note is shown for one HangTime before the loop, and CanSelectNote is already
        // true from init, so it can be picked then.
        Notes[selectedOption].SetActive(true);
        yield return new WaitForSeconds(HangTime);

        while (SelectedNotes.Count < NumberOfNotes)
        {
            SelectNextOption();
            CanSelectNote = true;
            yield return new WaitForSeconds(HangTime);
        }
        //Calculate the roll value
        float roll = CalculateResult();
        // Needs a parent object; SendMessage passes roll as EndTurn's single argument.
        transform.parent.gameObject.SendMessage("EndTurn", roll);


    }

    public void SelectNextOption()
    {
        //Deselect current note

        Notes[selectedOption].SetActive(false);
        selectedOption = (selectedOption + 1) % Notes.Count; //Modular makes sure it rotates
        Notes[selectedOption].SetActive(true);
    }

    //Called when overall wheel is set up
    void NoteWheelInit()
    {
        Notes = new List<GameObject>();
        SelectedNotes = new List<GameObject>();
        foreach (var option in Options)
        {
            Notes.Add(option);
            option.GetComponent<SpriteRenderer>().color = UnselectedColor;
            option.SetActive(false);
        }
        CanSelectNote = true;
    }

    float CalculateResult()
    {
        float result = 0;

        bool containsTop = false;
        bool containsMid = false;
        bool containsBase = false;

        int top = 0;
        int mid = 0;
        int bas = 0;

        // Option order sets the tier: indices 0 and 1 are top, 2 to 5 mid and the rest base, and
        // each tier with picks adds 1 divided by its pick count.
        for (int i = 0; i < Options.Length; i++)
        {
            if (SelectedNotes.Contains(Options[i])) {
                if (i < 2)
                {
                    containsTop = true;
                    top++;
                }
                else if (i < 6)
                {
                    containsMid = true;
                    mid++;
                }
                else
                {
                    containsBase = true;
                    bas++;
                }
            }
        }

        float topVal = 0;
        float midVal = 0;
        float basVal = 0;

        if (containsTop == true)
        {
            topVal = 1 / (float)top;
        }
        if (containsMid == true)
        {
            midVal = 1 / (float)mid;
        }
        if (containsBase == true)
        {
            basVal = 1 / (float)bas;
        }

        Debug.Log(topVal + " " + midVal + " " + basVal);
        // Picks at indices 0, 3 and 4 give 1 + 0.5 + 0 = 1.5; one pick in each tier gives 3, and
        // three picks in one tier give 1/3.
        result = topVal + midVal + basVal;

        Debug.Log("Combat Value for the round was: " + result);
        return result;
        
    }



}
