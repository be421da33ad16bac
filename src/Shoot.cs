using UnityEngine;

public class Shoot : MonoBehaviour
{
    public Rigidbody2D projectile;
    private Rigidbody2D rigidBody;
    public float speed = 5;
    // Start is called before the first frame update
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    { 
        if (Input.GetButtonDown("Fire1"))
        {
            // Each Fire1 press spawns one projectile at the shooter's position and rotation.
            Rigidbody2D p = Instantiate(projectile, transform.position, transform.rotation);

            // Speed points along the projectile's local right. The shooter's velocity is added so
            // the shot inherits its motion.
            Vector2 localForce = p.GetRelativeVector(Vector2.right * speed);
            localForce += rigidBody.velocity;
            p.velocity = localForce;
        }
    }
}
