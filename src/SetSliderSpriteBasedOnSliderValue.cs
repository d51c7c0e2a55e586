using UnityEngine;
using UnityEngine.UI;

public class SetSliderSpriteBasedOnSliderValue : MonoBehaviour
{
    public Image sliderHandle;
    public Slider sliderToCheck;
    public System.Collections.Generic.List<Sprite> spritesToUse;

    public void SetSpriteBasedOnSliderValue()
    {
        // With 4 sprites each step is 0.25; a value of 0.6 stops at 0.75 after 3 steps, which
        // gives sprite index 2.
        float amountToIncrement = 1f / spritesToUse.Count;
        float currentUpperboundValue = 0.0f;
        int index = 0;

        while(currentUpperboundValue < sliderToCheck.value)
        {
            currentUpperboundValue += amountToIncrement;
            index++;
        }

        // A slider value of 0 or less ends with index 0 and uses the first sprite.
        sliderHandle.sprite = spritesToUse[index > 0 ? index - 1 : 0];
    }
}
