/*
 * Drives one wheel's look and ride height. It swaps the tyre and disk sprites, and it bends the
 * skinned tyre bones and resizes the circle collider by pressure. It runs dust particles while the
 * wheel touches an object whose collisionTouched has a nonzero isract. Start copies the position
 * into temp, and each LateUpdate writes temp back and eases only its y toward the parent's height
 * minus a ground distance, so Start must run first.
 */
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;

public class Wheel : MonoBehaviour
{
    [SerializeField]
    Transform[] wheelBone;
    [SerializeField]
    Vector2[] StandartBonePos;
    [SerializeField]
    SpriteRenderer wheelSprite;
    [SerializeField]
    SpriteRenderer diskSprite;
    CircleCollider2D wheelCollider;
    public float circleMaxRadius;
    public float circleMinRadius;
    public float maxMass;
    public LayerMask mask;
    public float dis;
    public float WheelSize;
    SpriteSkin spriteSkin;
    public ContactFilter2D contactFilter2D;

    //for particle 
    public int wheelNumber;
    public ParticleSystem particle;
    public Transform allParticles;
   

    Vector3 temp;
    /// <summary>
    /// Share of the gap to the target height closed each LateUpdate; 0.5 halves the gap every
    /// frame.
    /// </summary>
    public float interpolation = 0.5f;
    RaycastHit2D raycastHit2D;

    public void Start()
    {
        temp = transform.position;
        spriteSkin = wheelSprite.GetComponent<SpriteSkin>();
        
    }


    

    void OnCollisionStay2D(Collision2D collision)
    {
        if (particle)
        {
            if (collision.gameObject.GetComponent<collisionTouched>() != null)
            {
                if (collision.gameObject.GetComponent<collisionTouched>().isract == 0) return;
                // Moves the shared allParticles system to this wheel's emitter, so the combined
                // effect shows at the wheel whose collision ran most recently.
                allParticles.transform.position = particle.transform.position;
                ParticleSystem.EmissionModule emission = particle.emission;
                ParticleSystem.EmissionModule emissionallParticles = allParticles.GetComponent<ParticleSystem>().emission;
                emission.rateOverTime = 20;
                emissionallParticles.enabled = true;
                particle.Play();
            }
        }

    }
    void OnCollisionExit2D(Collision2D collision)
    {
      
        if (particle)
        {
            
            if (collision.gameObject.GetComponent<collisionTouched>() != null)
            {
                if (collision.gameObject.GetComponent<collisionTouched>().isract == 0) return;
                ParticleSystem.EmissionModule emission = particle.emission;
                ParticleSystem.EmissionModule emissionallParticles = allParticles.GetComponent<ParticleSystem>().emission;
                emission.rateOverTime = 0;
                emissionallParticles.enabled = false;
            }
        }

    }
    

    /// <summary>
    /// Treats mass as pressure: it is capped at maxMass but not floored, stored in the Stats
    /// object's currentWheelStats, and its share of maxMass moves both the bones and the collider.
    /// Example: circleMinRadius 0.4, circleMaxRadius 0.6, maxMass 10 and mass 5 give dis 0.1 and
    /// radius 0.5; mass 20 is capped to 10 and gives 0.6.
    /// </summary>
    public void SetWheelPressure(float mass)
    {
        if (mass > maxMass)
            mass = maxMass;
        float wPRess = mass;
        GameObject.FindGameObjectWithTag("Stats").GetComponent<Stats>().currentWheelStats.pressure = wPRess;
        foreach (Transform t in wheelBone)
        {
            // Every bone gets the same target, StandartBonePos[1] lowered by the pressure ratio,
            // so full pressure lowers it by one local unit.
            t.localPosition = StandartBonePos[1] - new Vector2(0, (wPRess / maxMass));
        }
        dis = circleMaxRadius - circleMinRadius;
        dis = dis * (wPRess / maxMass);

        wheelCollider = GetComponent<CircleCollider2D>();
        wheelCollider.radius = circleMinRadius + dis;
        
    }


    public void SetWheelAndDiskSprite(bool wheelOrDisk, Sprite sprite)
    {
        if (wheelOrDisk)
        {
            wheelSprite.sprite = sprite;
        }
        else
        {
            diskSprite.sprite = sprite;
            
        }
    }

    /// <summary>
    /// Puts the disk model's sprite on this wheel.
    /// </summary>
    public void SetDisk(DiskModel model)
    {
        SetWheelAndDiskSprite(false, model.DiskSprite);
    }

    /// <summary>
    /// Turns a minute of this wheel's body (angular velocity is in degrees a second).
    /// </summary>
    public float rpm
    {
        // Dividing degrees a second by 6 gives turns a minute (360 degrees a turn, 60 seconds a
        // minute), and the minus sign makes clockwise spin, which Unity reports as negative,
        // positive: -720 gives 120. Without a Rigidbody2D the result is 0.
        get
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            return body ? -body.angularVelocity / 6f : 0f;
        }
    }

    public Sprite GetWheelAndDiskSprite(bool wheelOrDisk)
    {
        if (wheelOrDisk)
            return wheelSprite.sprite;
        else
            return diskSprite.sprite;
    }

    void LateUpdate()
    {
        // With maxMass 0 the wheel is never repositioned.
        if (maxMass == 0)
            return;

        gameObject.transform.position = temp;
        WheelSize = circleMinRadius;
        WheelSize += SelectTire.curPressure / 2;
        // Casts the pressure-based radius straight down up to 3 units against mask; on a hit the
        // travelled distance replaces the radius.
        raycastHit2D = Physics2D.CircleCast(transform.position, WheelSize, new Vector2(0,-1), 3, mask);
        if (raycastHit2D.collider != null)
        {
            WheelSize = raycastHit2D.distance;
            
        }
        // Target is the parent's y minus WheelSize plus 0.375. With temp.y 1, parent y 2 and
        // WheelSize 0.5, the target is 1.875 and the new y is 1.4375; it takes effect at the next
        // LateUpdate, since the position was already written above.
        temp.y = Mathf.Lerp(temp.y,transform.parent.gameObject.transform.position.y-(WheelSize)+0.375f,interpolation);
    }
}
