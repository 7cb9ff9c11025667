/*
 * Enemy that pushes toward the player every physics step while the player exists, and on a
 * physical collision with the player spawns its death effect and destroys itself, which still
 * scores through the game manager.
 */
using UnityEngine;

public class Enemy_Chasher : Enemy
{
    protected override void Awake()
    {
        base.Awake();
        gm = FindObjectOfType<Game_Manager>();
        player = GameObject.FindWithTag("Player");
    }

    private void FixedUpdate()
    {
        // Movement stops once the player object is destroyed.
        if (player != null)
        {
            Enemy_Move();
        }
    }

    protected override void Enemy_Move()
    {
        base.Enemy_Move();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject anim_die = Instantiate(death_anim, transform.position, Quaternion.identity);
            Destroy(gameObject);
            Destroy(anim_die, 1);
        }
    }

    private void OnDestroy()
    {
        if (gameObject.scene.isLoaded)
        {
            gm.Add_Score();
        }
    }
}
