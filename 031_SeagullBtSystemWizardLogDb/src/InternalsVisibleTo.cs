[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.BtSystem.Setup.Tests")]
