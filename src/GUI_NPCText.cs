/*
 * Copies dialogue text from Main_menu.PD into this object's Text component, choosing the source by
 * target: 100 for dialogue, 99 for speaker, 1 to 4 for the matching choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_NPCText : MonoBehaviour
{
    public int target;
    private string shownText;
    void Start()
    {

    }
    void FixedUpdate()
    {
        //основной текст
        if (target == 100)
        {
            // shownText caches the last copied string, so the Text is rewritten only when the
            // source changes.
            if (shownText != Main_menu.PD.loadedDialogueText)
            {
                shownText = Main_menu.PD.loadedDialogueText;
                // Concatenating with string.Empty turns a null source into an empty string.
                GetComponent<Text>().text = string.Empty + Main_menu.PD.loadedDialogueText;
            }
        }
        if (target == 99)
        {
            if (shownText != Main_menu.PD.loadedSpeakerText)
            {
                shownText = Main_menu.PD.loadedSpeakerText;
                GetComponent<Text>().text = string.Empty + Main_menu.PD.loadedSpeakerText;
            }
        }
        if (target == 1)
        {
            // choicesCount + 1 > n is the same as choicesCount >= n; with choicesCount 2, targets
            // 1 and 2 are filled while 3 and 4 keep their old text.
            if (Main_menu.PD.choicesCount + 1 > 1)
            {
                GetComponent<Text>().text = Main_menu.PD.choicesText[0];
            }
        }
        if (target == 2)
        {
            if (Main_menu.PD.choicesCount + 1 > 2)
            {
                GetComponent<Text>().text = Main_menu.PD.choicesText[1];
            }
        }
        if (target == 3)
        {
            if (Main_menu.PD.choicesCount + 1 > 3)
            {
                GetComponent<Text>().text = Main_menu.PD.choicesText[2];
            }
        }
        if (target == 4)
        {
            if (Main_menu.PD.choicesCount + 1 > 4)
            {
                GetComponent<Text>().text = Main_menu.PD.choicesText[3];
            }
        }
    }
}
