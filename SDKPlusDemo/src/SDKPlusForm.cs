/*
 * Runs a Windows Forms screen for the device SDK: it lists every device the SDK reports and logs
 * coin, note and error events into an event list. The constructor attaches handlers, starts the
 * SDK and fills the device list, all before polling begins. The Load handler takes the first
 * device whose DeviceType is "Validator", hooks its coin-rolled event and fills the per-category
 * rows. Row controls are found by the numeric suffix in their names, which is the category minus
 * one, so category 1 uses the controls ending in _0.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DORSAREN;

namespace SDKPlusDemo
{
    public partial class SDKPlusForm : Form
    {

        ValraraSDK _SDKCore;
        /// <summary>
        /// Set in the Load handler; it stays null when no validator is reported.
        /// </summary>
        CoinValidator _CoinValidator;
        public SDKPlusForm()
        {

            InitializeComponent();
            _SDKCore = new ValraraSDK(this);
            _SDKCore.CoinOrNoteEvent += new CoinOrNoteEventDelegate(_SDKCore_CoinOrNoteEvent);
            _SDKCore.ErrorEvent += new SDKError_Delegate(_SDKCore_ErrorEvent);
            _SDKCore.SDKStart();
            // The device list is filled from GetAllDevices before StartPollingAllDevices is
            // called.
            LoadListbox();
            _SDKCore.StartPollingAllDevices();
        }

        private void LoadListbox()
        {

            BaseDevice dev;
            BaseDevice[] devices = _SDKCore.GetAllDevices();
            for (int i = 0; i < devices.Length; i++)
            {
                dev = devices[i];
                listBox_devices.Items.Add(dev._ProductCode + ", #" + dev.SerialNumber.ToString());
            }
        }

        private void _SDKCore_CoinOrNoteEvent(string devicetype, int SerNumber, int Category, string CCTalkName, double CurrencyValue, Status stat)
        {
            if (stat != Status.ERROR)
            {
                // Non-error events are inserted at index 0, so the newest entry is always at the
                // top.
                listBox1.Items.Insert(0, CCTalkName + "," + stat.ToString() + "," + CurrencyValue.ToString());
            }
            // Error events show the ErrorDescription of the device whose serial number came with
            // the event.
            if (stat == Status.ERROR) listBox1.Items.Insert(0, _SDKCore.GetDeviceBySerialNumber(SerNumber).ErrorDescription);


        }
        private void _SDKCore_ErrorEvent(int Code, string Message)
        {
            // SDK errors are appended at the end, unlike coin events, which go to the top.
            listBox1.Items.Add("Code=" + Code.ToString() + "," + Message);
        }

        private void SDKPlusForm_Load(object sender, EventArgs e)
        {
            BaseDevice dev;
            BaseDevice[] devices = _SDKCore.GetAllDevices();
            for (int i = 0; i < devices.Length; i++)
            {
                dev = devices[i];
                if (dev.DeviceType == "Validator")
                {
                    _CoinValidator = (CoinValidator)dev;
                    break;
                }
            }
            // Returning here leaves every coin checkbox disabled, because the designer disables
            // them and SetCoins is the only code that enables them.
            if (_CoinValidator == null)
            {
                MessageBox.Show("Validator is not connected");
                return;
            }
            _CoinValidator.CoinRolledEvent += new CoinOrNoteEventDelegate(_CoinValidator_CoinRolledEvent);
            SetCoins();
        }

        void _CoinValidator_CoinRolledEvent(string devicetype, int SerNumber, int Category, string CCTalkName, double CurrencyValue, Status stat)
        {
            string LabelText;
            Label lb;
            // Only SENT_TO_CACHE_BOX events (credited coins) are counted; for example, Category 3 increments
            // label_coins_rolled_2, and a category outside 1..16 finds no label.
            if (stat == Status.SENT_TO_CACHE_BOX)
            {
                LabelText = _CoinValidator.Get_SP_CoinLabel(Category);
                lb = (Label)FindControl(this.groupBox_coin_valid, "label_coins_rolled_", Category - 1);
                if (lb != null) IncrementLabel(lb);
            }
        }
        private void IncrementLabel(Label lb)
        {
            // Starts from the designer's initial text "0".
            int n = int.Parse(lb.Text);
            n = n + 1;
            lb.Text = n.ToString();
        }

        /// <summary>
        /// Matches FrName anywhere in a control's name, then parses the text after the last
        /// underscore. For example, "label_label_3" gives 3. Any matching name whose suffix is not
        /// an integer makes int.Parse throw.
        /// </summary>
        private Control FindControl(Control ParentCtl, string FrName, int Index)
        {
            foreach (Control ctl in ParentCtl.Controls)
            {
                if (ctl.Name.IndexOf(FrName) != -1)
                {
                    int n = ctl.Name.LastIndexOf("_");
                    if (n == -1) continue;
                    string s = ctl.Name.Substring(n + 1, ctl.Name.Length - n - 1);
                    int i = int.Parse(s);
                    if (i == Index) return ctl;
                }
            }
            return null;
        }

        private void EnableAllCheckBoxes(Control ParentCtl, bool Val)
        {
            foreach (Control ctl in ParentCtl.Controls)
            {
                // Only CheckBox controls whose names contain "master" are touched.
                if (ctl.Name.IndexOf("master") == -1) continue;
                if (!(ctl is CheckBox)) continue;
                ctl.Enabled = Val;
            }
        }

        private void SetCoins()
        {
            // process checkBox_valid_master_enable
            checkBox_valid_master_enable.Checked = _CoinValidator.MasterEnable;
            string nm;
            // Categories run from 1 to MaxCoins inclusive, and each maps to row index i - 1.
            for (int i = 1; i < _CoinValidator.MaxCoins + 1; i++)
            {
                string CoinLabelTextFromTable = _CoinValidator.Get_SP_CoinLabel(i);
                Label lb = (Label)FindControl(this.groupBox_coin_valid, "label_label_", i - 1);
                // The label is written even for categories that the next check skips.
                if (lb != null) lb.Text = CoinLabelTextFromTable;
                nm = _CoinValidator.GetCoinName(i);
                if (nm == null)
                {
                    // this means that User Table is enabled
                    // but number of user coins is less then number of valid coins
                    continue;
                }
                CheckBox cb = (CheckBox)FindControl(this.groupBox_coin_valid, "checkBox_coin", i - 1);
                // The Tag carries the category number, so the single click handler shared by all
                // coin checkboxes knows which category to change.
                ContainerM CM = new ContainerM();
                CM.CoinCat = i;
                CM.CurrencyName = nm;
                if (cb != null)
                {
                    cb.Tag = CM;
                    cb.Text = nm;
                    cb.Enabled = true;
                    cb.Checked = _CoinValidator.IsCurrencyEnabled(i);
                }
                Label lblcnt = (Label)FindControl(this.groupBox_coin_valid, "label_cnt_", i - 1);
                // This column shows the category number itself, not a count.
                if (lblcnt != null) lblcnt.Text = i.ToString();
            }
        }

        private void ResetEventsCnt()
        {
            for (int i = 1; i < _CoinValidator.MaxCoins + 1; i++)
            {
                Label lb = (Label)FindControl(this.groupBox_coin_valid, "label_cnt", i - 1);
                lb.Text = "0";
            }
        }

        private void checkBox_coin_0_Click_1(object sender, EventArgs e)
        {
            // A CheckBox toggles Checked before raising Click, so cb.Checked here is already the
            // new state sent to the validator.
            CheckBox cb = sender as CheckBox;
            ContainerM CM = (ContainerM)cb.Tag;
            _CoinValidator.SetCurrencyEnabled(CM.CoinCat, cb.Checked);
        }

        private void checkBox_valid_master_enable_Click(object sender, EventArgs e)
        {
            _CoinValidator.MasterEnable = checkBox_valid_master_enable.Checked;
        }
    }


}
