/*
 * Moves a projectile through its own local space each frame. On a short forward raycast hit, it
 * damages enemy fragments within a sphere; on timeout it just ends. Subclasses set damage, speeds,
 * range and lifetime and then call Launch, which arms the timer. Deactivate disarms the shot and
 * hides the object so it can be reused.
 */
using UnityEngine;


public class Bullet : MonoBehaviour {

    public float speedx;
    public float speedy;

    protected float time;

    protected bool isActive;
    protected int damage;
    protected int range;

    public GameObject explosion;

    private float timer;
    private Vector3 explosionPos;

    
    private Ray ray;
    private RaycastHit hit;

    public virtual void Launch()
    {
        isActive=true;
        timer = time;
    }

    public virtual void Deactivate()
    {
        timer = -1;
        isActive = false;
        this.gameObject._SetActiveRecursively(false);
    }

    protected void Explode()
    {
        explosionPos = transform.position;
        // The sphere radius is range, and each collider tagged enemy gets the full damage, so a
        // fragment with two colliders inside the sphere is hit twice.
        Collider[] hits = Physics.OverlapSphere(explosionPos, range);
        foreach (Collider explodable in hits)
        {
            if (explodable.CompareTag("enemy"))
            {
                explodable.GetComponent<EnemyFragment>().ApplyDamage(damage);
            }
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
        

        if (isActive)
        {
            ray = new Ray(transform.position, transform.forward * 1);
            // Probes one unit ahead of the current position; only the three listed tags end the
            // flight, and any other collider is passed through.
            if (Physics.Raycast(ray, out hit, 1))
            {
                if (hit.collider.CompareTag("enemy")||hit.collider.CompareTag("plane")||hit.collider.CompareTag("button"))
                {
                    Explode();
                    this.Deactivate();
                }
            }
            transform.Translate(Vector3.forward * speedx * Time.deltaTime);
            transform.Translate(Vector3.down * speedy * Time.deltaTime);
            // The timer counts down only while positive, and expiry fires once it drops below
            // zero; with time 2 the shot lasts about two seconds.
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            if (timer < 0)
            {
                Deactivate();
            }
        }
    }

}
