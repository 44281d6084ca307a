using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Obveza.VisualEnergy4.Definitions.Licencing;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("Common Data Structure")]
[assembly: AssemblyDescription("This assembly contains all data structures that are used in the energy suite.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Vendor GmbH")]
[assembly: AssemblyProduct("Obveza.VisualEnergy4.Definitions.DataStructures")]
[assembly: AssemblyCopyright("Copyright © Example Vendor 2003-2013")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
// Clean Code Analysis Startup Profile
[assembly: CleanCodeStartupProfile(Obveza.VisualEnergy4.Definitions.Licencing.CleanCodeStartupProfile.VeProdukt)]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("32bd1584-ba80-40d4-b07c-6bf3eb3806e4")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
// You can specify all the values or you can default the Revision and Build Numbers 
// by using the '*' as shown below:

[assembly: AssemblyVersion("5.0.14.*")]
