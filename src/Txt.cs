/*
 * Keeps one string constant for the program's shared text.
 */
namespace DJVUMigrator
{
    internal static class Txt
    {
        public const string cTitle_Message = "DJVU Migrator";
    }
}
