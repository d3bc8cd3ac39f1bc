using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BatchMaker.Tests")]
