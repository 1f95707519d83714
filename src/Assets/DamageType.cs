/// <summary>
/// Damage kinds; Player.TakeDamageFrom uses the ordinal to index BattleMenu.damageVFXPrefabs.
/// </summary>
public enum DamageType
{
    Necrotic
}
