// Stand-in for a CAN adapter (USB/PCI CAN interface hardware and its driver). It carries frames
// like a bus inside this process: every frame written while it is open is stamped with the bus
// time (Environment.TickCount, ms) and handed, in order and from the bus thread, to every listener
// of CanEvents as a received frame, the writer included, as every node on a bus hears it.
using System;
using System.Collections.Generic;
using System.Threading;
using DradaNo.Interfaces;

namespace CanAdapter
{
    public class VirtualCanBus : ICanController
    {
        private readonly Queue<CanMessage> queue = new Queue<CanMessage>();
        private Thread busThread;
        private bool open;

        public string Name { get { return "Virtual CAN Bus"; } }
        public string Description { get { return "In-process CAN bus stand-in"; } }
        public bool EnableProperties { get { return false; } }

        public bool Open(CanBitRate bitRate)
        {
            lock (queue)
            {
                open = true;
                if (busThread == null)
                {
                    busThread = new Thread(Run);
                    busThread.IsBackground = true;
                    busThread.Start();
                }
            }
            return true;
        }

        public bool Close()
        {
            lock (queue)
            {
                open = false;
                queue.Clear();
            }
            return true;
        }

        public bool WriteCanMsg(ICanMessage canMsg)
        {
            bool valid = canMsg.DataLengthCode <= 8 && canMsg.Id <= (canMsg.ExtendedId ? 0x1FFFFFFFu : 0x7FFu)
                && (canMsg.RtrFrame || canMsg.DataLengthCode == 0 || (canMsg.Data != null && canMsg.Data.Length >= canMsg.DataLengthCode));
            lock (queue)
            {
                if (open && valid)
                {
                    canMsg.RxTime = (uint)Environment.TickCount;
                    byte[] data = canMsg.Data == null ? null : (byte[])canMsg.Data.Clone();
                    queue.Enqueue(new CanMessage(canMsg.Id, canMsg.ExtendedId, canMsg.RtrFrame, canMsg.DataLengthCode, canMsg.RxTime, data));
                    Monitor.PulseAll(queue);
                    return true;
                }
            }
            CanEvents.Raise_CanErrorEventEvent(this, CanError.TransmitError);
            return false;
        }

        private void Run()
        {
            while (true)
            {
                CanMessage frame;
                lock (queue)
                {
                    while (!open || queue.Count == 0) Monitor.Wait(queue);
                    frame = queue.Dequeue();
                }
                try
                {
                    CanEvents.Raise_ReceiveDataEvent(this, frame);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("CanAdapter: {0}", ex.Message);
                }
            }
        }

        public bool DisplayProperties()
        {
            return false;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
