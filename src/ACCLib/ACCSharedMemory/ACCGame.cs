/*
 * Turns the game's three memory-mapped pages into typed structs and raises them as events. Connect
 * opens all three maps; if any is missing, it disposes what it opened and lets connectTimer call
 * it again each second. Once all three are open, it stops that timer and starts one read timer per
 * page. Each read timer copies its page's bytes into a struct through ReadPage and FromBytes and
 * raises the matching event. Stop halts every timer, then disposes the maps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Timers;

namespace ACCLib.ACCSharedMemory
{
    /// <summary>
    /// Reads the game's three shared memory pages on timers and raises an event with each page
    /// read. Until the game has started a session its maps do not exist, and Start tries again
    /// every second.
    /// </summary>
    public class ACCGame
    {
        /// <summary>
        /// No SynchronizingObject is set, so System.Timers.Timer raises Elapsed on thread-pool
        /// threads. All four events therefore reach handlers off the UI thread and may overlap.
        /// </summary>
        public event StaticInfoUpdatedHandler StaticInfoUpdated;
        public event PhysicsUpdatedHandler PhysicsUpdated;
        public event GraphicsUpdatedHandler GraphicsUpdated;
        public event GameStatusChangedHandler GameStatusChanged;

        private readonly Timer connectTimer = new Timer(1000);
        /// <summary>
        /// Physics is read every 10 ms, graphics every 100 ms and static info every second. Each
        /// timer repeats until stopped.
        /// </summary>
        private readonly Timer physicsTimer = new Timer(10);
        private readonly Timer graphicsTimer = new Timer(100);
        private readonly Timer staticInfoTimer = new Timer(1000);
        /// <summary>
        /// Holds every map and view that OpenPage creates, so CloseMaps can dispose them all,
        /// including those opened before a later page failed to open.
        /// </summary>
        private readonly List<IDisposable> opened = new List<IDisposable>();
        private MemoryMappedViewAccessor physicsView;
        private MemoryMappedViewAccessor graphicsView;
        private MemoryMappedViewAccessor staticInfoView;
        /// <summary>
        /// Starts at AC_OFF, so a first graphics read with status AC_OFF raises no
        /// GameStatusChanged, while a first read of AC_LIVE raises it once.
        /// </summary>
        private AC_STATUS gameStatus = AC_STATUS.AC_OFF;

        public ACCGame()
        {
            connectTimer.Elapsed += (sender, e) => Connect();
            physicsTimer.Elapsed += (sender, e) => PhysicsUpdated?.Invoke(this, new PhysicsEventArgs(ReadPage<Physics>(physicsView)));
            graphicsTimer.Elapsed += GraphicsTimer_Elapsed;
            staticInfoTimer.Elapsed += (sender, e) => StaticInfoUpdated?.Invoke(this, new StaticInfoEventArgs(ReadPage<StaticInfo>(staticInfoView)));
        }

        /// <summary>
        /// Opens the maps, or starts the timer that tries again, and returns at once.
        /// </summary>
        public void Start()
        {
            Connect();
        }

        public void Stop()
        {
            connectTimer.Stop();
            physicsTimer.Stop();
            graphicsTimer.Stop();
            staticInfoTimer.Stop();
            CloseMaps();
        }

        private void Connect()
        {
            try
            {
                physicsView = OpenPage<Physics>("Local\\acpmf_physics");
                graphicsView = OpenPage<Graphics>("Local\\acpmf_graphics");
                staticInfoView = OpenPage<StaticInfo>("Local\\acpmf_static");
            }
            catch (FileNotFoundException)
            {
                // The game is not running a session yet.
                CloseMaps();
                connectTimer.Start();
                return;
            }
            // Reached only when all three views are set, which the read timers' handlers need.
            connectTimer.Stop();
            physicsTimer.Start();
            graphicsTimer.Start();
            staticInfoTimer.Start();
        }

        private MemoryMappedViewAccessor OpenPage<T>(string mapName) where T : struct
        {
            MemoryMappedFile map = MemoryMappedFile.OpenExisting(mapName, MemoryMappedFileRights.Read);
            opened.Add(map);
            // The view spans only Marshal.SizeOf<T>() bytes, the part of the page the struct
            // covers; for Physics that is 280.
            MemoryMappedViewAccessor view = map.CreateViewAccessor(0, Marshal.SizeOf<T>(), MemoryMappedFileAccess.Read);
            opened.Add(view);
            return view;
        }

        private void CloseMaps()
        {
            physicsView = graphicsView = staticInfoView = null;
            opened.ForEach(x => x.Dispose());
            opened.Clear();
        }

        private void GraphicsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Graphics graphics = ReadPage<Graphics>(graphicsView);
            GraphicsUpdated?.Invoke(this, new GraphicsEventArgs(graphics));
            if (graphics.status != gameStatus)
            {
                gameStatus = graphics.status;
                GameStatusChanged?.Invoke(this, new GameStatusEventArgs(gameStatus));
            }
        }

        private static T ReadPage<T>(MemoryMappedViewAccessor view) where T : struct
        {
            byte[] page = new byte[Marshal.SizeOf<T>()];
            view.ReadArray(0, page, 0, page.Length);
            return FromBytes<T>(page);
        }

        /// <summary>
        /// Turns a page's bytes, laid out as the game writes them, into its struct.
        /// </summary>
        internal static T FromBytes<T>(byte[] page) where T : struct
        {
            // Pinning stops the garbage collector from moving the array while PtrToStructure reads
            // through its address, and the finally frees the handle even if marshalling throws.
            // The array must hold at least Marshal.SizeOf<T>() bytes.
            GCHandle handle = GCHandle.Alloc(page, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
