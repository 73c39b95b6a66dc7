/// <summary>
/// Abstract base for egg behaviour types; it declares no members.
/// </summary>
public abstract class BaseEggBehaviour {
}
