[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.BtSystem.Support.Tests")]
