/// <summary>
/// Eight character kinds with explicit values 0 through 7.
/// </summary>
public enum CharType
{
    Champoin = 0, Richer = 1, Sparta = 2, Leon = 3,
    LeeSoonShin = 4, Magician = 5, Ironman = 6, Robot = 7
}
