namespace DJVUMigrator.Embedded
{
    internal static class UiMessages
    {
        /// <summary>
        /// Text for the user, kept as a constant apart from the form code.
        /// </summary>
        public const string error_only_one_folder = "Please drop only one folder.";
    }
}
