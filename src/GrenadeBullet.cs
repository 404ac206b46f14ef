/*
 * A thrown grenade that falls with growing speed and explodes on contact or after its two second
 * lifetime. Enabling it relaunches it with fixed stats, and Throw then sets the horizontal speed.
 * Deactivate deals the blast damage, places a pooled explosion effect facing the player and plays
 * the sound.
 */
using UnityEngine;

public class GrenadeBullet : Bullet {
    private Transform player;
    private Ray aray;
    private RaycastHit ahit;


    public Transform checkPoint;

    private void OnEnable()
    {
        Launch();
    }

    public override void Launch()
    {
        damage = 200;
        speedx = 0;
        speedy = 2f;
        time = 2f;
        range = 4;
        base.Launch();
    }
    //Throw the gernade
    public void Throw(float power)
    {
        // Negative, so the grenade travels along its local back; a power of 0.5 gives 10 units per
        // second.
        speedx = -power * 20;
    }

    public override void Update() {
        base.Update();
        if (isActive)
        {
            // A second 0.2 unit probe along checkPoint's forward direction; unlike the base probe
            // it ignores the button tag.
            aray = new Ray(transform.position,checkPoint.forward*0.2f);
            if (Physics.Raycast(aray, out ahit, 0.2f))
            {
                if (ahit.collider.CompareTag("enemy") || ahit.collider.CompareTag("plane"))
                {
                    this.Deactivate();
                }
            }
            // Downward speed grows by 10 per second from its launch value of 2, so after one
            // second it is about 12.
            speedy += 10 * Time.deltaTime;
        }
    }

    public override void Deactivate()
    {
        // Returns when already inactive, so calls after the first add no effect or sound.
        if(!isActive){
            return;
        }
        this.Explode();
        GameObject exp = xmCacheManager.m_Instance.Get(CacheType.explosion);
        if (exp != null)
        {
            exp.transform.position = transform.position;
            exp.transform.rotation = new Quaternion(0, 0, 0, 0);
            exp._SetActiveRecursively(true);
        }
        player = Player.m_Instance.transform;
        if (exp != null)
        {
            exp.transform.LookAt(player);
        }
        Player.m_Instance.audioCtrl.PlaySoundWithVol("explosion", 0.5f);

        base.Deactivate();
    }
    
}
