/// <summary>
/// Marker effect whose charges Player.TakeDamageFrom spends to absorb damage.
/// </summary>
public class EffectBlock : Effect
{
}
