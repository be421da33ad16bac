/*
 * Homing projectile fired by turrets. seek sets the target, and Update moves the bullet toward it
 * each frame. On reaching the target, the bullet applies damage and deactivates itself for reuse
 * from the pool. If ExplosionRadius is above zero, damage goes to every collider tagged Enemy
 * within the radius; otherwise it goes to the target alone. In both cases EnemyAI and Boss1 are
 * each checked. An optional random vertical drift and a camera shake add variation.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Transform target;

    public float speed = 70f;
    public int damage = 50;

    public float ExplosionRadius;

    public GameObject impactEffect;

    public bool CameraShake;
    private CameraShake camShake;
    public float camShakeAmt = 0.1f;

    public float randomYforce;
    private float forceY;
    private int UpOrDown;

    private void OnEnable()
    {
        gameObject.SetActive(true);
        // Rolled on each enable, since pooled bullets are reused. forceY ranges up to
        // randomYforce, and UpOrDown picks drift up (0) or down (1).
        forceY = Random.Range(0, randomYforce);
        UpOrDown = Random.Range(0, 2);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The shake component is cached once from the GameMaster object.
        camShake = GameMaster.gm.gameObject.GetComponent<CameraShake>();
        if (camShake == null)
        {
            Debug.LogError("No camShake en Game Master, Gm object");
        }    
    }

    public void seek (Transform _target)
    {
        target = _target;
    }

    // Update is called once per frame
    void Update()
    {
        // If the target is gone, the bullet explodes where it is and goes back to the pool.
        if(target == null)
        {
            Explode();
            gameObject.SetActive(false);
            return;
        }

        Vector3 dir = target.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;
        // If the target is within this frame's step it counts as a hit, so the bullet does not
        // overshoot. For example, a speed of 70 at a 0.016 s frame is a 1.12-unit step.
        if(dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            gameObject.SetActive(false);
            return;
        }

        transform.Translate(dir.normalized * distanceThisFrame, Space.World); 
        // el world es en relacion a la escena y no como forward que es en la orientacion de la bala en si.
        transform.LookAt(target);
        
        // With no drift configured, the frame ends after the homing move.
        if (randomYforce <= 0)
        {
            return;
        }

        if (UpOrDown == 0)
        {
            forceY = forceY * Time.deltaTime;
            transform.Translate(Vector3.up * forceY * Time.deltaTime);
        }

        if (UpOrDown == 1)
        {
            transform.Translate(Vector3.down * forceY * Time.deltaTime);
        }
    }

    void HitTarget()
    {
        if (CameraShake)
        {
            camShake.Shake(camShakeAmt, 0.1f);
        }
        // Damage is applied only when the pool returns an impact effect.
        GameObject newImpact = ObjectPooler.SharedInstance.GetPooledObject(impactEffect.name);
        if (newImpact != null)
        { 
            newImpact.transform.position = transform.position;
            newImpact.transform.rotation = transform.rotation;
            newImpact.SetActive(true);

            if (ExplosionRadius > 0f)
            {
                Explode();
            }
            else
            {
                Damage(target);
                DamageBoss(target);
            }
        }
    }

    void Explode()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, ExplosionRadius);
        foreach (Collider2D collider in colliders)
        {
            if (collider.tag == "Enemy")
            {
                // Both checks run because a hit object may carry either component; each one does
                // nothing when its component is missing.
                Damage(collider.transform);
                DamageBoss(collider.transform);
            }
        }
    }

    void Damage(Transform enemy)
    {
        EnemyAI e = enemy.GetComponent<EnemyAI>();
        if(e != null)
        {
            e.TakeDamage(damage);
        }
    }

    void DamageBoss(Transform enemy)
    {
        Boss1 b = enemy.GetComponent<Boss1>();
        if (b != null)
        {
            b.TakeDamage(damage);
        }
    }

    //Para ver el ExploisonRadius
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, ExplosionRadius);
    }
}
