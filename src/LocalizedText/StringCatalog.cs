// Stand-in for the program's hidden string table, which is not decoded: every id answers a
// marker made from the id alone.
namespace LocalizedText
{
    internal static class StringCatalog
    {
        internal static string GetString(int id)
        {
            return "#" + id;
        }
    }
}
