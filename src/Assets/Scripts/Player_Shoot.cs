/*
 * Fire1 fires one ball forward from the frontal point. Fire2 fires a broadside: one ball from
 * every point in the right list, then from every point in the left list. Each ball spawns with its
 * point's rotation, gets one impulse of ball_force and is destroyed after five seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player_Shoot : MonoBehaviour
{
    [SerializeField] private Transform fire_point_frontal;
    [SerializeField] private List<Transform> fire_point_side_rigth = new List<Transform>();
    [SerializeField] private List<Transform> fire_point_side_left = new List<Transform>();
    [SerializeField] private GameObject cannon_ball_fab;
    [SerializeField] private float ball_force;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Shoot_Frontal();
        }
        // The two buttons are checked separately, so pressing both in one frame fires the front
        // shot and both broadsides.
        if (Input.GetButtonDown("Fire2"))
        {
            Shoot_Side_Rigth();
            Shoot_Side_Left();
        }
    }

    private void Shoot_Frontal()
    {
        GameObject fab_ball;

        fab_ball = Instantiate(cannon_ball_fab, fire_point_frontal.position, fire_point_frontal.rotation);
        // Forward is the point's local -up, the same direction Player_Move thrusts along.
        fab_ball.GetComponent<Rigidbody2D>().AddForce(-fire_point_frontal.up * ball_force, ForceMode2D.Impulse);
        Destroy(fab_ball, 5);
    }

    private void Shoot_Side_Rigth()
    {
        // An empty list fires nothing from that side.
        foreach(Transform fire_point in fire_point_side_rigth)
        {
            GameObject fab_ball;

            fab_ball = Instantiate(cannon_ball_fab, fire_point.position, fire_point.rotation);
            // Right-side balls go along local right and left-side balls along local -right, so the
            // side is set by the sign and not by how the points are rotated.
            fab_ball.GetComponent<Rigidbody2D>().AddForce(fire_point.right * ball_force, ForceMode2D.Impulse);
            Destroy(fab_ball, 5);
        }

    }

    private void Shoot_Side_Left()
    {
        foreach (Transform fire_point in fire_point_side_left)
        {
            GameObject fab_ball;

            fab_ball = Instantiate(cannon_ball_fab, fire_point.position, fire_point.rotation);
            fab_ball.GetComponent<Rigidbody2D>().AddForce(-fire_point.right * ball_force, ForceMode2D.Impulse);
            Destroy(fab_ball, 5);
        }
    }
}
