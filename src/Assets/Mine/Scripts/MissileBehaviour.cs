/*
 * Drives a projectile of one of two kinds. The heli kind flies toward a point read once from
 * HeliAI.HitPoint and explodes on any collision, damaging an object tagged Player. The bike kind
 * acts only through triggers, damaging an object tagged heli and disabling it when its health
 * reaches zero. Both kinds self-destruct after three seconds. Impact sounds go through
 * SoundHandler, which spawns a temporary audio object and first messages the GameManager found in
 * Awake.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MissileBehaviour : MonoBehaviour
{
    /// <summary>
    /// Read from Awake onward, so every Unity callback below branches on the value set for the
    /// instance.
    /// </summary>
    public enum MissileType
    {
        HeliMissile,
        BikeMissile
    }

    private AudioClip blast;
    private AudioClip playerDeath;
    private GameObject explosion;
    private GameObject _gameManager;
    private AudioClip explosionSound;
    public MissileType _missileType;
    /// <summary>
    /// Captured once in Awake for heli missiles; a later change to HeliAI.HitPoint does not
    /// redirect a missile already in flight.
    /// </summary>
    private Vector3 target;
    private AudioSource source;
    public float speed;
    public float turnSpeed;
    /// <summary>
    /// Fetched only for heli missiles, and Update uses it only in that branch.
    /// </summary>
    private ConstantForce _constantForce;

    private void Awake()
    {
        switch (_missileType)
        {
            case MissileType.HeliMissile:
                target = HeliAI.HitPoint;
                // The timer removes a missile that never hits anything.
                Destroy(gameObject, 3.0f);
                break;
            case MissileType.BikeMissile:
                Destroy(gameObject, 3.0f);
                break;
        }

        // SoundHandler messages this object on every sound, so it must be found before any
        // collision or trigger.
        _gameManager = GameObject.Find("GameManager");
    }

    private void Start()
    {
        // Assets are loaded by name from a Resources folder; a missing asset, or one of the wrong
        // type, leaves the field null.
        blast = Resources.Load("blast") as AudioClip;
        playerDeath = Resources.Load("Player Death Sound") as AudioClip;
        explosion = Resources.Load("Explosion") as GameObject;
        explosionSound = Resources.Load("ExplosionSound") as AudioClip;

        if (_missileType == MissileType.HeliMissile)
            _constantForce = GetComponent<ConstantForce>();

        // Starts the missile's own attached sound when it spawns.
        source = GetComponent<AudioSource>();
        source.Play();
    }

    private void Update()
    {
        switch (_missileType)
        {
            case MissileType.HeliMissile:
                // Torque about local z spins the body around its nose, since local z is the
                // forward axis.
                _constantForce.relativeTorque = new Vector3(0, 0, turnSpeed);
                // Moves at most speed times deltaTime per frame and stops exactly on the target;
                // with speed 30 at 60 fps that is 0.5 units a frame.
                transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime*speed);
                // Turns the nose toward the target by up to speed times deltaTime radians a frame;
                // the zero magnitude delta keeps forward's length unchanged.
                transform.forward = Vector3.RotateTowards(transform.forward, (target - transform.position),
                    Time.deltaTime*speed, 0.0f);
                break;
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        switch (_missileType)
        {
            case MissileType.HeliMissile:
                if (col.gameObject.tag == "Player")
                {
                    // Type 0 makes this a 2D sound, so it plays at full volume wherever the hit
                    // happens.
                    SoundHandler(0, 1, blast, 500, false, false);
                    col.gameObject.GetComponent<DirectionIndicator>().Damage(35f);

                    // Health is read after the damage call, so the killing hit also triggers the
                    // explosion and death sounds.
                    if (col.gameObject.GetComponent<DirectionIndicator>().health <= 0.0f)
                    {
                        SoundHandler(1, 1, explosionSound, 500, false, false);
                        SoundHandler(0, 1, playerDeath, 500, false, false);
                    }
                }
                else
                {
                    SoundHandler(1, 1, explosionSound, 500, false, false);
                }

                // The first contact gives the impact point, and the rotation turns the effect's up
                // axis to the surface normal so it points away from the struck surface.
                var contactPoint = col.contacts[0];
                var rot = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
                var pos = contactPoint.point;
                var ex = (GameObject) Instantiate(explosion, pos, rot);
                // The effect lasts two seconds, while the missile is removed at once.
                Destroy(ex, 2.0f);
                Destroy(gameObject);
                break;
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        switch (_missileType)
        {
            case MissileType.HeliMissile:
                break;
            case MissileType.BikeMissile:
                print("child name: " + transform.FindChild("Explosion").gameObject.name);
                if (coll.transform.tag == "heli")
                {
                    // Each trigger entry deals 50 damage, and the bike missile is not destroyed
                    // here; it lasts until its three-second timer runs out.
                    coll.gameObject.GetComponent<HeliAI>().Damage(50);

                    if (coll.gameObject.GetComponent<HeliAI>().health <= 0)
                    {
                        // On a kill, the child effect is shown and a 3D explosion audible out to
                        // 5000 units plays before the helicopter is deactivated.
                        transform.FindChild("Explosion").gameObject.SetActive(true);
                        SoundHandler(1, 1, explosionSound, 5000, false, false);
                        coll.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The type argument also sets the spatial blend: 0 plays as 2D, and 1 plays as full 3D with
    /// linear rolloff out to maxDistance. The sound lives on a new object at the missile's
    /// position, so it keeps playing after the missile is destroyed.
    /// </summary>
    private AudioSource SoundHandler(float type, float volume, AudioClip clip, float maxDistance, bool playOnAwake,
        bool loop)
    {
        var go = new GameObject("explosion");
        go.transform.position = transform.position;
        var eSource = go.AddComponent<AudioSource>();

        // Sent before every new sound, so the GameManager is told each time one starts.
        _gameManager.SendMessage("Silence");

        if (type == 1f)
            eSource.rolloffMode = AudioRolloffMode.Linear; // make sounds attenuate linearly
        eSource.enabled = true;
        eSource.clip = clip;
        eSource.maxDistance = maxDistance;
        eSource.playOnAwake = playOnAwake;
        eSource.loop = loop;
        eSource.volume = volume;
        eSource.priority = 0; // make it have highest priority
        eSource.spatialBlend = type;
        eSource.Play();

        Destroy(go, clip.length + 0.5f); // destroy object after clip duration (this will not account for whether it is set to loop
        return eSource; // return the AudioSource reference if required for future use
    }
}
