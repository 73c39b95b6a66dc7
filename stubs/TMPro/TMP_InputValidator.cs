// Stand-in for TextMeshPro's input validator base class; the game's validators derive from it.
namespace TMPro
{
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
