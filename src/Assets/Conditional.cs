/*
 * Base condition check that subclasses override; this default always returns false.
 */
using UnityEngine;

public class Conditional : MonoBehaviour
{
    public virtual bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        return false;
    }
}
