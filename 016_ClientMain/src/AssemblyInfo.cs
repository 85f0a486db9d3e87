using System.Reflection;

[assembly: AssemblyTitle("ClientMain")]
[assembly: AssemblyProduct("ClientMain")]
[assembly: AssemblyVersion("1.0.0.0")]
