/*
 * Checks that signals delivered through SignalsManager's completion handler reach only the grid
 * whose FormID they carry. Signal builds a signal with fixed fields apart from form, symbol and
 * net change. Deliver hands the signals over as if an asynchronous scan had just finished.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SignalActiveX;
using Zenronex;
using Xunit;

namespace Tests.SignalActiveX
{
    [Collection("SignalsManager")]
    public class SignalGridTests
    {
        /// <summary>
        /// Only FormID, symbol and NetChange vary between signals; the time and the other
        /// constructor fields are the same for all of them.
        /// </summary>
        static SignalEntityEx Signal(int formID, string symbol, double netChange)
        {
            var s = new SignalEntityEx("09:31:05 AM", symbol, "New High", 1, 7, 1, "", "");
            s.FormID = formID;
            s.NetChange = netChange;
            return s;
        }

        static void Deliver(params SignalEntityEx[] signals)
        {
            // The handler takes its result as an object array whose first element is the ArrayList
            // of signals.
            var list = new ArrayList(signals);
            SignalsManager.Instance._signalTask_Completed(null, new AsynSignalTaskCompletedEventArgs(new object[] { list }, DateTime.Now));
            GridHost.Pump();
        }

        [Fact]
        public void SignalsReachTheGridOfTheirFormAndPauseHoldsThem()
        {
            // Two separate configs give two distinct form ids, so routing by FormID can be
            // observed.
            int a = SignalsManager.Instance.AddNewSignalsConfig();
            int b = SignalsManager.Instance.AddNewSignalsConfig();
            var gridA = new ZSignalActiveX { FormID = a };
            var gridB = new ZSignalActiveX { FormID = b };
            using (Form formA = GridHost.Show(gridA))
            using (Form formB = GridHost.Show(gridB))
            {
                Deliver(Signal(a, "AAA", 0.5), Signal(b, "BBB", -0.2), Signal(a, "CCC", 0));
                DataGridView lvA = GridHost.Grid(gridA, "lvSignal");
                // CCC arrived after AAA but is listed first, so new signals go to the top of the
                // grid.
                Assert.Equal(new[] { "CCC", "AAA" }, GridHost.Column(lvA, "Symbol"));
                Assert.Equal(new[] { "BBB" }, GridHost.Column(GridHost.Grid(gridB, "lvSignal"), "Symbol"));
                // Row 1 is AAA, whose net change is 0.5; a positive change is shown in Lime.
                Assert.Equal(System.Drawing.Color.Lime, lvA.Rows[1].DefaultCellStyle.ForeColor);

                // While paused, the grid takes no new rows: DDD is delivered to form a but the
                // count stays at two.
                gridA.Pause = true;
                Deliver(Signal(a, "DDD", 1));
                Assert.Equal(2, lvA.Rows.Count);
            }
        }
    }
}
