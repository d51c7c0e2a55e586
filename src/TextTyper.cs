/*
 * Shows tutorial hints whose {{key}} placeholders are replaced with control names for the current
 * input type, using two lookup tables filled once. TypeOutText stores the raw text and prompt
 * index, renders them at once, and chooses which controller button-prompt image to show. ResetText
 * later renders the stored raw text again, so a change of control type between the two calls gives
 * the other wording. Both paths read the control type from GameStats, and every placeholder key
 * must exist in the table, because the dictionary indexer throws on an unknown key.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using InControl;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class TextTyper : MonoBehaviour 
{
    public Text tutorialText;
    public List<GameObject> buttonPrompts;
    Dictionary<string, string> keyboardControls = new Dictionary<string,string>();
    Dictionary<string, string> joypadControls = new Dictionary<string,string>();


    /// <summary>
    /// Raw text and prompt index of the last hint, kept so ResetText can redo the substitution.
    /// </summary>
    string currentTutorialText;
    int currentTutorialImageIndex;
    private void Awake() 
    {
        BuildDictionaries();
    }

    void BuildDictionaries()
    {
        // Guard against a second fill from TypeOutText after Awake; Dictionary.Add throws on
        // duplicate keys.
        if(keyboardControls.Count <= 0)
        {
            keyboardControls.Add("movement" , "WASD or the arrow keys");
            keyboardControls.Add("pause" , "Escape");
            keyboardControls.Add("club_ability" , "Q");
            keyboardControls.Add("diamond_ability" , "Left Shift");
            keyboardControls.Add("spade_ability" , "Spacebar");
            keyboardControls.Add("heart_ability" , "E");

            joypadControls.Add("movement" , "the left stick");
            joypadControls.Add("pause" , "The start button on your controller");
            joypadControls.Add("club_ability" , "               ");
            joypadControls.Add("diamond_ability" , "               or Left Trigger");
            joypadControls.Add("spade_ability" , "               or Right Trigger");
            joypadControls.Add("heart_ability" , "               ");
        }
    }

    public void TypeOutText(string textToTypeOut, int tutorialImageIndex)
    {
        tutorialText.text = string.Empty; 
        currentTutorialText = textToTypeOut;
        currentTutorialImageIndex = tutorialImageIndex;

        BuildDictionaries();

        string formattedTextToType = string.Empty;

        // formattedTextToType is still empty here, so this branch runs for any non-empty input,
        // and an empty hint stays empty.
        if(formattedTextToType != textToTypeOut)
        {
            if(GameStats.Instance.currentControlType == BindingSourceType.KeyBindingSource)
            {
                // The lookbehind and lookahead leave the braces and replace only the key: "Press
                // {{pause}}" becomes "Press {{Escape}}", and the brace removal below yields "Press
                // Escape".
                formattedTextToType = Regex.Replace(textToTypeOut, @"(?<=\{\{)(.*?)(?=\}\})", match => keyboardControls[match.Groups[1].Value]);
                if(formattedTextToType.Contains("Match the card in the yellow highlighted tile"))
                {
                    formattedTextToType += "\nyou can also use a controller instead if you prefer";
                }
            }
            else
            {
                formattedTextToType = Regex.Replace(textToTypeOut, @"(?<=\{\{)(.*?)(?=\}\})", match => joypadControls[match.Groups[1].Value]);
            }

            // Strips every brace, including any that were not part of a placeholder.
            formattedTextToType = formattedTextToType.Replace("{", string.Empty);
            formattedTextToType = formattedTextToType.Replace("}", string.Empty);
        }

        // The prompt image appears only for a non-negative index with a non-keyboard control, and
        // the index must be valid in buttonPrompts; an earlier hint's prompt is hidden.
        if(tutorialImageIndex >= 0 && GameStats.Instance.currentControlType != BindingSourceType.KeyBindingSource)
        {
            for(int i = 0; i < buttonPrompts.Count; i++)
            {
                buttonPrompts[i].gameObject.SetActive(i == currentTutorialImageIndex);
            }
        }
        else
        {
            foreach(GameObject button in buttonPrompts)
            {
                button.gameObject.SetActive(false);
            }
        }

        tutorialText.gameObject.SetActive(true);
        // Turns a literal backslash followed by n in the source text into a real line break.
        formattedTextToType = formattedTextToType.Replace(@"\n", "\n");
        tutorialText.text = formattedTextToType;
    }

    /// <summary>
    /// Appends one character every 0.075 seconds of real time, and switches to the full text as
    /// soon as the player starts a move.
    /// </summary>
    private IEnumerator TypeText(string textToTypeOut)
    {
        for(int i = 0; i < textToTypeOut.Length; i++)
        {
            tutorialText.text += textToTypeOut[i].ToString(); 
            if(Singleton<GameBoard>.Instance.player.IsObjectMakingAMove)
            {
                break;
            }
            yield return new WaitForSecondsRealtime(.075f);
        }

        tutorialText.text = textToTypeOut;

        yield return null;
    }

    public void ResetText()
    {
        // Does nothing before the first hint has been shown or while the text object is hidden.
        if (currentTutorialText != null && tutorialText.gameObject.activeSelf)
        {   
            string formattedTextToType = string.Empty;

            if(GameStats.Instance.currentControlType == BindingSourceType.KeyBindingSource)
            {
                formattedTextToType = Regex.Replace(currentTutorialText, @"(?<=\{\{)(.*?)(?=\}\})", match => keyboardControls[match.Groups[1].Value]);
                if(formattedTextToType.Contains("Match the card in the yellow highlighted tile"))
                {
                    formattedTextToType += "\nyou can also use a controller instead if you prefer";
                }
            }
            else
            {
                formattedTextToType = Regex.Replace(currentTutorialText, @"(?<=\{\{)(.*?)(?=\}\})", match => joypadControls[match.Groups[1].Value]);
            }

            formattedTextToType = formattedTextToType.Replace("{", string.Empty);
            formattedTextToType = formattedTextToType.Replace("}", string.Empty);

            if(currentTutorialImageIndex >= 0 && GameStats.Instance.currentControlType != BindingSourceType.KeyBindingSource)
            {
                // Unlike TypeOutText, this only turns the indexed prompt on and leaves the others
                // as they are.
                buttonPrompts[currentTutorialImageIndex].gameObject.SetActive(true);
            }
            else
            {
                foreach(GameObject button in buttonPrompts)
                {
                    button.gameObject.SetActive(false);
                }
            }

            formattedTextToType = formattedTextToType.Replace(@"\n", "\n");
            tutorialText.text = formattedTextToType;
        }
    }
}
