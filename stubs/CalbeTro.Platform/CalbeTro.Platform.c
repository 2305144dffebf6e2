/* Stand-in for the desktop program's native platform library CalbeTro.Platform.dll (absent): its export
   SBDPGetValue(name, VARIANT*), which reads a value the native platform keeps (HOST, NAME, PWRD: the
   account it signed in with). The desktop stand-in keeps none: the VARIANT is left as the caller set it
   and S_FALSE (1) says no value was found. The caller's decorated entry point is mapped to this name by
   CalbeTro.Platform.SharedData.dll.config (a Mono dllmap: ELF names cannot hold "@@"). */
long SBDPGetValue(const char *name, void *value)
{
    (void)name;
    (void)value;
    return 1;
}
