// Stand-in for the accounts program's import wizard (part 017): it makes the import data mapper by its ProgID
// and calls it as the wizard did, a step per option, printing what the mapper gives back.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CalbeTro.ImportDataMapper;
using MelvoMex;

namespace AccountsHost
{
    public static partial class Verbs
    {
        /// <summary>The mapper the wizard makes by ProgID (no COM activation under Mono: the class carrying it).</summary>
        static IImportMapper2 CreateImportMapper()
        {
            Type type = typeof(ImportMapper).Assembly.GetTypes().First(t =>
                t.GetCustomAttribute<ProgIdAttribute>()?.Value == DALRONO_PRGID.CalbeTroImportDataMapper_ImportMapper);
            return (IImportMapper2)Activator.CreateInstance(type);
        }

        /// <summary>importsheets WORKBOOK: lists a workbook's sheets, numbered as importmap -sheet takes them.</summary>
        public static int ImportSheets(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: importsheets WORKBOOK.xls|.xlsx");
                return 2;
            }
            IImportMapper2 mapper = CreateImportMapper();
            IExcelWorkSheets sheets = mapper.GetExcelFileServices().GetSheets(args[0]);
            mapper.ReleaseInterfaces();
            if (sheets == null)
            {
                Console.Error.WriteLine("no sheets could be read from " + args[0]);
                return 1;
            }
            for (int i = 0; i < sheets.Count; i++)
            {
                sheets.MoveTo(i);
                Console.WriteLine((sheets.Index + 1) + " " + sheets.Title);
            }
            return 0;
        }

        /// <summary>
        /// importmap TEMPLATE.xml SOURCE OUTPUT.csv [-noheaders] [-sheet N] [-transformation] [-loadmap MAP]
        /// [-set DESTINATION=SOURCECOLUMN]... [-savemap MAP]: maps SOURCE (.csv, .xls, .xlsx) onto the template
        /// and writes OUTPUT, printing the input columns and the map used.
        /// </summary>
        public static int ImportMap(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: importmap TEMPLATE.xml SOURCE OUTPUT.csv [-noheaders] [-sheet N] [-transformation] [-loadmap MAP] [-set DESTINATION=SOURCECOLUMN]... [-savemap MAP]");
                return 2;
            }
            string template = args[0], source = args[1], output = args[2];
            bool headers = !args.Contains("-noheaders");
            string Option(string name)
            {
                int at = Array.IndexOf(args, name);
                return at > 2 && at + 1 < args.Length ? args[at + 1] : null;
            }

            IImportMapper2 mapper = CreateImportMapper();
            if (Option("-sheet") != null)
                mapper.GetExcelFileServices().SelectSheet(source, int.Parse(Option("-sheet")));
            mapper.LoadTemplate(template);
            if (args.Contains("-transformation"))
                mapper.LoadTransformation();
            if (Option("-loadmap") != null)
            {
                mapper.LoadInputColumnList(source, headers);
                if (!mapper.LoadMap(Option("-loadmap")))
                    Console.Error.WriteLine("the map could not be read: " + Option("-loadmap"));
            }
            mapper.BuildMap(source, headers);

            IImportMappings2 mappings = mapper.GetMappings2();
            for (int at = 3; at < args.Length - 1; at++)
            {
                if (args[at] != "-set")
                    continue;
                string[] pair = args[at + 1].Split(new[] { '=' }, 2);
                for (int i = 0; i < mappings.Count; i++)
                {
                    mappings.MoveTo(i);
                    if (mappings.DestinationField == pair[0])
                        mappings.SourceField = pair[1];
                }
            }

            IInputColumns columns = mapper.GetInputColumns();
            var headings = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                columns.MoveTo(i);
                headings[i] = columns.ColumnHeading;
            }
            Console.WriteLine("columns: " + string.Join(", ", headings));
            for (int i = 0; i < mappings.Count; i++)
            {
                mappings.MoveTo(i);
                Console.WriteLine(mappings.DestinationField + " <- " + (mappings.SourceField ?? "")
                    + (mappings.TransformationField != null ? " (transformation " + mappings.TransformationField + ")" : "")
                    + (mappings.FieldRequired ? " required" : ""));
            }

            mapper.MapSourceToDestination(source, output, headers);
            Console.WriteLine("wrote " + output);
            if (Option("-savemap") != null && mapper.SaveMap(Option("-savemap")))
                Console.WriteLine("saved map " + Option("-savemap"));
            mapper.ReleaseInterfaces();
            return 0;
        }
    }
}
