using UnityEngine;

public class OpeningCutsceneSFX : MonoBehaviour {
    public SimpleAudioEvent cardFlipSFX;
    public SimpleAudioEvent cardLoveReactSFX;
    public SimpleAudioEvent cardPickupRoseSFX;
    public SimpleAudioEvent cardConfusedReactSFX;
    public SimpleAudioEvent cardSurprisedReactSFX;
    public SimpleAudioEvent stairClimbSFX;
    public void TriggerCardFlip() {
        cardFlipSFX.Play();
    }
    public void TriggerCardLoveReaction() {
        cardLoveReactSFX.Play();
    }
    public void TriggerCardPickupRoseReaction() {
        cardPickupRoseSFX.Play();
    }
    public void TriggerCardConfusedReaction() {
        cardConfusedReactSFX.Play();
    }
    public void TriggerCardSurprisedReaction() {
        cardSurprisedReactSFX.Play();
    }
    public void TriggerStairClimb() {
        stairClimbSFX.Play();
    }
}
