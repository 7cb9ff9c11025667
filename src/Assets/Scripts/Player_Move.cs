/*
 * Drives the player ship from input each physics step: the vertical axis thrusts, the horizontal
 * axis turns, and the position is clamped to a rectangle around the origin. Ball triggers and
 * collisions with Chaser-tagged objects subtract their set damage, update the health bar and swap
 * sprites. Health at zero loads the final scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player_Move : MonoBehaviour
{
    [SerializeField] private float acel_power;
    [SerializeField] private float rotation_power;

    private Rigidbody2D rb;
    private float rotation_dir;
    private float speed;

    [SerializeField] private int Max_Hp;
    [SerializeField] private int Current_Hp;
    public Health_Bar hp_bar;

    [SerializeField] private float screen_x_limit;
    [SerializeField] private float screen_y_limit;

    [SerializeField] private Sprite sprite80;
    [SerializeField] private Sprite sprite40;

    [SerializeField] private int chaser_damage;
    [SerializeField] private int ranged_damage;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();

        Current_Hp = Max_Hp;

        hp_bar.Set_Max_Hp(Max_Hp);
    }

    private void FixedUpdate()
    {
        // speed is negated, so positive Vertical input pushes along local -up, the direction
        // enemies also move along; below, force is applied only for positive input.
        speed = -Input.GetAxis("Vertical") * acel_power;
        rotation_dir = Input.GetAxis("Horizontal") * rotation_power;

        // Clamping runs before the new force, so the ship can pass the edge for one step and is
        // pulled back on the next.
        Screen_Limit();

        if (Input.GetAxis("Vertical") > 0)
        {
            rb.AddRelativeForce(Vector2.up * speed * Time.deltaTime);
        }

        // Rotation is set directly, not through torque, and isn't scaled by deltaTime; positive
        // Horizontal lowers the angle and turns clockwise.
        rb.rotation += -rotation_dir;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Ball")
        {
            Take_Damege(ranged_damage);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Chaser")
        {
            Take_Damege(chaser_damage);
        }
    }

    void Take_Damege(int dmg)
    {
        Current_Hp -= dmg;
        hp_bar.Set_Hp(Current_Hp);

        // With 100 max and 30 damage per hit: 70 shows sprite80, 40 shows sprite40, and -20 loads
        // the final scene.
        if (Current_Hp <= 0)
        {
            SceneManager.LoadScene("Final_Scene");
        }
        else if (Current_Hp <= 40)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprite40;
        }
        else if (Current_Hp <= 80)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprite80;
        }
    }

    private void Screen_Limit()
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -screen_x_limit, screen_x_limit),
       Mathf.Clamp(transform.position.y, -screen_y_limit, screen_y_limit), transform.position.z);
    }
}
