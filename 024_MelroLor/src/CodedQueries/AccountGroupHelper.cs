/*
 * Builds identifier strings for account groups and accounts, optionally passing them through
 * IdSanitizer before returning. Group ids join the item type, chart of accounts id and local id
 * into one parenthesized triple.
 */
using MelroLor.CodedQueries.Sanitizers;

namespace MelroLor.CodedQueries
{
    class AccountGroupHelper
    {
        public enum ItemType
        {
            Parent, 
            Child
        }

        /// <summary>
        /// For example Child, "2" and "15" give "(Child,2,15)", which is returned as is when
        /// sanitizeId is false and otherwise replaced by the sanitizer's result cast to string.
        /// </summary>
        public static string CreateAccountGroupId(ItemType itemType, string chartOfAccountsId, string id, bool sanitizeId)
        {
            var fullId = string.Format("({0},{1},{2})", itemType.ToString(), chartOfAccountsId, id);

            if (!sanitizeId)
            {
                return fullId;
            }

            var sanitizer = new IdSanitizer();
            var sanitizedId = sanitizer.SanitizeProperty(fullId);
            
            return (string)sanitizedId;
        }

        /// <summary>
        /// With sanitizeId false the id comes back unchanged, null included.
        /// </summary>
        public static string CreateAccountId(string id, bool sanitizeId)
        {
            if (!sanitizeId)
            {
                return id;
            }

            var sanitizer = new IdSanitizer();
            var sanitizedId = sanitizer.SanitizeProperty(id);
            
            return (string)sanitizedId;
        }
    }
}
