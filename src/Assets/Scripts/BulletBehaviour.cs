/*
 * Handles tank bullets, which fly and damage the player, and machine-gun bullets, which damage AI
 * jeeps and bikes. Start loads clips and effect prefabs from Resources and sets speed by type, and
 * Update moves only tank bullets. OnCollisionEnter applies damage through the target's Damage
 * method, spawns effects and deactivates a target whose health reaches zero or below. It then
 * destroys the bullet. SoundHandler plays each sound from a temporary AudioSource at the bullet's
 * position.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour {
    AudioClip blast, metalHit;
    GameObject explosion;
	public float speed;
	public enum bulletType
	{
		TankBullet,
		MachineGunBullet
	};

	/// <summary>
	/// Chosen in the inspector; Start and every collision branch test it, so a bullet reacts only
	/// to its own type's targets.
	/// </summary>
	public bulletType _bulletType;
	GameObject target;
    GameObject MetalEffect;
	// Use this for initialization
	void Start () {
        blast = Resources.Load("blast") as AudioClip;
        metalHit = Resources.Load("Bullet hitting metal") as AudioClip;
        explosion = Resources.Load ("Explosion") as GameObject;
        MetalEffect = Resources.Load("MetalImpact") as GameObject;
		if (_bulletType == bulletType.TankBullet) {
			speed = 20f;
			target = GameObject.FindGameObjectWithTag ("Player");
		}
		else if (_bulletType == bulletType.MachineGunBullet) {
			speed = 30f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_bulletType == bulletType.TankBullet) {
			// Translate works in local space, so a tank bullet travels along its own −z axis at 20
			// units per second.
			transform.Translate (-Vector3.forward * speed * Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision col)
	{
		// A JeepAI takes 25 and a BikeAI 50; hitting anything else leaves the bullet alive.
		if (_bulletType == bulletType.MachineGunBullet) {
			if (col.gameObject.GetComponent<JeepAI>()!= null) 
			{
                SoundHandler(1f, 1f, metalHit, 1000, false, false);

                // The first contact point places the spark, with its up axis turned to the surface
                // normal; spawned effects are destroyed after 2 seconds.
                ContactPoint contact = col.contacts[0];
                Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
                Vector3 pos = contact.point;
                GameObject Metal = (GameObject)Instantiate(MetalEffect, pos, rot);
                Destroy(Metal, 2f);
                col.gameObject.GetComponent<JeepAI>().Damage(25);
				if(col.gameObject.GetComponent<JeepAI>().health <= 0)
				{
                    SoundHandler(1f, 1f, blast, 5000f, true, false);

                    GameObject Expl = (GameObject)Instantiate(explosion, pos, rot);
                    Destroy(Expl, 2f);
					// Deactivating the target fires its OnDisable, which for a bike removes it
					// from the manager's enemy list.
					col.gameObject.SetActive(false);
				}
				Destroy(gameObject);
			}
			else if (col.gameObject.GetComponent<BikeAI>()!= null) 
			{
                SoundHandler(1f, 1f, metalHit, 1000f, false, false);
                col.gameObject.GetComponent<BikeAI>().Damage(50);
				if(col.gameObject.GetComponent<BikeAI>().health <= 0)
				{
                    SoundHandler(1f, 1f, blast, 5000f, true, false);

                    ContactPoint contact = col.contacts[0];
                    Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
                    Vector3 pos = contact.point;
                    GameObject Expl = (GameObject)Instantiate(explosion, pos, rot);
                    Destroy(Expl, 2f);
					col.gameObject.SetActive(false);
				}
				Destroy(gameObject);
			}
		}

		else if (_bulletType == bulletType.TankBullet)
		{
			// The Player's DirectionIndicator takes 2 per hit; at zero or below the player is
			// deactivated and RallyGameManager.isFail is set.
			if (col.gameObject.tag =="Player") 
			{
				col.gameObject.GetComponent<DirectionIndicator>().Damage(2f);
				if(col.gameObject.GetComponent<DirectionIndicator>().health <= 0)
				{
					print ("explosion");
                    SoundHandler(1f, 1f, blast, 500, true, false);

                    ContactPoint contact = col.contacts[0];
                    Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
                    Vector3 pos = contact.point;
                    GameObject Expl = (GameObject)Instantiate(explosion, pos, rot);
                    Destroy(Expl, 2f);
                    col.gameObject.SetActive(false);
					RallyGameManager.isFail = true;
				}
				Destroy(gameObject);
			}
		}
	}

    /// <summary>
    /// type sets spatialBlend, and a value of exactly 1 (fully 3D) also switches to linear rolloff,
    /// so the sound fades out by maxDistance. Priority 4 sits near the top of Unity's 0–256 scale,
    /// where lower values win. The holder object is destroyed once the clip's length has elapsed.
    /// </summary>
    AudioSource SoundHandler(float type,float volume, AudioClip clip, float maxDistance, bool playOnAwake, bool loop)
    {
        GameObject newGameObject = new GameObject("explosion");
        newGameObject.transform.position = transform.position;
        AudioSource newAudioSource = newGameObject.AddComponent<AudioSource>();
        if (type == 1f)
            newAudioSource.rolloffMode = AudioRolloffMode.Linear;

        newAudioSource.enabled = true;
        newAudioSource.clip = clip;
        newAudioSource.maxDistance = maxDistance;
        newAudioSource.playOnAwake = playOnAwake;
        newAudioSource.loop = loop;
        newAudioSource.volume = volume;
        newAudioSource.priority = 4;
        newAudioSource.spatialBlend = type;
        newAudioSource.Play();

        Destroy(newGameObject, newAudioSource.clip.length);
        return newAudioSource;
    }
}
