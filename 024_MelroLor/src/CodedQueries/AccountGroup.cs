/*
 * Exposes the account group query with its chartOfAccountsId and parentAccountGroupId values
 * passed through an ID sanitizer.
 */
using MelroLor.CodedQueries.Sanitizers;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
  public class AccountGroup : SanitizationQuery
  {
    public AccountGroup() : base(new AccountGroupCoded(), new IdSanitizer(AccountGroupCoded.IdProperties))
    {
    }
  }
}
