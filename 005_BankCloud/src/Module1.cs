partial class Module1
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* pointer);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint size);

    /// <summary>
    /// Looks for a missing assembly as a .dll beside the executing assembly. It returns null when
    /// no such file exists or loading fails, so the runtime falls back to its normal failure for
    /// that load.
    /// </summary>
    public static System.Reflection.Assembly ResolveAssembly(System.ResolveEventArgs args)
    {
        string directoryName = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        string name = args.Name;
        int commaIndex = name.IndexOf(',');
        string partialAssemblyName;

        if (commaIndex >= 0)
        {
            partialAssemblyName = name.Remove(commaIndex);
        }
        else
        {
            partialAssemblyName = name;
        }

        // The simple name gets ".dll" appended, so the only candidate probed is
        // <directory>\Foo.dll. Other file extensions and subfolders are never tried.
        string assemblyPath = System.IO.Path.Combine(directoryName, partialAssemblyName + ".dll");

        if (System.IO.File.Exists(assemblyPath))
        {
            try
            {
                return System.Reflection.Assembly.LoadFile(assemblyPath);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        return null;
    }

    public static unsafe BankCloud.BankCloudAssemblyResolver* ConstructAssemblyResolver(BankCloud.BankCloudAssemblyResolver* resolver)
    {
        BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl* allocated = (BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl*)Module1.@new(4U);
        // Set only after construction returns, so the finally block can tell an exception in
        // ConstructResolverImpl apart from normal completion.
        bool constructed = false;

        BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl* ptr;

        try
        {
            if (allocated == null)
            {
                ptr = null;
            }
            else
            {
                ptr = ConstructResolverImpl(allocated);
            }

            constructed = true;
        }
        finally
        {
            // Frees the raw allocation only when ConstructResolverImpl threw. On success the
            // memory is owned through the resolver slot until DestroyAssemblyResolver runs.
            if (!constructed)
            {
                Module1.delete(allocated);
            }
        }

        *(int*)resolver = (int)ptr;
        return resolver;
    }

    /// <summary>
    /// Reverses ConstructAssemblyResolver by reading the implementation pointer back from the same
    /// first int slot of resolver.
    /// </summary>
    public static unsafe void DestroyAssemblyResolver(BankCloud.BankCloudAssemblyResolver* resolver)
    {
        BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl* ptr = (BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl*)(*(int*)resolver);

        if (ptr != null)
        {
            // The implementation is torn down before its memory goes back to delete. Zeroing the
            // slot afterwards makes a second call find null and do nothing.
            DestroyResolverImpl(ptr);
            Module1.delete(ptr);
            *(int*)resolver = 0;
        }
    }

    /// <summary>
    /// Each Convert method builds a new managed model and copies fields from a native struct at
    /// fixed byte offsets. Here the three strings sit 24 bytes apart, at 0, 24 and 48.
    /// </summary>
    public static unsafe Sage.BankingCloud.Client.Models.RuleCondition ConvertRuleCondition(BankCloud.RuleCondition* native)
    {
        Sage.BankingCloud.Client.Models.RuleCondition ruleCondition = new Sage.BankingCloud.Client.Models.RuleCondition();
        ruleCondition.ruleField = Module1.ToManagedString((std.ac*)native);
        ruleCondition.ruleOperation = Module1.ToManagedString((std.ac*)((nint)native + 24));
        ruleCondition.ruleCriteria = Module1.ToManagedString((std.ac*)((nint)native + 48));
        return ruleCondition;
    }

    public static unsafe Sage.BankingCloud.Client.Models.RuleAccountPosting ConvertRuleAccountPosting(BankCloud.RuleAccountPosting* native)
    {
        Sage.BankingCloud.Client.Models.RuleAccountPosting ruleAccountPosting = new Sage.BankingCloud.Client.Models.RuleAccountPosting();
        ruleAccountPosting.type = Module1.ToManagedString((std.ac*)native);
        ruleAccountPosting.code = Module1.ToManagedString((std.ac*)((nint)native + 24));
        return ruleAccountPosting;
    }

    public static unsafe Sage.BankingCloud.Client.Models.RuleAction ConvertRuleAction(BankCloud.RuleAction* native)
    {
        Sage.BankingCloud.Client.Models.RuleAction ruleAction = new Sage.BankingCloud.Client.Models.RuleAction();
        // The two doubles fill offsets 0 and 8, the narrative string starts at 16, and its 24
        // bytes end at 40, where the postings collection begins.
        ruleAction.splitAmount = *(double*)native;
        ruleAction.splitPercentage = *(double*)((nint)native + 8);
        ruleAction.accountantNarrative = Module1.ToManagedString((std.ac*)((nint)native + 16));
        ruleAction.accountsPostings = Module1.ConvertRuleAccountPostings((std.bo*)((nint)native + 40));
        return ruleAction;
    }

    public static unsafe Sage.BankingCloud.Client.Models.Rule ConvertRule(BankCloud.Rule* native)
    {
        Sage.BankingCloud.Client.Models.Rule rule = new Sage.BankingCloud.Client.Models.Rule();
        rule.ruleId = Module1.ToManagedString((std.ac*)native);
        rule.ruleName = Module1.ToManagedString((std.ac*)((nint)native + 24));
        rule.status = Module1.ToManagedString((std.ac*)((nint)native + 48));
        // Conditions start at 72, right after the third string (48 + 24). Actions start 12 bytes
        // later at 84, so the conditions collection spans 12 bytes.
        rule.ruleConditions = Module1.ConvertRuleConditions((std.an*)((nint)native + 72));
        rule.ruleActions = Module1.ConvertRuleActions((std.am*)((nint)native + 84));
        return rule;
    }

    public static unsafe Sage.BankingCloud.Client.Models.UserAccess ConvertUserAccess(BankCloud.UserAccess* native)
    {
        Sage.BankingCloud.Client.Models.UserAccess userAccess = new Sage.BankingCloud.Client.Models.UserAccess();
        userAccess.userId = Module1.ToManagedString((std.ac*)native);
        userAccess.accessLevel = Module1.ToManagedString((std.ac*)((nint)native + 24));
        userAccess.inheritedFrom = Module1.ToManagedString((std.ac*)((nint)native + 48));
        return userAccess;
    }

    public static unsafe Sage.BankingCloud.Client.Models.User ConvertUser(BankCloud.User* native)
    {
        Sage.BankingCloud.Client.Models.User user = new Sage.BankingCloud.Client.Models.User();
        user.userId = Module1.ToManagedString((std.ac*)native);
        user.emailAddress = Module1.ToManagedString((std.ac*)((nint)native + 24));
        user.identity = Module1.ToManagedString((std.ac*)((nint)native + 48));
        user.lastAccessedDate = Module1.ToManagedString((std.ac*)((nint)native + 72));
        user.accessLevel = Module1.ToManagedString((std.ac*)((nint)native + 96));
        return user;
    }

    public static unsafe Sage.BankingCloud.Client.Models.Company ConvertCompany(BankCloud.Company* native)
    {
        Sage.BankingCloud.Client.Models.Company company = new Sage.BankingCloud.Client.Models.Company();
        // The first 24 bytes of the native company are not read. The users and bank-account
        // collections take 12 bytes each (24 and 36) before the strings start at 48.
        company.users = Module1.ConvertUsers((std.ao*)((nint)native + 24));
        company.bankAccounts = Module1.ConvertBankAccounts((std.ap*)((nint)native + 36));
        company.name = Module1.ToManagedString((std.ac*)((nint)native + 48));
        company.postalCode = Module1.ToManagedString((std.ac*)((nint)native + 72));
        company.vatNumber = Module1.ToManagedString((std.ac*)((nint)native + 96));
        company.standardIndustrialCode = Module1.ToManagedString((std.ac*)((nint)native + 120));
        company.companyId = Module1.ToManagedString((std.ac*)((nint)native + 144));
        return company;
    }

    public static unsafe Sage.BankingCloud.Client.Models.Organisation ConvertOrganisation(BankCloud.Organisation* native)
    {
        Sage.BankingCloud.Client.Models.Organisation organisation = new Sage.BankingCloud.Client.Models.Organisation();
        organisation.organisationId = Module1.ToManagedString((std.ac*)native);
        // The token is the only field read through ToManagedWideString; every other text field
        // uses ToManagedString.
        organisation.token = Module1.ToManagedWideString((std.ag*)((nint)native + 24));
        organisation.companies = Module1.ConvertCompanies((std.ap*)((nint)native + 48));
        organisation.users = Module1.ConvertUsers((std.ao*)((nint)native + 60));
        organisation.bankAccounts = Module1.ConvertBankAccounts((std.ap*)((nint)native + 72));
        // The embedded user covers five 24-byte strings, 120 bytes in all, so the company begins
        // at 84 + 120 = 204.
        organisation.user = Module1.ConvertUser((BankCloud.User*)((nint)native + 84));
        organisation.company = Module1.ConvertCompany((BankCloud.Company*)((nint)native + 204));
        // The embedded company ends at 144 + 24 = 168 bytes from its start, which places crmId at
        // 204 + 168 = 372.
        organisation.crmId = Module1.ToManagedString((std.ac*)((nint)native + 372));
        return organisation;
    }

    public static unsafe Sage.BankingCloud.Client.Models.BankTransactionAccountsPosting ConvertBankTransactionAccountsPosting(BankCloud.BankTransactionAccountsPosting* native)
    {
        Sage.BankingCloud.Client.Models.BankTransactionAccountsPosting bankTransactionAccountsPosting = new Sage.BankingCloud.Client.Models.BankTransactionAccountsPosting();
        bankTransactionAccountsPosting.accountantNarrative = Module1.ToManagedString((std.ac*)native);
        bankTransactionAccountsPosting.createdBy = Module1.ToManagedString((std.ac*)((nint)native + 24));
        bankTransactionAccountsPosting.postingInstructions = Module1.ConvertAlternateStatements((std.bq*)((nint)native + 48));
        // Convert.ToDecimal rounds the double to at most 15 significant digits. It throws
        // OverflowException for NaN, infinity or magnitudes beyond decimal's range.
        bankTransactionAccountsPosting.taxAmount = System.Convert.ToDecimal(*(double*)((nint)native + 64));
        bankTransactionAccountsPosting.netAmount = System.Convert.ToDecimal(*(double*)((nint)native + 72));
        return bankTransactionAccountsPosting;
    }

    public static string ReadReferenceDataLocation()
    {
        // OpenSubKey without a writable flag opens the HKLM key read-only. It returns null when
        // the key is absent.
        Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Sage\\Line 50");
        // Stays empty when the key or the value is missing, so callers get "" rather than null.
        string referencedataodbc = string.Empty;

        if (registryKey != null)
        {
            object value = registryKey.GetValue("sg50svc_bankcloud_referencedatalocation");

            if (value != null)
            {
                // ToString accepts any value kind, so a DWORD is returned as its decimal text.
                referencedataodbc = value.ToString();
            }

            registryKey.Close();
        }

        return referencedataodbc;
    }

    /// <summary>
    /// Skips the copy when target and source are the same object, which would otherwise copy a
    /// string onto itself. It passes start 0 and the largest uint count, and returns target so
    /// calls can be chained.
    /// </summary>
    public static unsafe std.ac* AssignString(std.ac* target, std.ac* source)
    {
        if (target != source)
        {
            Module1.AssignStringRange(target, source, 0U, uint.MaxValue);
        }

        return target;
    }

    /// <summary>
    /// The error text is written to the string at offset 0 of the connection, which holds the
    /// connection's error message.
    /// </summary>
    public static unsafe void SetConnectionError(BankCloud.BankCloudODBCConnect* connection, std.ac* error)
    {
        Module1.AssignString((std.ac*)connection, error);
    }

    /// <summary>
    /// The bool is marshalled as a single byte for native callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool ReadRepeatTransactions()
    {
        Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Sage\\Line 50");
        bool repeatTransactions = false;

        if (registryKey != null)
        {
            object value = registryKey.GetValue("sg50svc_bankcloud_repeattransactions");

            // Only a DWORD counts. A string value "1" or a QWORD 1 leaves the result false, and
            // the kind check also keeps the (int) unboxing from failing.
            if (value != null && registryKey.GetValueKind("sg50svc_bankcloud_repeattransactions") == Microsoft.Win32.RegistryValueKind.DWord)
            {
                // Any non-zero DWORD, such as 1 or 5, reads as true.
                repeatTransactions = (int)value != 0;
            }

            registryKey.Close();
        }

        return repeatTransactions;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool ReadLocalTransactions()
    {
        Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Sage\\Line 50");
        bool localTransactions = false;

        if (registryKey != null)
        {
            // Same rule as the repeat-transactions setting. A missing key, a missing value, a
            // non-DWORD kind or a DWORD of 0 all yield false.
            object value = registryKey.GetValue("sg50svc_bankcloud_localtransactions");

            if (value != null && registryKey.GetValueKind("sg50svc_bankcloud_localtransactions") == Microsoft.Win32.RegistryValueKind.DWord)
            {
                localTransactions = (int)value != 0;
            }

            // The key is closed only on the path where it was opened. Both flag readers and the
            // location reader follow the same open, read, close order.
            registryKey.Close();
        }

        return localTransactions;
    }
}
