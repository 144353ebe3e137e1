using System.Reflection;
using System.Runtime.CompilerServices;
using LanveTec.ENFramework;

// The assembly information is taken from AssemblyVersion.
[assembly: AssemblyTitle("LanveTec.ENMarket.InventoryIntegration")]
[assembly: AssemblyDescription(AssemblyVersion.AssemblyDescription)]
[assembly: AssemblyConfiguration(AssemblyVersion.AssemblyConfiguration)]
[assembly: AssemblyCompany(AssemblyVersion.AssemblyCompany)]
[assembly: AssemblyProduct(AssemblyVersion.AssemblyProduct)]
[assembly: AssemblyCopyright(AssemblyVersion.AssemblyCopyright)]
[assembly: AssemblyTrademark(AssemblyVersion.AssemblyTrademark)]
[assembly: AssemblyCulture(AssemblyVersion.AssemblyCulture)]
[assembly: AssemblyVersion(AssemblyVersion.Version)]
[assembly: AssemblyFileVersion(AssemblyVersion.FileVersion)]
[assembly: AssemblyInformationalVersion(AssemblyVersion.Version)]
[assembly: InternalsVisibleTo("InventoryIntegration.Tests")]
