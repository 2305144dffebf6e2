public static class ALVEREN
{
    public static readonly string PROGRAM_FILES_DIR = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
    // The desktop's install folder: where its platform assemblies, this one among them, are installed.
    public static readonly string DESKTOP_INSTALL_DIR = System.IO.Path.GetDirectoryName(typeof(ALVEREN).Assembly.Location);
    public static readonly string SHARED_DIR = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles), "Sage DALRONO");
}
