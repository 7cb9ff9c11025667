/*
 * Enemy that moves toward the player while farther than distance2stop, and otherwise stays in
 * place turning to face it, each physics step.
 */
using UnityEngine;

public class Enemy_Ranged : Enemy
{
    [SerializeField] private float distance2stop;

    private void FixedUpdate()
    {
        if (Vector2.Distance(transform.position, player.transform.position) > distance2stop)
        {
            Enemy_Move();
        }
        else
        {
            Enemy_Look_at_Player();
        }
    }

    protected override void Enemy_Move()
    {
        base.Enemy_Move();
    }

    protected override void Enemy_Look_at_Player()
    {
        base.Enemy_Look_at_Player();
    }
}
