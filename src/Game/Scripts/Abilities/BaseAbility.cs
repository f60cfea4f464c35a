/*
 * Base behaviour for hero abilities. Each frame UpdateAbility counts a protected timer down, and
 * when the owning hero meets RequiredLevel, is in Combat and the timer has reached zero, DoAbility
 * spawns the optional effect and restarts the timer from AbilityTimer.
 */
using UnityEngine;

public class BaseAbility : MonoBehaviour
{

    public Transform AbilitySfx;
    public float AbilityTimer;
    protected float abilityTimer;

    public Hero myHero;

    public string Name;
    public string Desc;
    public Texture2D Icon;

    public int RequiredLevel = 1;
    public int Rank = 1;

    public bool Locked { get { return myHero == null || RequiredLevel > myHero.Level; } }
    
    public void Start()
    {
        myHero = transform.root.GetComponent<Hero>();
        abilityTimer = AbilityTimer;
    }

    public virtual void HeroUpdated()
    {

    }

    public virtual void UpdateAbility()
    {
        if (Locked)
        {
            return;
        }
        // The countdown runs even outside combat, so an ability whose timer ran out while idle
        // fires on the first combat frame.
        abilityTimer -= Time.deltaTime;
        if (myHero == null || myHero.State != HeroGoal.Combat)
        {
            return;
        }
        if (abilityTimer <= 0)
        {
            DoAbility();
        }
    }

    protected virtual void DoAbility()
    {
        if (AbilitySfx)
        {
            Instantiate(AbilitySfx, transform.position, transform.rotation);
        }
        abilityTimer = AbilityTimer;
    }
}
