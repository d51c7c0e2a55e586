using UnityEngine;

public class Buzzsaw : Enemy {
    [SerializeField] Animator buzzsawAnimator;
    public override void Update() {
        if ((Singleton<GameBoard>.Instance.player != null && !Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving) || Singleton<UIManager>.Instance.pauseUI.activeSelf) {
            if (m_gcObjAudioSource.isPlaying) {
                m_gcObjAudioSource.Pause();
            }
            buzzsawAnimator.enabled = false;
            return;
        } else  {
            if (!m_gcObjAudioSource.isPlaying) {
                m_gcObjAudioSource.UnPause();
            }
            buzzsawAnimator.enabled = true; } 
        base.Update();
    }
}
