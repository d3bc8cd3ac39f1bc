namespace Seagull.Librarian.Core
{
    public static class Identity
    {
        public static class Product
        {
            public const string Name = "Librarian";
            // Version written into exported workflow files.
            public const string WorkflowSettingsVersion = "1.0";
        }
    }

    public static class Constants
    {
        public const string VaultPrefix = "librarian:";
        // The root folder; its children are VaultRootString + name.
        public const string VaultRootString = VaultPrefix + "//";
    }
}
