/*
 * Survey lifecycle states; only New, or Deferred once its prompt time passes, can be shown.
 */
namespace Sage.Accounts.InProductSurvey
{
    public enum SurveyState
    {
        New,
        Deferred,
        Ignored,
        Completed
    }
}
