/*
 * Moves a projectile along its local up axis each frame and settles its collisions by tag.
 * Ordinary bullets kill an enemy and vanish, some tags pierce, and rockets only react to "Boom"
 * targets. Each kill reports to Main.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
    private Main MS;
    public float speed = 1f;
    private Vector3 moveDirection = Vector3.up;
    
    void Start()
    {
        MS = Main.Instance;
    }

    void Update()
    {
        transform.Translate(moveDirection * speed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col)
    {
        // Rockets ignore plain Enemy hits. "Laser" and "Biohazard" projectiles survive a hit, so
        // one shot can kill several enemies.
        if (col.CompareTag("Enemy") && this.gameObject.tag != "Rocket")
        {
            col.GetComponent<Enemy>().DestroyEnemy();
            MS.IncreaseKills();

            if(this.gameObject.tag != "Laser" && this.gameObject.tag != "Biohazard")
            {
                Destroy(this.gameObject);
            }
        }
        else if (col.CompareTag("TorpedDestroyer"))
        {
            Destroy(this.gameObject);
        }
        else if (col.CompareTag("Boom") && this.gameObject.tag == "Rocket")
        {
            // Scores nothing. It needs an Enemy on the target and a parent on the rocket; the
            // parent and the target go after 0.5 s, and the rocket goes at once.
            col.GetComponent<Enemy>().DestroyEnemy();
            SoundPlayer.Instance.PlaySound(MS.BoomSound);

            Destroy(gameObject);
            Destroy(gameObject.transform.parent.gameObject, 0.5f);
            Destroy(col.gameObject, 0.5f);
        }
    }
}
