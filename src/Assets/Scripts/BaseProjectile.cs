/*
 * Flies a projectile toward homeingTarget plus impactOffset each frame and explodes once it is
 * closer than distTolerance. Explode sets bExploding, which freezes movement, spawns an optional
 * effect and destroys the object after ExplodeWait. Start schedules destruction after lifeSpan
 * whether or not it hits. Subclasses can override DoProjectilePath and Explode.
 */
using UnityEngine;

public class BaseProjectile : MonoBehaviour 
{
    public float                    lifeSpan = 15.0f;
    public float                    moveSpeed = 40.0f;
    public float                    distTolerance = 5.0f;
	public float					ExplodeWait;
	public Transform				ExpParticle;
	protected bool					bExploding;
	
	public AudioClip 				ImpactSound;

	public Transform                homeingTarget;
	public Vector3					impactOffset;
	public bool						bHit;
	public float					FXWarmup;

private void Start () 
{
		// With no ExplodeWait set and a ParticleEmitter present, the object lingers 0.75 seconds
		// after exploding so the effect can play.
		if (ExplodeWait == 0 && GetComponent<ParticleEmitter>() != null)
			ExplodeWait = .75f;
		
		// Child emitters are advanced by FXWarmup seconds so they appear already running.
		if (FXWarmup > 0)
		{
			ParticleEmitter[] pe = GetComponentsInChildren<ParticleEmitter>();
			
			foreach (ParticleEmitter p in pe)
				p.Simulate(FXWarmup);
		}
	// remove the projectile if it doesn't hit a target
	Destroy(gameObject,lifeSpan);            
}

	
public virtual void EngageProjectile()
{
	
}
	

private void Update ()
{

    // After exploding, the projectile stops moving and waits for its delayed Destroy.
    if (bExploding)
        return;

    DoProjectilePath();
        
}
	
protected virtual void DoProjectilePath()
{
	
		float dist = 0f;
         
    // A missing or destroyed target removes the projectile at once.
    if(!homeingTarget)
    {	
        Destroy(gameObject);
		return;
    }
        
	Vector3 oPos = homeingTarget.position + impactOffset;
	dist = Vector3.Distance(transform.position, oPos);

	if( dist < distTolerance)
	{
		Explode();
		return;
	}
        
		// Faces the aim point and moves forward at moveSpeed units per second, e.g. 40 * 0.02 s =
		// 0.8 units in one frame.
		transform.LookAt(oPos);
	    	transform.position += transform.TransformDirection(Vector3.forward) * moveSpeed  * Time.deltaTime;
}
	
protected virtual void Explode()
{
	// Set before anything else so Update stops calling DoProjectilePath.
	bExploding = true;
   
	Destroy(gameObject,ExplodeWait);
	
	if (ExpParticle)
		Instantiate(ExpParticle,transform.position, Quaternion.identity);
}

}
