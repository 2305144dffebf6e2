// The framework namespace the files use without importing it, and the short "Data." prefix some files
// give the framework's namespaces.
global using Sage.Data.Exchange.Model;
global using Data = Sage.Data;
