namespace Sage.Data.Tmail
{
	/// <summary>
    /// Summary description for TmailDA.
	/// </summary>
    public class TmailDA
	{
        public TmailDA()
		{
		}
    }
}
