using System.Runtime.CompilerServices;

// The watch list lookups are internal; the tests reach them directly.
[assembly: InternalsVisibleTo("Toolkit.Tests")]
