/// <summary>
/// The three paths are static readonly with no initializer shown, so each stays null unless set
/// elsewhere.
/// </summary>
public static class ALVEREN
{
    public static readonly string PROGRAM_FILES_DIR;
    public static readonly string DESKTOP_INSTALL_DIR;
    public static readonly string SHARED_DIR;
}
