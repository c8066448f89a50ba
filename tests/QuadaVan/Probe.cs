using System; using System.Reflection; using Xunit; using System.CodeDom.Compiler; using Microsoft.CSharp; using System.IO;
namespace Tests.QuadaVan { public class Probe {
 static void Body() { Console.WriteLine("child ENTRY=" + Assembly.GetEntryAssembly().FullName); var l = new global::QuadaVan.Serialization.StringQuadaVanList(); l.Add("a"); var s = new global::QuadaVan.Serialization.QuadaVanSerializer("x"); string f = Path.GetTempFileName(); s.Serialize(l, f); Console.WriteLine(File.ReadAllText(f)); Console.WriteLine(((global::QuadaVan.Serialization.StringQuadaVanList)s.DeSerialize(f))[0]); }
 [Fact] public void P() {
  string bin = AppDomain.CurrentDomain.BaseDirectory; string exe = Path.Combine(Path.GetTempPath(), "qvhost.exe");
  var r = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[]{ Path.Combine(bin, "QuadaVan.dll") }, exe) { GenerateExecutable = true }, "class P { static void Main() { System.GC.KeepAlive(typeof(QuadaVan.Serialization.ZebraList)); } }");
  foreach (CompilerError e in r.Errors) Console.WriteLine(e);
  var d = AppDomain.CreateDomain("qv", null, new AppDomainSetup { ApplicationBase = bin });
  d.ExecuteAssembly(exe); d.DoCallBack(Body);
 } } }
