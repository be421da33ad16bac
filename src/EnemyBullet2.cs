using UnityEngine;

public class EnemyBullet2 : MonoBehaviour
{
    public float health = 10;
    public float speed = 0.3f;
    public int damage = 50;
    public int damageWalls = 150;
    public GameObject impactEffect;
    public string AudioSplashName;

    public float randomYforce;
    float forceY;
    int UpOrDown;

    private void OnEnable()
    {
        // The vertical drift and its direction are rolled each time the bullet comes out of the
        // pool and stay fixed for that flight.
        forceY = Random.Range(0f, randomYforce);
        UpOrDown = Random.Range(0, 2);
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.left * speed);

        //Force Y
        if (randomYforce <= 0)
            return;
        else
            if (UpOrDown == 0)
        {
            //UP
            transform.Translate(Vector3.up * forceY);

        }
        if(UpOrDown == 1)
        {
            //DOWN
            transform.Translate(Vector3.down * forceY);
        }
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "DamageableObject")
        {
            //cargamos el componente de script, que en este caso es generico ya que deberia estar en todo edificio o unidad que damos granadas
            DamageableObject building = collision.GetComponent<DamageableObject>();

            //Si el edificio o unidad no existe devemos no ejecutar el metodo, significa que uno de los dos esta comentado, falta reemplazar o no existe
            if (building != null)
            {
                // Bullets hit only defence buildings and pass through other damageable objects.
                if (building.isDefence == true)
                {
                instanciateFX();
                if(AudioSplashName != null)
                {
                    AudioManager.instance.Play(AudioSplashName);
                }

                building.TakeDamage(damageWalls);
                // Deactivated rather than destroyed so the bullet goes back to the pool.
                gameObject.SetActive(false);
                }
            }
        }

        if (collision.gameObject.tag == "Base")
        {

            instanciateFX();
            if (AudioSplashName != null)
            {
                AudioManager.instance.Play(AudioSplashName);
            }
            Base @base = collision.GetComponent<Base>();

            // Uses the base damage value, not the damageWalls value used on walls.
            @base.TakeDamageBase(damage);

            gameObject.SetActive(false);
        }
    }

    void instanciateFX()
    {
        GameObject impact = ObjectPooler.SharedInstance.GetPooledObject(impactEffect.name);

        if (impact != null)
        {
            impact.transform.position = transform.position;
            impact.transform.rotation = transform.rotation;
            impact.SetActive(true);
        }
        
    }

    public void TakeDamage(float damageAmount)
    {
        health = health - damageAmount;

        //if they die
        if (health <= 0)
        {
            Die();
        }
    }

    public void Die()
    {
        gameObject.SetActive(false);
    }

}
