// The desktop's operation type under the name this part uses for it.
global using SBDOperationType = CalbeTroPlatformInterfaces.DALRONOOperationType;
