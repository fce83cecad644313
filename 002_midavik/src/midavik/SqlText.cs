/*
 * Doubles each double quote so a value can sit inside a double-quoted SQL string; null stays null.
 */
namespace midavik
{
    internal static class SqlText
    {
        public static string Escape(string value)
        {
            return value == null ? null : value.Replace("\"", "\"\"");
        }
    }
}
