/*
 * A fired grenade that flies straight ahead at 20 units per second for up to two seconds. It
 * explodes when its trigger touches something tagged enemy or plane; the pooled explosion effect
 * faces the player.
 */
using UnityEngine;

public class GrenadeLauncherBullet : Bullet {
    private Transform player;
    public override void Launch()
    {
        damage = 200;
        speedx = 20f;
        speedy =0f;
        time = 2f;
        range = 4;
        base.Launch();
        // The player transform is cached at launch so the explosion effect can face it.
        player = Player.m_Instance.transform;
    }

    public virtual  void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("enemy") || other.CompareTag("plane"))
        {
            if (isActive)
            {
                Explode();
                Deactivate();
            }
        }
    }
     public override void Deactivate()
    {
        // Damage comes only from the callers' Explode; on timeout this shows the effect and plays
        // the sound without dealing damage.
        if(!isActive){
            return;
        }
        GameObject exp = xmCacheManager.m_Instance.Get(CacheType.explosion);
        if (exp != null)
        {
            exp.transform.position = transform.position;
            exp.transform.rotation = new Quaternion(0, 0, 0, 0);
            exp._SetActiveRecursively(true);
        }

        if (exp != null)
        {
            exp.transform.LookAt(player);
        }
        Player.m_Instance.audioCtrl.PlaySoundWithVol("explosion", 0.5f);
        base.Deactivate();
    }
}
