/*
 * Fires a ball from frontal_point every seconds_per_shot, counting down with frame time, but only
 * when the player is closer than distance_shotting. A shot skipped for range still resets the
 * countdown. Each ball gets one impulse along the point's local -up and is destroyed after five
 * seconds.
 */
using UnityEngine;

public class Enemy_Shoot : MonoBehaviour
{
    [SerializeField] private Transform frontal_point;
    [SerializeField] private GameObject ball_fab;
    [SerializeField] private float ball_force;
    [SerializeField] private float seconds_per_shot;
    [SerializeField] private float distance_shotting;

    private GameObject player;
    private float timer;

    private void Awake()
    {
        player = GameObject.FindWithTag("Player");
    }

    private void Start()
    {
        // Starting the countdown full delays the first shot by one whole interval.
        timer = seconds_per_shot;
    }

    private void Update()
    {
        if(timer <= 0)
        {
            Shot();
            timer = seconds_per_shot;
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }

    private void Shot()
    {
        if (Vector2.Distance(transform.position, player.transform.position) < distance_shotting)
        {
            GameObject fab_ball = Instantiate(ball_fab, frontal_point.position, frontal_point.rotation);

            fab_ball.GetComponent<Rigidbody2D>().AddForce(-frontal_point.up * ball_force, ForceMode2D.Impulse);
            Destroy(fab_ball, 5);
        }
    }
}
