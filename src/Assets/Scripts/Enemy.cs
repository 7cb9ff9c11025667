/*
 * Base enemy that finds the player and game manager on wake, starts at full health, and loses
 * player_dmg whenever a trigger tagged Ball enters it. Damage swaps the sprite at 60 and 40
 * health, and at zero spawns a one-second death effect and destroys the enemy. Destruction outside
 * a scene unload adds one point through the game manager. Subclasses choose each physics step
 * whether to call the move or look method.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField] private int Max_Hp;
    [SerializeField] private int Current_Hp;
    [SerializeField] private float speed;

    public Rigidbody2D rb;
    protected Game_Manager gm;
    protected GameObject player;

    [SerializeField] private Sprite sprite60;
    [SerializeField] private Sprite sprite40;
    [SerializeField] protected GameObject death_anim;

    [SerializeField] protected int player_dmg;

    public Health_Bar hp_bar;

    protected virtual void Awake()
    {
        player = GameObject.FindWithTag("Player");
        gm = FindObjectOfType<Game_Manager>();

        Current_Hp = Max_Hp;

        hp_bar.Set_Max_Hp(Max_Hp);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Ball")
        {
            Take_Damege(player_dmg);
        }
    }

    void Take_Damege(int dmg)
    {
        Current_Hp -= dmg;
        hp_bar.Set_Hp(Current_Hp);

        // The lowest threshold is checked first, so one case wins: with 100 max and 35 damage per
        // hit, 65 keeps the sprite, 30 shows sprite40, and -5 dies.
        if (Current_Hp <= 0)
        {
            GameObject anim_die = Instantiate(death_anim, transform.position, Quaternion.identity);
            Destroy(gameObject);
            Destroy(anim_die, 1);
        }
        else if (Current_Hp <= 40)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprite40;
        }
        else if (Current_Hp <= 60)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprite60;
        }
    }

    private void OnDestroy()
    {
        // The isLoaded check skips scoring when the enemy is destroyed because its scene is being
        // unloaded.
        if (gameObject.scene.isLoaded)
        {
            gm.Add_Score();
        }
    }

    protected virtual void Enemy_Move()
    {
        Vector3 diff = player.transform.position - transform.position;
        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        // Atan2 gives the angle to the player from +x; adding 90 degrees turns the body so that
        // its local -up points at the player, the direction the force below pushes along.
        rb.rotation = rot_z + 90f;

        rb.AddRelativeForce(-Vector2.up * speed * Time.deltaTime);
    }

    protected virtual void Enemy_Look_at_Player()
    {
        Vector3 diff = player.transform.position - transform.position;
        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        rb.rotation = rot_z + 90f;
    }
}
