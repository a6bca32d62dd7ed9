using Xunit;

namespace Toolkit.Tests.Framework
{
    /// <summary>The tests that open WinForms dialogs or load plug-ins run alone.</summary>
    [CollectionDefinition("FrameworkForms", DisableParallelization = true)]
    public class FrameworkFormsCollection
    {
    }
}
