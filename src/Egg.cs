/// <summary>
/// The egg characters; each name is also the tag of that egg's GameObject. All stands for every
/// egg at once.
/// </summary>
public enum Egg
{
    Bob,
    Clark,
    Dave,
    Frank,
    Lucy,
    Sammy,
    Valentine,
    Willow,
    August,
    Rudolph,
    Toby,
    All
}
