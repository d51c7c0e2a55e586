using System.Collections;
using UnityEngine;

public class ClubBoss : Crossbow {
    public Grate topLeftGrate;
    public Grate topRightGrate;
    public Grate bottomLeftGrate;
    public Grate bottomRightGrate;
    public Gate finalGate;
    float colorDuration = 2f;
    Color endColor = new Color(1, 1, 1, 0);
    Color startColor;
    Vector3 startingScale;
    
    public bool IsDying { get; set; }
    void Awake() {
        startingScale = transform.localScale;
    }

    public override void Update() {
        if (topLeftGrate != null && topLeftGrate.IsOpen && topRightGrate.IsOpen && bottomLeftGrate.IsOpen && bottomRightGrate.IsOpen) {
            
            if (!IsDying) {
                finalGate.OpenGate();
                StartCoroutine(OnBossDeath());
            }
        } else {
            base.Update();
        }
    }
    IEnumerator OnBossDeath() {
        IsDying = true;
        float t = 0;
        startColor = spriteRenderer.color;
        while (t < colorDuration) {
            t += Time.deltaTime;
            spriteRenderer.color = Color.Lerp(startColor, endColor, (t / colorDuration));
            transform.localScale = Vector3.Lerp(startingScale, Vector3.zero, (t / colorDuration));
            yield return null;
        }
        
        PersistentSingleton<AchievementsManager>.Instance.UnlockAchievement(AchievementEnum.DEFEAT_CLUB_BOSS);
    }

    public override void SetObjectPositionOn(Tile tile) {

        transform.localRotation = Quaternion.identity;
        CurrentTile = tile;
        transform.position = CurrentTile.transform.position;
        transform.localPosition = new Vector3(0.5f, 0.5f, 0);
    }
    public override void Attack() {
        if (!Singleton<GameBoard>.Instance.IsCurrentLevelCompleted && !IsDying) {
            AdvancedSoundManager.Instance.PlayAudioEventOn(crossbowFiringEvent, m_gcObjAudioSource);
            GameObject blueArrow = Instantiate(arrowPrefab, transform.position, Quaternion.Euler(0, 0, -90 + transform.rotation.eulerAngles.z)) as GameObject;
            blueArrow.GetComponent<SpriteRenderer>().color = Color.blue;
            blueArrow.GetComponent<Arrow>().TriggerShot();

            GameObject greenArrow = Instantiate(arrowPrefab, transform.position, Quaternion.Euler(0, 0, 90 + transform.rotation.eulerAngles.z)) as GameObject;
            greenArrow.GetComponent<SpriteRenderer>().color = Color.green;
            greenArrow.GetComponent<Arrow>().TriggerShot();
            AdvancedSoundManager.Instance.PlayAudioEventOn(crossbowFiringEvent, m_gcObjAudioSource);
            GameObject redArrow = Instantiate(arrowPrefab, transform.position, Quaternion.Euler(0, 0, 0 + transform.rotation.eulerAngles.z)) as GameObject;
            redArrow.GetComponent<SpriteRenderer>().color = Color.red;
            redArrow.GetComponent<Arrow>().TriggerShot();

            GameObject yellowArrow = Instantiate(arrowPrefab, transform.position, Quaternion.Euler(0, 0, 180 + transform.rotation.eulerAngles.z)) as GameObject;
            yellowArrow.GetComponent<SpriteRenderer>().color = Color.yellow;
            yellowArrow.GetComponent<Arrow>().TriggerShot();
        }
    }
    public void SetTopLeftGrate(Grate grate) {
        topLeftGrate = grate;
    }
    public void SetTopRightGrate(Grate grate) {
        topRightGrate = grate;
    }
    public void SetBottomLeftGrate(Grate grate) {
        bottomLeftGrate = grate;
    }
    public void SetBottomRightGrate(Grate grate) {
        bottomRightGrate = grate;
    }
    public void setFinalGate(Gate gate) {
        finalGate = gate;
    }
}
