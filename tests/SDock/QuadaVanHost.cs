using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;

namespace Tests.SDock
{
    /// <summary>
    /// Runs a test body in an AppDomain whose entry assembly references QuadaVan, as the program
    /// does: QuadaVanSerializeTable registers the serializable types of the entry assembly and its
    /// references, and the test runner's domain has no entry assembly.
    /// </summary>
    internal static class QuadaVanHost
    {
        /// <summary>
        /// Hands a failure back as a plain exception: xunit's own do not cross AppDomains.
        /// </summary>
        [Serializable]
        private sealed class Call
        {
            private readonly CrossAppDomainDelegate _body;

            public Call(CrossAppDomainDelegate body)
            {
                _body = body;
            }

            public void Invoke()
            {
                try
                {
                    _body();
                }
                catch (Exception e)
                {
                    throw new Exception(e.ToString());
                }
            }
        }

        public static void Run(CrossAppDomainDelegate body)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(Path.GetTempPath(), "sdockhost-" + Guid.NewGuid().ToString("N") + ".exe");
            CompilerParameters options = new CompilerParameters(new string[] { Path.Combine(bin, "QuadaVan.dll") }, exe);
            options.GenerateExecutable = true;
            CompilerResults result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class Host { static void Main() { System.GC.KeepAlive(typeof(QuadaVan.Controls.QuadaVanBayConfig)); } }");
            if (result.Errors.HasErrors)
            {
                throw new InvalidOperationException(result.Errors[0].ToString());
            }
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = bin;
            AppDomain domain = AppDomain.CreateDomain("sdock", null, setup);
            try
            {
                domain.ExecuteAssembly(exe);
                domain.DoCallBack(new Call(body).Invoke);
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(exe);
            }
        }
    }
}
