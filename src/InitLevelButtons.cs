/*
 * Prepares the level-select buttons on start: builds the shared Level list if needed, counts the
 * finished levels, then enables and numbers that many buttons from the first and blanks the rest.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InitLevelButtons : MonoBehaviour
{
    [SerializeField]
    public GameObject[] buttons;
    private int maxLevelFinish;

    void Start()
    {
        this.InitLevelObjects();
        this.InitMaxFinishedLevels();
        this.InitButtons();

    }

    private void InitMaxFinishedLevels()
    {
        this.maxLevelFinish = 0;
        foreach(var lvl in Level.ListLevels)
        {
            if (lvl.finished)
            {
                this.maxLevelFinish += 1;
            }
        }
    }

    private void InitLevelObjects()
    {
        // Returns when the list already holds one Level per button, so reopening this scene
        // appends no duplicates.
        if (Level.ListLevels.Count == buttons.Length)
        {
            return;
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            // A level counts as finished if its saved Level-i value is above zero, if it is level
            // 0, or in any debug build.
            int isLevelCompleted = PlayerPrefs.GetInt("Level-" + i, 0);
            
            if(Debug.isDebugBuild){
                isLevelCompleted = 1;
            }

            if (isLevelCompleted > 0  || i == 0)
            {
                if(i == 0)
                {
                    // Level 0 is saved as finished so that the first button unlocks.
                    PlayerPrefs.SetInt("Level-0", 1);
                    PlayerPrefs.Save();
                }

                Level lvl;
                if (LevelInfo.getLevelModal(i+1) != null)
                {
                    // Each Level constructor adds itself to ListLevels; the tip is set from
                    // getLevelModal(i + 1) when that value isn't null.
                    lvl = new Level(LevelInfo.getLevelFunction(), LevelInfo.getLevelModal(i+1));
                } else
                {
                    lvl = new Level(LevelInfo.getLevelFunction());

                }
                lvl.finished = true;
            } else
            {
                if (LevelInfo.getLevelModal(i + 1) != null)
                {
                    new Level(LevelInfo.getLevelFunction(), LevelInfo.getLevelModal(i + 1));
                }
                else
                {
                    new Level(LevelInfo.getLevelFunction());

                }
            }

        }
    }




    private void InitButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // With three finished levels, buttons 0 to 2 are enabled and labelled 1 to 3.
            if (i < this.maxLevelFinish)
            {
                buttons[i].GetComponent<Button>().interactable = true;
                
                buttons[i].GetComponentInChildren<TextMeshProUGUI>().text = (i+1) + "";

            } else
            {
                buttons[i].GetComponent<Button>().interactable = false;
                buttons[i].GetComponentInChildren<TextMeshProUGUI>().text = "";

            }
        }
    }
}
