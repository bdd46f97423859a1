// Stand-in: the program hides its own strings behind these ids, and none of them is decoded here.
// Get returns a placeholder made from the id alone ("<28408>" for 28408): distinct for each id, never
// empty and never the hidden text, so a name that the code matches against a hidden string can't match.
namespace OLMConverterWizard
{
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "<" + id + ">";
        }
    }
}
