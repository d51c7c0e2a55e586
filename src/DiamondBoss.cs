using UnityEngine;
using System.Collections;

public class DiamondBoss : Enemy
{
    public SpriteRenderer laserCannon;
    float colorDuration = 2f;
    Color endColor = new Color(1, 0, 0, 1);
    Color startColor;

    public bool IsDying { get; set; }

    public LineRenderer lineRenderer;
    public LayerMask laserLayerMask;

    bool isCurrentlyShootingLaser;

    Laser[] lasersInScene = new Laser[4];

    Color laserCannonColor = new Color(0.75f, 0, 0);

    Vector3 laserEndingPosition;
    Ray2D laserRay;
    RaycastHit2D laserHitRay;

    public void FindLasersInScene() {
        lasersInScene = FindObjectsOfType<Laser>();
        DisableLasers();
        laserCannon.color = Color.yellow;
    }

    void DisableLasers() {
        for (int i = 0; i < lasersInScene.Length; i++) {
            if (lasersInScene[i].connectedTile != null) {
                lasersInScene[i].ForceLaserToStop();
            }
        }
    }

    void CheckIfBeingAttackedByAllLasers() {
        int numberOfLasersActive = 0;
        for (int i = 0; i < lasersInScene.Length; i++) {
            if (!lasersInScene[i].ShouldForceLaserToStop) {
                numberOfLasersActive++;
            }
        }

        if (numberOfLasersActive > 0 && numberOfLasersActive == lasersInScene.Length) {
            if (!IsDying) {
                ExplodeDiamondBoss();
            }
        }
    }

    void ExplodeDiamondBoss() {
        IsDying = true;
        StartCoroutine(TriggerBurn());
    }

    IEnumerator TriggerBurn() {
        float t = 0;
        startColor = spriteRenderer.color;
        TurnOffLaser();
        while (t < colorDuration) {
            t += Time.deltaTime;
            spriteRenderer.color = Color.Lerp(startColor, endColor, (t / colorDuration));
            yield return null;
        }
        PersistentSingleton<AchievementsManager>.Instance.UnlockAchievement(AchievementEnum.DEFEAT_DIAMOND_BOSS);
        laserCannon.gameObject.SetActive(false);
        TriggerBurst();
        DisableLasers();

    }

    public override void Update() {
        if (!Singleton<UIManager>.Instance.pauseUI.activeSelf) {
            base.Update();
            CheckIfBeingAttackedByAllLasers();
            if (isCurrentlyShootingLaser) {
                laserHitRay = Physics2D.Linecast(transform.position, laserEndingPosition, laserLayerMask);
                if (laserHitRay) {
                    lineRenderer.SetPosition(1, laserEndingPosition);
                    if (laserHitRay.collider.gameObject.CompareTag("Player")) {
                        laserHitRay.collider.gameObject.GetComponent<Player>().Respawn("DEATH BY LASER");
                    } else if (laserHitRay.collider.gameObject.CompareTag("Enemy")) {
                        Crossbow crossbow = laserHitRay.collider.gameObject.GetComponent<Crossbow>();
                        if (crossbow != null) {
                            crossbow.TriggerBurst();
                        }
                    }
                }
            }
        }
    }

    protected override void ProcessAttack() {
        if (isCurrentlyShootingLaser || IsDying) {
            return;
        }
        if (Singleton<GameBoard>.Instance.player != null && !Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving) {
            return;
        }

        if (Singleton<GameBoard>.Instance.player.CurrentTile != null) {
            transform.up = Vector3.MoveTowards(transform.up, -((Vector2)Singleton<GameBoard>.Instance.player.CurrentTile.transform.position - (Vector2)transform.position), 0.015f);
        }
        base.ProcessAttack();

        laserCannon.color = Color.Lerp(Color.yellow, Color.white, (attackTimePassed / enemyDetails.attackTimer));
    }
    public override void Attack() {
        if (IsDying || isEnemyDead) {
            return;
        }

        m_gcObjAudioSource.Play();
        isCurrentlyShootingLaser = true;
        lineRenderer.SetPosition(0, transform.position);
        laserEndingPosition = -transform.up * 20 + Singleton<GameBoard>.Instance.player.CurrentTile.transform.position;
        lineRenderer.SetPosition(1, laserEndingPosition);
        lineRenderer.enabled = true;
        CancelInvoke(nameof(TurnOffLaser));
        Invoke(nameof(TurnOffLaser), 1f);
    }

    void TurnOffLaser() {
        StartCoroutine(FadeOut(m_gcObjAudioSource, 0.35f));
        isCurrentlyShootingLaser = false;
        lineRenderer.enabled = false;
    }

    public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime) {
        float startVolume = audioSource.volume;
        float adjustedVolume = startVolume;
        while (adjustedVolume > 0) {
            adjustedVolume -= startVolume * Time.deltaTime / FadeTime;
            audioSource.volume = adjustedVolume;
            Debug.Log(adjustedVolume);
            yield return null;
        }
        audioSource.Stop();
        audioSource.volume = startVolume;
    }
}
