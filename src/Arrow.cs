using UnityEngine;

public class Arrow : MonoBehaviour {
    public Collider2D polyCollider;
    public SpriteRenderer arrowRenderer;
    public ParticleSystem burst;
    public float movementSpeed = 5f;
    bool shouldStartMoving;
    public void TriggerShot() {
        shouldStartMoving = true;
    }
    public void TriggerBurst() {
        burst.gameObject.SetActive(true);
        polyCollider.enabled = false;
        arrowRenderer.enabled = false;
        
        Destroy(gameObject, 2f);
    }
    void Update() {
        if (!shouldStartMoving) return;
        transform.position += transform.right * Time.deltaTime * movementSpeed;
    }
    void OnBecameInvisible() {
        if (arrowRenderer.enabled) {
            Destroy(gameObject);
        }
    }
}
