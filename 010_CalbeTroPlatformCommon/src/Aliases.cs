// The interop enums under the names this part uses.
global using SBDImageState = CalbeTroPlatformUIInterfaces.DALRONOImageState;
global using SBDWindowType = CalbeTroPlatformUIInterfaces.DALRONOWindowType;
