/*
 * On any trigger contact, spawns the hit effect here, destroys this object, then destroys the
 * effect one second later.
 */
using UnityEngine;

public class Effects : MonoBehaviour
{
    [SerializeField] private GameObject effect_hit;

    private void OnTriggerEnter2D(Collider2D other)
    {
        GameObject eff_hit = Instantiate(effect_hit, transform.position, Quaternion.identity);

        Destroy(gameObject);
        Destroy(eff_hit, 1);
    }
}
