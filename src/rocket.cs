/*
 * Moves in a straight line toward the point last passed to seek, at speed units per second. On
 * arrival it spawns an impact effect that is removed after 2 s, damages each Enemy-tagged collider
 * within ExplosionRadius that has an EnemyAI or a Boss1, and then removes itself.
 */
using UnityEngine;

/// <summary>
/// Flies to the point given to seek and explodes there, damaging every enemy within
/// ExplosionRadius.
/// </summary>
public class rocket : MonoBehaviour
{
    private Vector3 target;
    public float speed = 10f;
    public int damage = 50;

    public float ExplosionRadius = 1f;

    public GameObject impactEffect;

    public void seek(Vector3 _target)
    {
        target = _target;
    }

    void Update()
    {
        Vector3 dir = target - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;

        // Snapping once the remaining gap fits in this frame's step keeps the rocket from
        // overshooting. At speed 10 and 0.02 s per frame, it lands once it is within 0.2 units.
        if (dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            return;
        }
        transform.Translate(dir.normalized * distanceThisFrame, Space.World);
    }

    void HitTarget()
    {
        transform.position = target;
        GameObject impact = Instantiate(impactEffect, transform.position, transform.rotation);
        Destroy(impact, 2f);

        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, ExplosionRadius);
        foreach (Collider2D collider in colliders)
        {
            if (collider.tag == "Enemy")
            {
                EnemyAI e = collider.GetComponent<EnemyAI>();
                if (e != null)
                {
                    e.TakeDamage(damage);
                }
                Boss1 b = collider.GetComponent<Boss1>();
                if (b != null)
                {
                    b.TakeDamage(damage);
                }
            }
        }
        Destroy(gameObject);
    }
}
