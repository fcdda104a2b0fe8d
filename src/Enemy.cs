/*
 * Drives one enemy sideways until it is killed. SimpleSpawner sets its facing through
 * SetDirection. DestroyEnemy stops its movement and hit box, plays the death effect and animation,
 * and removes the object two seconds later.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public EnemyType type;
    public GameObject effect;
    private Vector3 moveDirection = Vector3.right;
    public float speed = 1f;
    public bool isDead;

    public UI2DSpriteAnimation sprAnimation;
    public UI2DSpriteAnimation sprDeadAnimation;

    void Start()
    {
        
    }

    void Update()
    {
        if (!isDead)
        {
            transform.Translate(moveDirection * speed * Time.deltaTime);
        }
    }

    public void SetDirection(EnemyDirection direction)
    {
        // The enum's integer scales the move vector and becomes scale.x. A value of -1 sends the
        // enemy left and mirrors its sprite. A second call multiplies again.
        moveDirection *= (int)direction;

        Vector3 scale = transform.localScale;
        scale.x = (int)direction;
        transform.localScale = scale;
    }

    public void DeadAnimation ()
    {
        if(sprAnimation && sprDeadAnimation)
        {
            sprAnimation.enabled = false;
            sprDeadAnimation.enabled = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("ShipDestroyer"))
        {
            Destroy(this.gameObject);
        }
    }

    public void DestroyEnemy()
    {
        isDead = true;
        effect.SetActive(true);
        // With the BoxCollider off, no further trigger hits reach a dying enemy, so it cannot be
        // scored twice. The object must have a BoxCollider.
        GetComponent<BoxCollider>().enabled = false;
        DeadAnimation();
        // The 2 s delay gives the effect and the death animation time to play.
        Destroy(gameObject, 2f);
    }
}
