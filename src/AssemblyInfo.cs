using System.Reflection;

[assembly: AssemblyTitle("AE Analytics Connector")]
[assembly: AssemblyDescription("AE Analytics Connector for Google Analytics")]
[assembly: AssemblyProduct("AE Analytics Connector for Google Analytics")]
[assembly: AssemblyCompany("Northwind Works")]
[assembly: AssemblyVersion("1.5.1.0")]
[assembly: AssemblyFileVersion("1.5.1.0")]
[assembly: AssemblyTrademark("0000000000000111")]
[assembly: AssemblyCopyright("Copyright © Northwind Works 2012")]
[assembly: AssemblyConfiguration("15.0.0")]
[assembly: AssemblyInformationalVersion("1.2.1.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("belveVia.Tests")]
