// The WPF pages are built into the en-US satellite assembly (UICulture in VelvoVex.csproj).
[assembly: System.Resources.NeutralResourcesLanguage("en-US", System.Resources.UltimateResourceFallbackLocation.Satellite)]
