// Stand-in for VelvoVex's StringLookup, the table of hidden strings that the tree does not hold.
// Nothing is decoded: every id gives back no text.
namespace VelvoVex
{
    public static class StringLookup
    {
        public static string GetString(int id)
        {
            return string.Empty;
        }
    }
}
