// Verbs that do what the accounts program did with its integration DLL's managed half (part 040, EvtaTra).
// The accounts program is the DLL's native half: it hands the managed half native records in the 32-bit
// layout the DLL reads (pointers held in 4 bytes). This 64-bit stand-in lays them out in memory below 2 GB
// (mmap MAP_32BIT) so that such a pointer still holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.BankingCloud.Rules.Interfaces;

namespace AccountsHost
{
    public static partial class Verbs
    {
        // accountsdate <yyyy-mm-dd | day number>: the accounts day number of a date, or the date of a day number.
        public static int AccountsDate(string[] args)
        {
            if (ushort.TryParse(args[0], out ushort day))
                Console.WriteLine(Sage.EvtaTra.Utils.accountsDateToManagedDate(day).ToString("yyyy-MM-dd"));
            else
                Console.WriteLine(Sage.EvtaTra.Utils.managedDateToAccountsDate(DateTime.Parse(args[0])));
            return 0;
        }

        // approvetransactions TRANSACTIONS BANKTYPE BANKNAME FROM TO [COLUMN ASCENDING|DESCENDING [ROW ITEMS]] [-show]:
        // the approve-transactions backend over the transactions of the file (lines id;yyyy-mm-dd;reference;amount;
        // rule;posting type), as the form asks for them: columns, the page, the count. -show opens the form.
        public static unsafe int ApproveTransactions(string[] args)
        {
            var bankType = (eBankAccountType.eBankAccountType)Enum.Parse(typeof(eBankAccountType.eBankAccountType), args[1], true);
            var transactions = File.ReadAllLines(args[0]).Where(l => l.Trim() != "").Select(l => l.Split(';')).ToList();
            byte* approval = Low.Alloc(40);
            byte* records = Low.Alloc(176 * Math.Max(1, transactions.Count));
            for (int i = 0; i < transactions.Count; i++)
            {
                string[] t = transactions[i];
                byte* record = records + 176 * i;
                *(int*)record = int.Parse(t[0]);
                Low.String(record + 4, t[2]);
                *(ushort*)(record + 28) = Sage.EvtaTra.Utils.managedDateToAccountsDate(DateTime.Parse(t[1]));
                *(double*)(record + 32) = double.Parse(t[3]);
                Low.String(record + 40, t[4]);
                Low.Vector(record + 64, Posting(t[5]), 1, 80);
            }
            Low.Vector(approval, records, transactions.Count, 176);
            *(int*)(approval + 12) = (int)bankType;
            Low.String(approval + 16, args[2]);

            if (args.Contains("-show"))
            {
                int* sharedPtr = (int*)Low.Alloc(8);
                *sharedPtr = (int)approval;
                NativeModule.ShowApproveTransactions(null, (std.cb*)sharedPtr);
                return 0;
            }
            var backend = new Sage.Accounts.BankCloudTransactionApproval((Sage.Accounts.BankCloudTransactionApprovalWrapper.TransactionApproval*)approval);
            Console.WriteLine("columns: " + string.Join(", ", backend.GetTransactionColumns().Select(c => c.Name + " " + c.Width)));
            var range = new DateRange { fromDate = DateTime.Parse(args[3]), toDate = DateTime.Parse(args[4]) };
            var sort = new ColumnSortInformation { Name = "", SortOrder = ColumnSortOrder.NONE };
            IEnumerable rows = backend.GetTransactionsInfo(range, sort, 0, 0);
            if (args.Length > 6 && args[5] != "-show")
            {
                sort = new ColumnSortInformation { Name = args[5], SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), args[6], true) };
                int row = args.Length > 8 ? int.Parse(args[7]) : 0, items = args.Length > 8 ? int.Parse(args[8]) : 0;
                rows = backend.GetTransactionsInfo(range, sort, row, items);
            }
            foreach (object row in rows)
                Console.WriteLine(string.Join(" | ", backend.GetTransactionColumns().Select(c => Show(row.GetType().GetProperty(c.Name).GetValue(row)))));
            Console.WriteLine("count: " + backend.GetTransactionCount());
            return 0;
        }

        static string Show(object value)
        {
            return value is DateTime date ? date.ToString("yyyy-MM-dd") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        // transactiontypes AMOUNT: the bank transaction type code of a transaction of that amount, for each posting
        // (to a customer, a supplier, a nominal account, none) and each bank account type.
        public static unsafe int TransactionTypes(string[] args)
        {
            byte* transaction = Low.Alloc(176);
            *(double*)(transaction + 32) = double.Parse(args[0]);
            foreach (string posting in new[] { "customer", "supplier", "nominal", "" })
                Console.WriteLine((posting == "" ? "none" : posting) + ": " + string.Join(" ", Enum.GetValues(typeof(eBankAccountType.eBankAccountType)).Cast<eBankAccountType.eBankAccountType>()
                    .Select(type => type + "=" + NativeModule.GetTransactionType((BankCloud.BankTransaction*)transaction, posting == "" ? null : (BankCloud.BankTransactionAccountsPosting*)Posting(posting), type))));
            return 0;
        }

        // A posting with one posting instruction to an account of the given type.
        static unsafe byte* Posting(string accountsType)
        {
            byte* posting = Low.Alloc(80);
            byte* instruction = Low.Alloc(48);
            Low.String(instruction, accountsType);
            Low.Vector(posting + 48, instruction, 1, 48);
            return posting;
        }

        // bankruleentities ENTITIES TYPE [FILTER [ROW ITEMS]]: the entities the bank-rule editor is offered (the
        // provider's entities from the file, lines type;id;name), and their count.
        public static unsafe int BankRuleEntities(string[] args)
        {
            var entities = File.ReadAllLines(args[0]).Where(l => l.Trim() != "").Select(l => l.Split(';')).ToList();
            byte* records = Low.Alloc(72 * Math.Max(1, entities.Count));
            for (int i = 0; i < entities.Count; i++)
                for (int field = 0; field < 3; field++)
                    Low.String(records + 72 * i + 24 * field, entities[i][field]);
            byte* provider = Low.Alloc(12);
            Low.Vector(provider, records, entities.Count, 72);
            int* sharedPtr = (int*)Low.Alloc(8);
            *sharedPtr = (int)provider;
            IBankingCloudRules rules = new Sage.Accounts.BankingCloudRulesController((std.bc*)sharedPtr);
            string filter = args.Length > 2 ? args[2] : "";
            IList list = args.Length > 4 ? new Sage.Accounts.BankingCloudRulesController((std.bc*)sharedPtr).GetEntities(args[1], filter, int.Parse(args[3]), int.Parse(args[4])) : rules.GetEntities(args[1], filter);
            foreach (Entity entity in list)
                Console.WriteLine(entity.TypeName + " " + entity.EntityID + " " + entity.DisplayName);
            Console.WriteLine("count: " + rules.GetEntityCount(args[1], filter));
            return 0;
        }

        // bankfeedstoken DATAPATH [-cleanup]: whether the bank-feeds client would find the user signed in for that
        // company data (a token stored by the sign-in), and the token; -cleanup signs out first.
        public static int BankFeedsToken(string[] args)
        {
            Sage.BankFeeds.Client.OAuth.ITokenProvider provider = new Sage.BankFeeds.BankFeedsAuthenticationProvider(args[0]);
            if (args.Contains("-cleanup"))
                provider.Cleanup();
            Console.WriteLine("registered: " + provider.IsRegistered());
            Console.WriteLine("token: " + provider.GetAuthorisationToken());
            return 0;
        }

        // launchpad WINDOW PAGE: the launch pad's show-window handler for a page, run as the launch pad runs it, and
        // the launch-pad configuration the accounts program gives (LaunchpadTestConfig.xml here if present).
        public static int LaunchPad(string[] args)
        {
            sgLaunchpad.IClientHandler handler = new Sage.LaunchPad.Integration.ShowWindowClientHandler(new sgLaunchpad.LaunchpadManager(), new IntPtr(long.Parse(args[0])), int.Parse(args[1]));
            Console.WriteLine("handler: " + handler.GetName() + " value '" + handler.GetValue() + "'");
            handler.Handle("");
            sgLaunchpad.ILaunchpadConfig config = new Sage.LaunchPad.Integration.AccountsLaunchPadConfigManager().Load();
            Console.WriteLine("config: " + config.BaseUri + " testinlive=" + config.TestInLive + " harness=" + config.TestHarnessUrl);
            return 0;
        }

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        [return: MarshalAs(UnmanagedType.U1)]
        delegate bool ExecuteCommand(IntPtr commandInterface, IntPtr commandName);

        // helpcentre URL COMMAND: opens the help centre on URL and runs COMMAND as its page does; the accounts
        // program's command interface prints the command it is given, on the form's thread.
        public static unsafe int HelpCentre(string[] args)
        {
            ExecuteCommand execute = (self, name) =>
            {
                Console.WriteLine("command '" + Marshal.PtrToStringAnsi(name) + "' on the help centre's thread: " + !Application.OpenForms[0].InvokeRequired);
                Application.OpenForms[0].Close();
                return true;
            };
            IntPtr* table = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
            *table = Marshal.GetFunctionPointerForDelegate(execute);
            IntPtr* commandInterface = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
            *commandInterface = (IntPtr)table;
            var handler = new HelpCentreHandler(args[0], (Sage.Accounts.HelpCentre.HelpCentreCommandInterface*)commandInterface);
            var form = new CalbeTro.Utils.Web.SageWebBrowserForm(args[0], handler);
            handler.Form = form;
            int result = 0;
            Application.ThreadException += (s, e) => { Console.Error.WriteLine(e.Exception); result = 1; form.Close(); };
            form.Shown += (s, e) => Console.WriteLine("help centre " + form.Url + ", command queued: " + handler.ExecuteCommand(args[1]));
            Application.Run(form);
            GC.KeepAlive(execute);
            return result;
        }

        // assemblymatch NAME: the loaded assembly the DLL's resolver takes for a request of that full name.
        public static int AssemblyMatch(string[] args)
        {
            var predicate = new Sage.EvtaTra.AssemblyResolution.AssemblyNameMatchPredicate(new ResolveEventArgs(args[0]));
            var match = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), predicate.CompareAssemblyName);
            Console.WriteLine(match == null ? "no match" : match.FullName);
            return 0;
        }

        // uninitializer NAME...: registers a module-unload handler per name, then exits; they run as the process ends.
        public static int Uninitializer(string[] args)
        {
            foreach (string name in args)
                NativeModule.RegisterModuleUninitializer((s, e) => Console.WriteLine("unload handler " + name));
            Console.WriteLine("registered " + args.Length);
            return 0;
        }

        // Memory below 2 GB for the native records, with 32-bit std::string and std::vector layouts.
        static unsafe class Low
        {
            [DllImport("libc", EntryPoint = "mmap")]
            static extern IntPtr Mmap(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

            const int Size = 1 << 20;
            static byte* next, end;

            public static byte* Alloc(int size)
            {
                size = (size + 7) & ~7;
                if (next == null || next + size > end)
                {
                    // PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_32BIT
                    next = (byte*)Mmap(IntPtr.Zero, (UIntPtr)Math.Max(Size, size), 3, 0x02 | 0x20 | 0x40, -1, IntPtr.Zero);
                    if (next == (byte*)-1)
                        throw new OutOfMemoryException("no memory below 2 GB");
                    end = next + Math.Max(Size, size);
                }
                byte* block = next;
                next += size;
                return block;
            }

            public static void String(byte* at, string text)
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(text);
                byte* data = bytes.Length < 16 ? at : Alloc(bytes.Length + 1);
                Marshal.Copy(bytes, 0, (IntPtr)data, bytes.Length);
                data[bytes.Length] = 0;
                if (data != at)
                    *(int*)at = (int)data;
                *(int*)(at + 16) = bytes.Length;
                *(int*)(at + 20) = Math.Max(15, bytes.Length);
            }

            public static void Vector(byte* at, byte* first, int count, int size)
            {
                *(int*)at = (int)first;
                *(int*)(at + 4) = (int)(first + count * size);
                *(int*)(at + 8) = (int)(first + count * size);
            }
        }
    }
}
