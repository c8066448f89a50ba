using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zenronex;

namespace Tests.MainProgram
{
    /// <summary>
    /// The start of SignalDemoCS.exe, run by its own entry point in an application domain of its
    /// own. With no database the ID is 0, so the licence agreement is shown.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void CancellingTheAgreementEndsTheStart()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = bin;
            setup.ConfigurationFile = Path.Combine(bin, "SignalDemoCS.exe.config");
            AppDomain domain = AppDomain.CreateDomain("SignalDemoCS start", null, setup);
            domain.DoCallBack(AnswerWindows);
            Thread start = new Thread(() => domain.ExecuteAssembly(Path.Combine(bin, "SignalDemoCS.exe"), new string[0]));
            start.IsBackground = true;
            start.SetApartmentState(ApartmentState.STA);
            start.Start();
            bool ended = start.Join(60000);
            Assert.True(ended, "the start did not end");
            Assert.Equal("EULA", domain.GetData("windows"));
            // The trial check after the agreement would have made a free full user (no database).
            domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("freeFull", ZenronexUser.Instance.FreeFullUser));
            Assert.Equal(false, domain.GetData("freeFull"));
        }

        /// <summary>
        /// Runs in the program's domain: cancels the agreement when it shows, closes any other
        /// window, and lists the windows seen in "windows".
        /// </summary>
        private static void AnswerWindows()
        {
            AppDomain.CurrentDomain.SetData("windows", "");
            List<Form> seen = new List<Form>();
            Thread answer = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(200);
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.IsHandleCreated && !seen.Contains(o));
                    if (f == null) continue;
                    seen.Add(f);
                    string names = (string)AppDomain.CurrentDomain.GetData("windows");
                    AppDomain.CurrentDomain.SetData("windows", (names == "" ? "" : names + ",") + f.GetType().Name);
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        if (f.CancelButton != null) f.CancelButton.PerformClick();
                        else f.Close();
                    });
                }
            });
            answer.IsBackground = true;
            answer.Start();
        }
    }
}
