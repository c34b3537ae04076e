/*
 * Runs the SDK end to end against the shared device chain. SDKFixture starts one ValraraSDK for
 * the whole class and polls every device. Its handlers write into locked lists from the SDK's
 * threads, and tests wait on those lists with WaitFor. Tests feed coins, notes, errors and
 * barcodes through _Chain.StandIn, then check the events, the device objects and the replies to
 * raw commands. Several tests change device state, such as inhibits, error codes and security
 * codes, and put it back before they end, because later tests reuse the same fixture SDK and
 * chain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DORSAREN;
using Xunit;

namespace Tests
{
    // An event as the SDK raised it.
    public class SDKEvent
    {
        /// <summary>
        /// Fields are filled from the arguments of CoinOrNoteEvent. Description is added from the
        /// device object at the moment the event is recorded.
        /// </summary>
        public string DeviceType, Name;
        public int SerNumber, Category;
        public double Value;
        public Status Stat;
        public string Description;
    }

    /// <summary>
    /// One SDK started against the chain, polling all devices, its events kept in order.
    /// </summary>
    public sealed class SDKFixture : IDisposable
    {
        /// <summary>
        /// Built once per test class by xUnit's IClassFixture, so every test in SDKTests shares
        /// this SDK and its polling.
        /// </summary>
        public readonly ValraraSDK SDK = new ValraraSDK(null);
        public readonly List<SDKEvent> Events = new List<SDKEvent>();
        public readonly List<string> Errors = new List<string>();

        public SDKFixture()
        {
            // SDKStart comes after both handlers are attached, so events and errors raised during
            // the scan and the first polls are caught too.
            SDK.CoinOrNoteEvent += (dt, sn, cat, name, val, stat) => Add(Events, dt, sn, cat, name, val, stat);
            // The error handler runs on SDK threads, so it locks Errors the same way Add locks its
            // list.
            SDK.ErrorEvent += (code, msg) => { lock (Errors) Errors.Add(msg); };
            SDK.SDKStart();
            SDK.StartPollingAllDevices();
        }

        /// <summary>
        /// Records an event under the list's lock, because polling threads call this while tests
        /// read the list in WaitFor. It takes the device's ErrorDescription at the moment the event
        /// arrives. Tests can therefore change ErrorCode afterwards and compare it against the
        /// stored text.
        /// </summary>
        public void Add(List<SDKEvent> list, string dt, int sn, int cat, string name, double val, Status stat)
        {
            BaseDevice dev = SDK.GetDeviceBySerialNumber(sn);
            lock (list)
                list.Add(new SDKEvent { DeviceType = dt, SerNumber = sn, Category = cat, Name = name, Value = val, Stat = stat, Description = dev.ErrorDescription });
        }

        /// <summary>
        /// Matches the exact runtime type rather than assignability, and returns the first match or
        /// null when no device has that type.
        /// </summary>
        public T Device<T>() where T : BaseDevice
        {
            return (T)Array.Find(SDK.GetAllDevices(), d => d.GetType() == typeof(T));
        }

        /// <summary>
        /// Polls up to 100 times with 50 ms between tries, which gives up after about five seconds
        /// and returns null. Each search holds the list's lock so it never reads while a polling
        /// thread is adding.
        /// </summary>
        public static SDKEvent WaitFor(List<SDKEvent> list, Predicate<SDKEvent> match)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (list)
                {
                    SDKEvent e = list.Find(match);
                    if (e != null)
                        return e;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        /// <summary>
        /// Stops polling only on devices that are PollableDevice. The others have no polling to
        /// stop.
        /// </summary>
        public void Dispose()
        {
            foreach (BaseDevice dev in SDK.GetAllDevices())
                if (dev is PollableDevice)
                    ((PollableDevice)dev).StopPolling();
        }
    }

    /// <summary>
    /// The Chain collection shares one ChainFixture with SerialModuleTests, so these tests run one
    /// after another, never alongside the serial module tests.
    /// </summary>
    [Collection("Chain")]
    public class SDKTests : IClassFixture<SDKFixture>
    {
        private readonly ChainFixture _Chain;
        private readonly SDKFixture _SDK;

        public SDKTests(ChainFixture chain, SDKFixture sdk)
        {
            _Chain = chain;
            _SDK = sdk;
        }

        // waits until the stand-in has taken every line sent before
        private void SyncStandIn()
        {
            _Chain.StandInAnswer("firmware 2 0 0");
        }

        [Fact]
        public void SDKStart_MakesOneDeviceObjectPerCCTalkDevice()
        {
            BaseDevice[] devices = _SDK.SDK.GetAllDevices();
            // The expected four objects are one coin validator, one note reader and two hoppers,
            // each checked by type below.
            Assert.Equal(4, devices.Length);
            CoinValidator cv = _SDK.Device<CoinValidator>();
            Assert.Equal("Validator", cv.DeviceType);
            Assert.Equal("SP-2", cv._ProductCode);
            Assert.Equal(0x563412, cv.SerialNumber);
            Assert.Equal("NV-9", _SDK.Device<NoteReader>()._ProductCode);
            Assert.Equal(0x010203, _SDK.Device<Hopper>().SerialNumber);
            Assert.Equal(0x040506, _SDK.Device<AzkoyenHopper>().SerialNumber);
            Assert.Same(cv, _SDK.SDK.GetDeviceBySerialNumber(0x563412));
            // An unknown serial number gives null rather than an exception.
            Assert.Null(_SDK.SDK.GetDeviceBySerialNumber(1));
        }

        [Fact]
        public void SDKStart_WithoutTheModule_RaisesErrorEventAndFindsNoDevice()
        {
            // The module is stopped for this test only. The finally block restarts it even if an
            // assertion fails, because every other test in the collection needs it running.
            _Chain.StopModule();
            try
            {
                // A separate SDK is used so that the fixture's SDK and its event lists are left
                // alone.
                ValraraSDK sdk = new ValraraSDK(null);
                List<string> errors = new List<string>();
                sdk.ErrorEvent += (code, msg) => errors.Add(msg);
                sdk.SDKStart();
                Assert.NotEmpty(errors);
                Assert.Empty(sdk.GetAllDevices());
            }
            finally
            {
                _Chain.StartModule();
                // the new module has scanned nothing yet: scan again for the fixture's SDK
                _SDK.SDK.SDKStart();
                _SDK.SDK.StartPollingAllDevices();
            }
        }

        [Fact]
        public void CoinValidator_ReadsNamesLabelsValuesCountersAndSelfCheck()
        {
            CoinValidator cv = _SDK.Device<CoinValidator>();
            Assert.Equal("EU005A", cv.GetCoinName(1));
            Assert.Null(cv.GetCoinName(9));
            Assert.Equal("5 CENT", cv.Get_SP_CoinLabel(1));
            Assert.True(cv.IsSpValidator);
            // Reads every coin name up to MaxCoins before CurrencyCount is checked, and the test
            // expects 8 after that loop.
            for (int i = 1; i <= cv.MaxCoins; i++)
                cv.GetCoinName(i);
            Assert.Equal(8, cv.CurrencyCount);

            ushort inserted, accepted, stolen, rejected, accum, wrongPath;
            Assert.True(cv.GetAcceptance(out inserted, out accepted, out stolen, out rejected, out accum, out wrongPath));
            Assert.True(inserted >= accepted);

            string description;
            // A result of 0 with an empty description is what this test accepts as a passing
            // self-check.
            Assert.Equal(0, cv.PerformSelfCheck(out description));
            Assert.Equal("", description);
        }

        [Fact]
        public void CoinValidator_ParsesTheValueFromTheCoinName()
        {
            CoinValidator cv = _SDK.Device<CoinValidator>();
            // The value is taken from the coin name. For example, "EU005A" gives 5, and the other
            // IDs are expected to give 200, 0.5 and 1000.
            Assert.Equal(5, cv.GetCurrencyValue(1));
            Assert.Equal(200, cv.GetCurrencyValue(6));
            Assert.Equal(0.5, cv.GetCurrencyValue(7));
            Assert.Equal(1000, cv.GetCurrencyValue(8));
            // no name to read a value from
            Assert.Equal(-1, cv.GetCurrencyValue(9));
        }

        [Fact]
        public void CoinValidator_InhibitsChangeOneBitEach()
        {
            CoinValidator cv = _SDK.Device<CoinValidator>();
            // Disabling coin 3 must leave its neighbours 2 and 4 enabled, so only that one bit
            // changes.
            cv.SetCurrencyEnabled(3, false);
            Assert.False(cv.IsCurrencyEnabled(3));
            Assert.True(cv.IsCurrencyEnabled(2));
            Assert.True(cv.IsCurrencyEnabled(4));

            // by name on an object that has read no names yet
            new CoinValidator(_SDK.SDK) { _DeviceID = cv._DeviceID }.SetCurrencyEnabled("EU020", true);
            Assert.True(cv.IsCurrencyEnabled(3));

            cv.MasterEnable = false;
            Assert.False(cv.MasterEnable);
            // Master enable is turned back on so later tests still see coins accepted.
            cv.MasterEnable = true;
            Assert.True(cv.MasterEnable);
        }

        [Fact]
        public void CoinValidator_ACoinArrivesAsCoinOrNoteEventAndCoinRolledEvent()
        {
            CoinValidator cv = _SDK.Device<CoinValidator>();
            List<SDKEvent> rolled = new List<SDKEvent>();
            // CoinRolledEvent is per device, while _SDK.Events comes from the SDK-wide
            // CoinOrNoteEvent. One coin is expected to reach both.
            CoinOrNoteEventDelegate handler = (dt, sn, cat, name, val, stat) => _SDK.Add(rolled, dt, sn, cat, name, val, stat);
            cv.CoinRolledEvent += handler;
            _Chain.StandIn("coin 3");

            SDKEvent e = SDKFixture.WaitFor(_SDK.Events, x => x.Category == 3 && x.Stat == Status.SENT_TO_CACHE_BOX);
            Assert.NotNull(e);
            Assert.Equal("Validator", e.DeviceType);
            Assert.Equal(cv.SerialNumber, e.SerNumber);
            Assert.Equal("EU020A", e.Name);
            Assert.Equal(20, e.Value);
            Assert.NotNull(SDKFixture.WaitFor(rolled, x => x.Category == 3 && x.Stat == Status.SENT_TO_CACHE_BOX));
            // The handler is removed so that later coins don't keep filling this test's list.
            cv.CoinRolledEvent -= handler;
        }

        [Fact]
        public void CoinValidator_AnErrorCodeArrivesWithItsDescription()
        {
            CoinValidator cv = _SDK.Device<CoinValidator>();
            _Chain.StandIn("error 5");

            SDKEvent e = SDKFixture.WaitFor(_SDK.Events, x => x.SerNumber == cv.SerialNumber && x.Stat == Status.ERROR);
            Assert.NotNull(e);
            // ErrorCode is set to 5 only to produce the description for code 5. Setting it back to
            // 0 restores the fixture's validator and shows that the description depends on the
            // code.
            cv.ErrorCode = 5;
            Assert.Equal(cv.ErrorDescription, e.Description);
            cv.ErrorCode = 0;
            Assert.NotEqual(cv.ErrorDescription, e.Description);
        }

        [Fact]
        public void CoinValidator_EventCounterResetsToZeroAndWrapsFrom255To1()
        {
            // a second object for the same device, polled by hand
            CoinValidator fixtureCv = _SDK.Device<CoinValidator>();
            // Only the device ID, serial number and product code are copied, and then IniDevice
            // and StartPolling prepare this object by hand so the test controls each Poll.
            CoinValidator cv = new CoinValidator(_SDK.SDK);
            cv._DeviceID = fixtureCv._DeviceID;
            cv.SerialNumber = fixtureCv.SerialNumber;
            cv._ProductCode = fixtureCv._ProductCode;
            List<SDKEvent> rolled = new List<SDKEvent>();
            cv.CoinRolledEvent += (dt, sn, cat, name, val, stat) => _SDK.Add(rolled, dt, sn, cat, name, val, stat);
            cv.IniDevice();
            cv.StartPolling();

            cv.Poll();
            // The first poll on the new object reports exactly one RESET event. The test treats
            // that as the event counter starting from zero.
            Assert.Equal(Status.RESET, Assert.Single(rolled).Stat);

            for (int i = 0; i < 253; i++)
                _Chain.StandIn("coin 1");
            // SyncStandIn makes sure all 253 coins have reached the device before the poll reads
            // the counter.
            SyncStandIn();
            cv.Poll();
            // The counter now stands at 253. The RESET and coin-1 events are cleared so only the
            // next four are counted.
            rolled.Clear();

            for (int i = 0; i < 4; i++)
                _Chain.StandIn("coin 2");
            SyncStandIn();
            cv.Poll();
            // Four coins move the counter from 253 to 254, 255, 1 and 2, skipping 0. All four must
            // come through as coin-2 events, with no extra event, such as a reset, from the wrap.
            Assert.Equal(4, rolled.FindAll(x => x.Category == 2 && x.Stat == Status.SENT_TO_CACHE_BOX).Count);
            Assert.Equal(4, rolled.Count);
        }

        // the note reader's events from now on
        private List<SDKEvent> NoteEvents(NoteReader nr)
        {
            List<SDKEvent> fed = new List<SDKEvent>();
            // Events are added from the SDK's polling thread, so callers read the list through
            // WaitFor, which locks it.
            nr.NoteFeedEvent += (dt, sn, cat, name, val, stat) => _SDK.Add(fed, dt, sn, cat, name, val, stat);
            // the first poll only records the event counter
            Thread.Sleep(500);
            return fed;
        }

        [Fact]
        public void NoteReader_ReadsItsNoteTableAndSetsInhibitsByName()
        {
            NoteReader nr = _SDK.Device<NoteReader>();
            Assert.Equal("EU0005A", nr.GetNoteName(1));
            Assert.Equal("EU0050A", nr.GetNoteName(4));
            Assert.Null(nr.GetNoteName(5));
            Assert.Equal(10, nr.GetNoteValue(2));
            Assert.Equal(5, nr.CurrencyCount);

            // IniDevice enabled the notes of the first note's country
            byte[] data = null;
            nr.SendCCTalkCommand(230, ref data);
            // Bytes 4 and 5 of the reply hold the inhibit mask. 0x000F means notes 1 to 4 are
            // enabled.
            Assert.Equal(0x000F, BitConverter.ToUInt16(data, 4));
            nr.SetCurrencyEnabled("EU0010", false);
            data = null;
            nr.SendCCTalkCommand(230, ref data);
            // Disabling "EU0010", which is note 2, clears bit 1: 0x000F (1111) becomes 0x000D
            // (1101).
            Assert.Equal(0x000D, BitConverter.ToUInt16(data, 4));
            // A name that matches no note in the table throws.
            Assert.Throws<Exception>(() => nr.SetCurrencyEnabled("XX", true));

            List<SDKEvent> fed = NoteEvents(nr);
            _Chain.StandIn("note 2");
            // Note 2 is disabled at this point, so feeding it is expected to give an ERROR event
            // rather than escrow, and no category 2 event at all.
            SDKEvent e = SDKFixture.WaitFor(fed, x => x.Stat == Status.ERROR);
            Assert.NotNull(e);
            _Chain.StandIn("note 1");
            Assert.NotNull(SDKFixture.WaitFor(fed, x => x.Stat == Status.BILL_HELD_IN_ESCROW && x.Category == 1));
            Assert.Null(fed.Find(x => x.Category == 2));
            nr.ErrorCode = 4;
            // ErrorCode is set to 4 only so that its description can be compared with the one
            // stored when the error event arrived.
            Assert.Equal(nr.ErrorDescription, e.Description);
            nr.ReturnNote();
            // The held note 1 is returned and note 2 re-enabled, so the next test starts with no
            // note in escrow and the full mask.
            nr.SetCurrencyEnabled("EU0010", true);

            data = new byte[] { 0 };
            // Sending 0 with command 228 makes the next note arrive as MASTER_INHIBIT. The final
            // call sends 1 so the reader accepts notes again for later tests.
            nr.SendCCTalkCommand(228, ref data);
            _Chain.StandIn("note 1");
            Assert.NotNull(SDKFixture.WaitFor(fed, x => x.Stat == Status.MASTER_INHIBIT));
            data = new byte[] { 1 };
            nr.SendCCTalkCommand(228, ref data);
        }

        [Fact]
        public void NoteReader_EscrowsCreditsReturnsAndReadsBarcodes()
        {
            NoteReader nr = _SDK.Device<NoteReader>();
            List<SDKEvent> fed = NoteEvents(nr);

            _Chain.StandIn("note 2");
            SDKEvent e = SDKFixture.WaitFor(fed, x => x.Stat == Status.BILL_HELD_IN_ESCROW);
            Assert.NotNull(e);
            Assert.Equal(2, e.Category);
            Assert.Equal("EU0010A", e.Name);
            Assert.Equal(10, e.Value);
            nr.KeepHoldingNote();
            // After KeepHoldingNote, SendToCacheBox must still complete the credit. The note
            // appears as SENT_TO_CACHE_BOX both on the reader's own event and on the SDK-wide
            // list.
            nr.SendToCacheBox();
            e = SDKFixture.WaitFor(fed, x => x.Stat == Status.SENT_TO_CACHE_BOX && x.Category == 2);
            Assert.NotNull(e);
            Assert.Equal(10, e.Value);
            Assert.NotNull(SDKFixture.WaitFor(_SDK.Events, x => x.Stat == Status.SENT_TO_CACHE_BOX && x.Category == 2));

            _Chain.StandIn("note 1");
            Assert.NotNull(SDKFixture.WaitFor(fed, x => x.Stat == Status.BILL_HELD_IN_ESCROW && x.Category == 1));
            nr.ReturnNote();
            Assert.NotNull(SDKFixture.WaitFor(fed, x => x.Stat == Status.BILL_RETURNED));

            _Chain.StandIn("barcode 4711000123");
            e = SDKFixture.WaitFor(fed, x => x.Stat == Status.BARCODE);
            Assert.NotNull(e);
            // For a barcode, the scanned text comes in the event's Name field.
            Assert.Equal("4711000123", e.Name);
        }

        [Fact]
        public void Hopper_DispensesWithItsSerialNumberAsSecurityCode()
        {
            Hopper h = _SDK.Device<Hopper>();
            int before = h.GetTotalNumberCoinsDispensed();
            Assert.Equal(0, h.RequestHopperStatus());
            // DispenseCoins returns 0 on success. The dispensed total must grow by exactly the
            // three coins asked for.
            Assert.Equal(0, h.DispenseCoins(3));
            Assert.Equal(before + 3, h.GetTotalNumberCoinsDispensed());
            Assert.Equal(1, h.ReadOptoStates());
            Assert.Equal("MHI", h.ManufactureID);
        }

        [Fact]
        public void AzkoyenHopper_DispensesOnlyWithTheSecurityCodeSet()
        {
            AzkoyenHopper h = _SDK.Device<AzkoyenHopper>();
            int before = h.GetTotalNumberCoinsDispensed();
            // Before SetSecurityCode, dispensing fails with -1. Once the code is set to the
            // hopper's serial number, the same request succeeds.
            Assert.Equal(-1, h.DispenseCoins(2));
            h.SetSecurityCode(h.SerialNumber);
            Assert.True(h.IsSecurityCodeSet);
            Assert.Equal(0, h.DispenseCoins(2));
            Assert.Equal(before + 2, h.GetTotalNumberCoinsDispensed());
            Assert.Equal(0u, h.TestHopper());

            h.ResetDevice();
            // ResetDevice clears the security code, and TestHopper then reports 0x80 instead of 0.
            // IniDevice runs initialization again after the reset for the tests that follow.
            Assert.False(h.IsSecurityCodeSet);
            Assert.Equal(0x80u, h.TestHopper());
            h.IniDevice();
        }

        [Fact]
        public void Log_WritesToTheSDKLogFile()
        {
            _SDK.SDK.Log(LogLevel.info, "log test line");
            string log;
            // FileShare.ReadWrite lets the file be read while the SDK's logger still has it open
            // for writing.
            using (FileStream fs = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SDKEvents.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                log = new StreamReader(fs).ReadToEnd();
            Assert.Contains(",info,log test line", log);
            // The "SDKStart: " line comes from the fixture's start, so this also checks that
            // earlier entries stay in the file.
            Assert.Contains("SDKStart: ", log);
        }
    }
}
