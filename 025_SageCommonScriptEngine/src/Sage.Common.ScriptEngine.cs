/*
 * Gathers Visual Basic source fragments and assembly references, then compiles them in memory and
 * calls a named method by reflection. AddCode fills a shared source buffer and AddReference adds
 * to the compiler parameters. Run compiles whatever has been gathered, keeps the first compiler
 * error on failure, and then empties the buffer, so code must be added again before each run. The
 * exception type carries a CompilerError and exposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Text.RegularExpressions;

namespace Sage.Common.ScriptEngine {
    //
    // Mock up of simple subset of old VSA api

    public class SageCodeCompilerEngine : IDisposable
    {
        CodeDomProvider provider;
        CompilerParameters compilerParams;
        CompilerResults res;

        // old scope
        StringBuilder sourceCode;

        // list of assemblies loaded on the scope
        List<String> asmList;

        CompilerError _err;
        

        public SageCodeCompilerEngine()
        {
            provider = CodeDomProvider.CreateProvider("VisualBasic");

            compilerParams = new CompilerParameters();
            compilerParams.GenerateInMemory = true;

            sourceCode = new StringBuilder();

            asmList = new List<String>();

        }

        public CompilerError Error
        {
            get { return _err; }
            set { _err = value;  }
        }

        //
        // from IVsaScriptScope

        // moves import lines to the top of the collected source
        public void AddCode(String name, String code)
        {            
            // Only a fragment that itself begins with "Import" is split. Its Import lines go to
            // the front of the buffer one at a time, so "Imports A", "Imports B" ends up as B
            // above A. Its other lines are appended in order.
            if (code.StartsWith("Import"))
            {
                // Splitting is on "\r\n" only, so a fragment with bare "\n" breaks stays one line.
                var lines = Regex.Split(code, "\r\n");
                
                for (int i = 0; i < lines.Length; i ++)
                {
                    if (lines[i].StartsWith("Import"))
                        sourceCode.Insert(0, lines[i] + "\r\n");
                    else
                        sourceCode.AppendLine(lines[i]);
                    
                }
            }
            else
            {
                sourceCode.Append(code + "\r\n"); 
            }
        }

        public bool AddReference(string name, string assembly)
        {
            // Duplicates are judged by name, not by assembly path, so a later call with the same
            // name and another path adds nothing. The result is true either way.
            if (!asmList.Contains(name))
            {
                
                compilerParams.ReferencedAssemblies.Add(assembly);
                asmList.Add(name);
            }

            return true;
        }

        public bool AddObject(String name, String type, object global)
        {
            return false;
        }


        //
        // from IVsaScriptEngine


        public bool Run(String module)
        {
            // With no method given, a method named "main" is run.
            return Run(module, "main");
        }

        public bool Run(String module, String method)
        {
            return Run(module, method, null);
        }

        public bool Run(String module, String method, Object[] args)
        {
            bool b = false;

            Type t = null;
            bool b2 = false;

            res = provider.CompileAssemblyFromSource(compilerParams, sourceCode.ToString());

            if (!res.Errors.HasErrors)
            {
                // The type lookup ignores case and throws when no type of that name exists.
                t = res.CompiledAssembly.GetType(module, true, true);
                b2 = true;
            }
            else
            {
                // Only the first error is kept, and a later successful run does not reset it.
                Error = res.Errors[0];
            }

            sourceCode = new StringBuilder();

            if (b2)
            {
                if (t == null)
                {
                    throw new ArgumentException("Invalid Type name passed", module);
                }
                // This finds public methods only, and it throws when the name is overloaded.
                MethodInfo methodInfo = t.GetMethod(method);
                if (methodInfo == null)
                {
                    throw new ArgumentException("Incorrect method", method);
                }
                // The engine is passed as the target, which reflection ignores for a static
                // method. A null args means no parameters.
                methodInfo.Invoke(this, args);
                b = true;
            }
            return b;
        }

        public void Dispose()
        {
            provider = null;
        }


    }

    //
    // merely for syntax compatibility with VSA
    //
    public class ScriptEngineCompileException : ApplicationException
    {

         private CompilerError _error;


        /// <summary>
        /// The message is the error's ErrorText, so a null error throws here.
        /// </summary>
        public ScriptEngineCompileException(CompilerError error)
            :
            base(error.ErrorText)
        {
            this._error = error;
        }

        public CompilerError VsaError
        {
            get
            {
                return this._error;
            }
        }

    }
}
