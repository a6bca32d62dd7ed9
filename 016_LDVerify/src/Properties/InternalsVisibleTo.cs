using System.Runtime.CompilerServices;

// The Modbus register tables are created inside the assembly; the tests reach them directly.
[assembly: InternalsVisibleTo("Toolkit.Tests")]
