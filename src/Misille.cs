/*
 * Flies a projectile straight at a target set through seek, and on arrival damages either that
 * target or every Enemy-tagged collider within ExplosionRadius.
 */
using UnityEngine;

public class Misille : MonoBehaviour
{
    private Transform target;
    public float speed = 70f;
    public int damage = 50;

    public float ExplosionRadius;

    public GameObject impactEffect;
    public void seek(Transform _target)
    {
        target = _target;
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys itself when the target is gone, which includes the case where seek was never
        // called.
        if(target == null)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 dir = target.position - this.transform.position;
        float distanceThisFrame = speed * Time.deltaTime;
        
        // Hits when the target is closer than one frame's travel, so it never steps past the
        // target; for example, speed 70 at 60 frames per second moves about 1.17 units.
        if(dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            return;
        }
        transform.Translate(dir.normalized * distanceThisFrame, Space.World);
    }

    void HitTarget()
    {
        GameObject impact = Instantiate(impactEffect, this.transform.position, this.transform.rotation);
        Destroy(impact, 2f);

        // A radius of 0 or less means single-target damage; the projectile is destroyed after
        // either kind.
        if(ExplosionRadius > 0f)
        {
            Explode();
        }
        else
        {
            Damage(target);
        }
        Destroy(gameObject);
    }

    void Explode()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(this.transform.position, ExplosionRadius);
        foreach (Collider2D collider in colliders)
        {
            if(collider.tag == "Enemy")
            {
                Damage(collider.transform);
            }
        }
    }

    void Damage(Transform enemy)
    {
        // Objects without an EnemyAI component take no damage.
        EnemyAI e = enemy.GetComponent<EnemyAI>();
        if(e != null)
        {
            e.TakeDamage(damage);
        }
    }

     void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, ExplosionRadius);
    }
}
