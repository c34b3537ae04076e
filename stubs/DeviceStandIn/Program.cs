// Stand-in for the hardware: a console program that plays the devices behind socat
// pseudo-terminals, answering from its own state. On the first: a ccTalk bus with a coin
// acceptor (2), a bill validator (40), a hopper (3) and an Azkoyen hopper (4). On the second,
// if given: a Brasanix validator. Lines on standard input make events:
//   coin N | note N | error N | barcode TEXT | firmware ADDRESS BANK BLOCK (prints that block)
using System;
using System.Threading;

namespace DeviceStandIn
{
    class Program
    {
        static void Main(string[] args)
        {
            CoinAcceptor coins = new CoinAcceptor();
            BillValidator notes = new BillValidator();
            CCTalkDevice[] devices = { coins, notes, new Hopper(3, "MHI", 0x010203), new Hopper(4, "AZK", 0x040506) };
            Start(new CCTalkBus(args[0], devices).Run);
            if (args.Length > 1)
                Start(new BrasanixValidator(args[1]).Run);
            Console.WriteLine("DeviceStandIn: ready");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Split(new char[] { ' ' }, 2);
                try
                {
                    switch (w[0])
                    {
                        case "coin": coins.Coin(int.Parse(w[1])); break;
                        case "note": notes.Note(int.Parse(w[1])); break;
                        case "error": coins.Error(int.Parse(w[1])); break;
                        case "barcode": notes.Barcode(w[1]); break;
                        case "firmware":
                            string[] a = w[1].Split(' ');
                            CCTalkDevice dev = Array.Find(devices, d => d.Address == int.Parse(a[0]));
                            byte[] block = dev.Firmware(int.Parse(a[1]), int.Parse(a[2]));
                            Console.WriteLine(block == null ? "none" : BitConverter.ToString(block));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Start(ThreadStart run)
        {
            Thread t = new Thread(run);
            t.IsBackground = true;
            t.Start();
        }
    }
}
