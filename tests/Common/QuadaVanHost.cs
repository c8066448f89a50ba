using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace Tests
{
    /// <summary>
    /// QuadaVan's serializer registers the types of the entry program and of the assemblies it
    /// references. Under the test runner there is no entry program, so the serializer jobs run in
    /// an application domain whose entry program is a one-line exe that references QuadaVan, as
    /// the client program does. Also small helpers to drive controls.
    /// </summary>
    internal static class QuadaVanHost
    {
        private static AppDomain _domain;

        /// <summary>Hands a failure back as a plain exception: xunit's own do not cross AppDomains.</summary>
        [Serializable]
        private sealed class Invocation
        {
            private readonly CrossAppDomainDelegate _body;

            public Invocation(CrossAppDomainDelegate body)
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
            if (_domain == null)
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                string dir = Path.Combine(Path.GetTempPath(), "quadavan-host-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                string exe = Path.Combine(dir, "QuadaVanHost.exe");
                CompilerParameters p = new CompilerParameters(new string[] { Path.Combine(bin, "QuadaVan.dll") }, exe);
                p.GenerateExecutable = true;
                CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(p,
                    "class P { static void Main() { System.GC.KeepAlive(typeof(QuadaVan.Serialization.ZebraList)); } }");
                if (r.Errors.HasErrors) throw new InvalidOperationException(r.Errors[0].ToString());
                AppDomainSetup setup = new AppDomainSetup();
                setup.ApplicationBase = bin;
                _domain = AppDomain.CreateDomain("QuadaVanHost", null, setup);
                _domain.ExecuteAssembly(exe);
            }
            _domain.DoCallBack(new Invocation(body).Invoke);
        }

        /// <summary>Calls a protected or private member, as the framework would.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type t = target.GetType();
            while (t != null)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == args.Length)
                        return m.Invoke(target, args);
                }
                t = t.BaseType;
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Xvfb runs no window manager, so no window holds the input focus that SendKeys types
        /// into; this gives it to the form, as a click would.
        /// </summary>
        public static void FocusWindow(Form f)
        {
            IntPtr d = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(d, f.Handle, 2, IntPtr.Zero);
            XCloseDisplay(d);
            Pump(100);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>A config folder under the base directory, emptied before and after a job.</summary>
        public static string ConfigDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + "/Config"; }
        }

        public static void ClearConfig()
        {
            foreach (string f in new string[] { "formattable.xml", "recent_color.xml" })
            {
                string path = Path.Combine(ConfigDir, f);
                if (File.Exists(path)) File.Delete(path);
            }
        }
    }
}
