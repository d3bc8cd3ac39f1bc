using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Encryptor.Tests")]
