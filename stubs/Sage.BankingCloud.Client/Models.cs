// Stand-in for the banking-cloud client library's models (Sage.BankingCloud.Client.Models): data types only,
// with the members the parts read and write.
using System.Collections.Generic;

namespace Sage.BankingCloud.Client.Models
{
    public class RuleCondition { public string ruleField; public string ruleOperation; public string ruleCriteria; }
    public class RuleAccountPosting { public string type; public string code; }
    public class RuleAction
    {
        public double splitAmount;
        public double splitPercentage;
        public string accountantNarrative;
        public List<RuleAccountPosting> accountsPostings;
    }
    public class Rule
    {
        public string ruleId;
        public string ruleName;
        public string status;
        public List<RuleCondition> ruleConditions;
        public List<RuleAction> ruleActions;
    }
    public class UserAccess { public string userId; public string accessLevel; public string inheritedFrom; }
    public class User { public string userId; public string emailAddress; public string identity; public string lastAccessedDate; public string accessLevel; }
    public class BankAccount { }
    public class Company
    {
        public List<User> users;
        public List<BankAccount> bankAccounts;
        public string name;
        public string postalCode;
        public string vatNumber;
        public string standardIndustrialCode;
        public string companyId;
    }
    public class Organisation
    {
        public string organisationId;
        public string token;
        public List<Company> companies;
        public List<User> users;
        public List<BankAccount> bankAccounts;
        public User user;
        public Company company;
        public string crmId;
    }
    public class PostingInstruction { }
    public class BankTransactionAccountsPosting
    {
        public string accountantNarrative;
        public string createdBy;
        public List<PostingInstruction> postingInstructions;
        public decimal taxAmount;
        public decimal netAmount;
    }
    public class BankTransaction { public int transactionId; }
}
