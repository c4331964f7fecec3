/*
 * Drives a story scene as a dialogue list: each entry names a speaker and a line of text, shown
 * one step at a time in a text area with the speaker's picture. Start shows the entry at
 * dialogCounter, and each nextDialogStep call moves one entry forward. Past the last entry it
 * reports the active level as finished to GameMain. Speakers alternate between two image slots by
 * position. Which of the two is visible flips at every step.
 */
using System;
using UnityEngine;
using spherequest.common;
using UnityEngine.UI;

public class StoryLevel : MonoBehaviour
{

    //Assets
    public Image TextArea;
    public Image CharacterOne;
    public Image CharacterTwo;

    //Characters
    public Sprite Bob;
    public Sprite Jenny;
    public Sprite SpaceWitch;
    public Sprite SpaceShaman;
    public Sprite Jonny;
    public Sprite Josephine;
    public Sprite McMoneygrab;
    public Sprite McDibbelabbes;
    public Sprite Stalker;
    public Sprite Electron;
	public Sprite None;

    /// <summary>
    /// Nothing in this class reads or writes diaposi.
    /// </summary>
    int diaposi;

    UnityEngine.UI.Image charOne;
    UnityEngine.UI.Image charTwo;

    public int dialogCounter = 0;
    private int dialogEnd;


    private UnityEngine.UI.Text txtArea;

    public CharDialog[] theDialog = new CharDialog[20];

    // Use this for initialization
    void Start()
    {
        // dialogEnd is the last valid index, so a 20-entry array gives 19.
        dialogEnd = theDialog.Length - 1;

        // The text component is looked up once here on a child named "Text", so displayText
        // depends on Start having run first.
        txtArea = TextArea.transform.FindChild("Text").GetComponent<Text>();
        displayText(theDialog, dialogCounter);
        displayCharacter(theDialog, dialogCounter);

    }

    // Update is called once per frame
    void Update()
    {
    }



    public void displayText(CharDialog[] dialog, int position)
    {
        txtArea.text = dialog[position].text;
    }

    public void displayCharacter(CharDialog[] dialog, int position)
    {
        charOne = CharacterOne.transform.GetComponent<Image>();
        charTwo = CharacterTwo.transform.GetComponent<Image>();

        //Changes characters on article change
        if ((position + 1)%2 != 0)
        {
            charOne.sprite = getSprite(dialog[position].character);
            // Resets any tint so the sprite shows in its own colours.
            charOne.color = Color.white;
            charToggle();
        }
        else
        {
            charTwo.sprite = getSprite(dialog[position].character);
            charTwo.color = Color.white;
            charToggle();
        }
    }


    //toggle active between both images
    private void charToggle()
    {
        // Both images flip every time, so the visible one alternates from step to step only if the
        // two start in opposite enabled states.
        charOne.enabled = !charOne.enabled;
        charTwo.enabled = !charTwo.enabled;
    }

    public void nextDialogStep()
    {
        // If the counter is on the last entry, a further call finishes the level instead of moving
        // on.
        if (dialogCounter < dialogEnd)
        {
            dialogCounter += 1;
            displayText(theDialog, dialogCounter);
            displayCharacter(theDialog, dialogCounter);
        }
        else GameMain.Instance.onLevelFinished(GameMain.Instance.ActiveLevel);

    }


    [Serializable]
    public class CharDialog
    {
        public StoryChars character;
        public string text;
    }

    public enum StoryChars
    {
        Bob,
        Jenny,
        SpaceWitch,
        SpaceShaman,
        Jonny,
        Josephine,
        McMoneygrab,
        McDibbelabbes,
        Stalker,
        Electron,
        None
    } 

    /// <summary>
    /// Maps each enum value to the sprite assigned in the inspector. A value outside the enum falls
    /// back to Bob.
    /// </summary>
    public Sprite getSprite(StoryChars character)
    {
        switch (character)
        {
            case StoryChars.Bob: return Bob;
            case StoryChars.Electron: return Electron;
            case StoryChars.Jenny: return Jenny;
            case StoryChars.Jonny: return Jonny;
            case StoryChars.Josephine: return Josephine;
            case StoryChars.McDibbelabbes: return McDibbelabbes;
            case StoryChars.McMoneygrab: return McMoneygrab;
            case StoryChars.SpaceShaman: return SpaceShaman;
            case StoryChars.SpaceWitch: return SpaceWitch;
            case StoryChars.Stalker: return Stalker;
			case StoryChars.None: return None;
            default: return Bob;
        }
    }

}
