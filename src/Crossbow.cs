using UnityEngine;

public class Crossbow : Enemy {
    public Object arrowPrefab;
    public Animator crossBowAnimator;
    public bool IsReenablingCrossbow { get; set; }
    public AudioEvent crossbowFiringEvent;

    SpadeBoss spadeBoss;

    void Awake() {
        Invoke(nameof(CheckIfSpadeBossExists), 0.25f);
    }

    void CheckIfSpadeBossExists() {
        spadeBoss = FindObjectOfType<SpadeBoss>();
    }

    public void TriggerReenableCrossbowForSpadeBoss() {
        if (!IsReenablingCrossbow && isEnemyDead) {
            IsReenablingCrossbow = true;
            CancelInvoke(nameof(ReenableCrossbowForSpadeBoss));
            Invoke(nameof(ReenableCrossbowForSpadeBoss), 2f);
        }
    }

    public void CancelReenableCrossbowBecauseOfSpadeBossDeath() {
        IsReenablingCrossbow = false;
        CancelInvoke(nameof(ReenableCrossbowForSpadeBoss));
    }
    void ReenableCrossbowForSpadeBoss() {
        if (burst) { 
            burst.gameObject.SetActive(false);
        }

        if (objCollider) {
            objCollider.enabled = true;
        }
        if (spriteRenderer) {
            spriteRenderer.enabled = true;
        }
        isEnemyDead = false;
        IsReenablingCrossbow = false;
        gameObject.SetActive(true);
    }
    protected override void ProcessAttack() {
        if (Singleton<GameBoard>.Instance.player.CurrentTile != null) {
            transform.right = (Vector2)Singleton<GameBoard>.Instance.player.CurrentTile.transform.position - (Vector2)transform.position;
        }
        base.ProcessAttack();
    }
    public override void Attack() {
        if (!Singleton<GameBoard>.Instance.IsCurrentLevelCompleted) {
            AdvancedSoundManager.Instance.PlayAudioEventOn(crossbowFiringEvent, m_gcObjAudioSource);
            crossBowAnimator.SetTrigger("Attack");
            GameObject arrow = Instantiate(arrowPrefab, transform.position, transform.rotation) as GameObject;
            arrow.GetComponent<Arrow>().TriggerShot();
            base.Attack();
        }
    }
    public override void OnEnemyDeath() {
        if (spadeBoss != null) {
            gameObject.SetActive(false);
        } else Destroy(gameObject);
    }
    public override void TriggerBurst() {
        if (!isEnemyDead) {
            isEnemyDead = true;
            AdvancedSoundManager.Instance.PlayAudioEventOn(enemyDeathAudioEvent, m_gcObjAudioSource);
            if (burst) {
                burst.gameObject.SetActive(true);
            }

            if (objCollider) {
                objCollider.enabled = false;
            }
            if (spriteRenderer) {
                spriteRenderer.enabled = false;
            }
            CancelInvoke(nameof(OnEnemyDeath));
            Invoke(nameof(OnEnemyDeath), 2f);
        }
    }
}
