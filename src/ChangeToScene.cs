/*
 * Moves between scenes from menu buttons. Before loading, it stores the chosen character and level
 * number on the persistent GameMain, so the next scene can read them. If a MenuAnimationScript
 * sits on the same object, the load waits: performLoad starts the fade-out and records when it
 * ends, and Update loads the scene once that time has passed. Objects listed in devModeOnly are
 * shown only when dev mode is on in the settings.
 */
using UnityEngine;
using spherequest.common;
using spherequest.common.input;
using spherequest.common.level;
using spherequest.common.scoreboard;
using spherequest.common.sound;

public class ChangeToScene : MonoBehaviour
{

    public GameObject[] devModeOnly;
    private MenuAnimationScript menuAnim;
    private string assetToLoad;
    /// <summary>
    /// Starts far in the future so nothing loads before performLoad sets a real time.
    /// </summary>
    private float loadTime = 999999;

    public void Start()
    {
        SoundManager.Instance.menuStart();


        if (devModeOnly != null && devModeOnly.Length>0)
        {
            foreach(GameObject go in devModeOnly)
            {
                go.SetActive(GameMain.Instance.GameSettings.devModeToggled);
            }

        }

        
        menuAnim = GetComponent<MenuAnimationScript>();
    }


    /// <summary>
    /// Changes the asset and sets the characterType and the level number which will be used
    /// in the loaded scene.
    /// </summary>
    /// <param name="assetName"></param>
    /// <param name="type"></param>
    /// <param name="levelNumber"></param>
    public void ChangeSceneTo(string assetName, CharacterType type, int levelNumber)
    {
        GameMain.Instance.selectedCharacterType = type;
        GameMain.Instance.ActiveLevelNumber = levelNumber;
        performLoad(assetName);
        
    }

    public void ChangeSceneTo(string assetName)
    {
        // Clears the character, so menus reached this way start with no selection.
        GameMain.Instance.selectedCharacterType = CharacterType.NONE;
        performLoad(assetName);
    }

    private void performLoad(string assetName)
    {
        // Without the fade animation, the scene loads at once.
        if(menuAnim == null)
        {
            Application.LoadLevel(assetName);
            return;
        }
        
        assetToLoad = assetName;
        // The load is scheduled for when the fade-out ends. A fade of 0.5 seconds started at time
        // 10 gives a load at 10.5.
        loadTime = Time.time + menuAnim.durationSeconds;
        menuAnim.fadeOut();

    }


    void Update()
    {
        // Update waits until a load is pending and its time has come.
        if(assetToLoad == null || Time.time < loadTime)
        {
            return;
        }

        Application.LoadLevel(assetToLoad);
        // Clears the pending name so the scene loads only once.
        assetToLoad = null;

    }


    [System.Obsolete] public void SetCharTypeAlien()
    {
        SetCharType(CharacterType.ALIEN);
    }

    [System.Obsolete]
    public void SetCharTypeRobot()
    {
        SetCharType(CharacterType.ROBOT);
    }

    [System.Obsolete]
    public void SetCharTypeRapper()
    {
        SetCharType(CharacterType.RAPPER);
    }

    [System.Obsolete]
    public void SetCharType(CharacterType type)
    {
        GameMain.Instance.selectedCharacterType = type;
    }
}
