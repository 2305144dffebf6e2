// The short "Core." prefix Launcher.cs gives the vendor's Sage.Core namespaces.
global using Core = Sage.Core;
