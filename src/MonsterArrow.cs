/*
 * A pooled projectile flies forward each frame and damages the player or castle it touches,
 * through shared controller instances. It returns itself to the "SkillCache" pool on a hit, or
 * after two seconds. Every despawn resets the timer to two seconds, so a respawned arrow gets a
 * full lifetime.
 */
using UnityEngine;

public class MonsterArrow : MonoBehaviour {
    public float damage;

    private HealthControl hc;
    private CastleControl cc;
    private float durationTime = 2f;

    // Use this for initialization
    void Start () {
        hc = HealthControl.GetInstance();
        cc = CastleControl.GetInstance();
    }

    // Update is called once per frame
    void Update () {
        // Moves 25 units per second along local forward, independent of frame rate.
        transform.Translate(Vector3.forward * Time.deltaTime * 25);

        durationTime -= Time.deltaTime;

        if (durationTime <= 0)
        {
            PathologicalGames.PoolManager.Pools["SkillCache"].Despawn(transform);
            durationTime = 2f;
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            hc.PlayerHit(damage);

            // Despawns only while the arrow is still active in the hierarchy.
            if (gameObject.activeInHierarchy)
            {
                PathologicalGames.PoolManager.Pools["SkillCache"].Despawn(transform);
                durationTime = 2f;
            }
        }
        if(col.gameObject.tag == "Castle")
        {
            cc.CastleHit(damage);

            if (gameObject.activeInHierarchy)
            {
                PathologicalGames.PoolManager.Pools["SkillCache"].Despawn(transform);
                durationTime = 2f;
            }
        }
    }
}
