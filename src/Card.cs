/// <summary>
/// Counts turns down from its tier's integer value and pays its damage only on the call where that
/// count reaches zero.
/// </summary>
public class Card {
    public CardTier Tier;
    public int Damage;

    private int effectsDelay;

    public bool IsActive {
        get {
            return effectsDelay > 0;
        }
    }

    public Card(CardTier tier, int damage) {
        Tier = tier;
        Damage = damage;
        effectsDelay = (int)Tier;
    }

    public int GetDamageForTurn() {
        effectsDelay--;
        return effectsDelay == 0 ? Damage  : 0;
    }
}
