/*
 * Moves a highlighter graphic onto a target UI object, parenting it there and stretching it to the
 * target's anchors. On each move it swaps its two card images between the front and back sprites
 * unless the state forces one face.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHighlighter : MonoBehaviour
{
    public RectTransform highlighterRectTransform;
    public Image highlighterLeftCardSpriteRenderer;
    public Image highlighterRightCardSpriteRenderer;
    [SerializeField] private Sprite cardFrontForUIHighlighter;
    [SerializeField] private Sprite cardBackForUIHighlighter;

    public void OnPlace(GameObject mObjToPlaceAt, CardHighlighterState cardHighlighterState = CardHighlighterState.DONT_FORCE)
    {
        // Already on this target, so nothing changes and the sprites do not flip.
        if(mObjToPlaceAt.transform == this.transform.parent)
        {
            return;
        }
        
        // && binds before ||, so FORCE_FACEUP always shows the front and FORCE_FACEDOWN shows the
        // back. With DONT_FORCE, a back-showing highlighter turns to the front and a front-showing
        // one to the back. If the left image holds neither sprite and no face is forced, the
        // sprites stay as they are.
        if(highlighterLeftCardSpriteRenderer.sprite == cardBackForUIHighlighter && cardHighlighterState != CardHighlighterState.FORCE_FACEDOWN || cardHighlighterState == CardHighlighterState.FORCE_FACEUP)
        {
            highlighterLeftCardSpriteRenderer.sprite = cardFrontForUIHighlighter;
            highlighterRightCardSpriteRenderer.sprite = cardFrontForUIHighlighter;
        }   
        else if(highlighterLeftCardSpriteRenderer.sprite == cardFrontForUIHighlighter || cardHighlighterState == CardHighlighterState.FORCE_FACEDOWN)
        {
            highlighterLeftCardSpriteRenderer.sprite = cardBackForUIHighlighter;
            highlighterRightCardSpriteRenderer.sprite = cardBackForUIHighlighter;
        }

        this.transform.SetParent(mObjToPlaceAt.transform);

        this.transform.localPosition = Vector3.zero;


        // Zero offsets put the rect's edges on its anchors, so it fills the area those anchors
        // span in the new parent.
        highlighterRectTransform.offsetMax = Vector2.zero;
        highlighterRectTransform.offsetMin = Vector2.zero;
    }
}
