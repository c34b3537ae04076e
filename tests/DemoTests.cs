using System;
using System.Reflection;
using System.Windows.Forms;
using MSCPLComms;
using SDKPlusDemo;
using SolriNor;
using Xunit;

namespace Tests
{
    [Collection("Chain")]
    public class DemoTests
    {
        private readonly ChainFixture _Chain;

        public DemoTests(ChainFixture chain)
        {
            _Chain = chain;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls; a name that is not found throws on the [0].
            return (T)form.Controls.Find(name, true)[0];
        }

        private static bool CoinEnabledAtTheStandIn(int Cat)
        {
            SerialModuleTests module = new SerialModuleTests(null);
            byte[] bArr = { 230 };
            string err;
            RemoteHelper.CreateRemoteObject().SendCCTalkCommand(SerialModuleTests.DeviceID(module.Ports(TcpCommands.GET_ALLPORTS), "SP-2"), 500, ref bArr, false, out err);
            // The reply is the whole frame, so the mask starts after the destination, length,
            // source and header bytes, at offset 4. Coin type Cat is bit Cat - 1, so type 3 tests
            // 0x0004.
            return (BitConverter.ToUInt16(bArr, 4) & (1 << (Cat - 1))) != 0;
        }

        [Fact]
        public void Form_ListsTheDevicesAndShowsTheCoinRows()
        {
            using (SDKPlusForm form = new SDKPlusForm())
            {
                form.Show();
                Application.DoEvents();

                Assert.True(Find<ListBox>(form, "listBox_devices").Items.Contains("SP-2, #5649426"));
                Assert.Equal(4, Find<ListBox>(form, "listBox_devices").Items.Count);
                CheckBox cb = Find<CheckBox>(form, "checkBox_coin_2");
                Assert.Equal("EU020A", cb.Text);
                Assert.True(cb.Enabled);
                Assert.Equal(CoinEnabledAtTheStandIn(3), cb.Checked);
                Assert.Equal("20 CENT", Find<Label>(form, "label_label_2").Text);
                Assert.Equal("3", Find<Label>(form, "label_cnt_2").Text);
                Assert.False(Find<CheckBox>(form, "checkBox_coin_8").Enabled);

                // a click changes that coin's inhibit
                bool was = cb.Checked;
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cb, new object[] { EventArgs.Empty });
                Assert.Equal(!was, CoinEnabledAtTheStandIn(3));
                // The second click restores the mask, so later tests see the state from before.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cb, new object[] { EventArgs.Empty });
                Assert.Equal(was, CoinEnabledAtTheStandIn(3));

                // a coin counts in its row and comes first in the events list
                Label rolled = Find<Label>(form, "label_coins_rolled_0");
                int before = int.Parse(rolled.Text);
                _Chain.StandIn("coin 1");
                // Waits up to 4 s (200 rounds of 20 ms), pumping messages so the form can show the
                // coin.
                for (int i = 0; i < 200 && rolled.Text == before.ToString(); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.Equal((before + 1).ToString(), rolled.Text);
                Assert.True(Find<ListBox>(form, "listBox1").Items.Contains("EU005A,SENT_TO_CACHE_BOX,5"));
            }
        }
    }
}
