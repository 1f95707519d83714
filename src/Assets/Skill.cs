/*
 * Skill with a cooldown that is usable only at zero. UseThisSkill resets currentCooldown to
 * cooldown and runs every Ability on the object. ReduceCooldown counts down but never goes below
 * zero.
 */
using UnityEngine;

public class Skill : CollectibleItem
{
    public bool isBattleSkill;
    public int cooldown;
    public int currentCooldown;
    public AudioClip playAudioClip;

    public bool CanUseSkill()
    {
        return currentCooldown == 0;
    }

    public void UseThisSkill()
    {
        currentCooldown = cooldown;

        foreach (Ability ability in GetComponents<Ability>())
        {
            ability.PerformAbility();
        }
    }

    public void ReduceCooldown(int amount)
    {
        currentCooldown = Mathf.Max(0, currentCooldown - amount);
    }
}
