// Both CalbeTro.Platform.Common and CalbeTro.Platform.DotNet hold an Attributes and an Application: this
// part means the attribute dictionary and the WinForms application.
global using Attributes = CalbeTro.Platform.Common.Attributes;
global using Application = System.Windows.Forms.Application;
