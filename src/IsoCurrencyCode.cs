/// <summary>
/// Currencies a product can have a listed price in: Europe is EUR, UnitedStates is USD and
/// UnitedKingdom is GBP.
/// </summary>
public enum IsoCurrencyCode
{
    Europe,
    UnitedStates,
    UnitedKingdom
}
