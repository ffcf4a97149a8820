/*
 * Delegates and argument classes that carry each page struct, or a new status, from ACCGame's
 * timer handlers to subscribers. Each argument class takes its value in the constructor and
 * exposes it through a property with a private setter.
 */
using System;

namespace ACCLib.ACCSharedMemory
{
    public delegate void PhysicsUpdatedHandler(object sender, PhysicsEventArgs e);
    public delegate void GraphicsUpdatedHandler(object sender, GraphicsEventArgs e);
    public delegate void StaticInfoUpdatedHandler(object sender, StaticInfoEventArgs e);
    public delegate void GameStatusChangedHandler(object sender, GameStatusEventArgs e);

    public class PhysicsEventArgs : EventArgs
    {
        public PhysicsEventArgs(Physics physics)
        {
            Physics = physics;
        }

        public Physics Physics { get; private set; }
    }

    public class GraphicsEventArgs : EventArgs
    {
        public GraphicsEventArgs(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }

    public class StaticInfoEventArgs : EventArgs
    {
        public StaticInfoEventArgs(StaticInfo staticInfo)
        {
            StaticInfo = staticInfo;
        }

        public StaticInfo StaticInfo { get; private set; }
    }

    public class GameStatusEventArgs : EventArgs
    {
        public GameStatusEventArgs(AC_STATUS gameStatus)
        {
            GameStatus = gameStatus;
        }

        /// <summary>
        /// The status the graphics page reported on the first read where it differed from the
        /// previous one.
        /// </summary>
        public AC_STATUS GameStatus { get; private set; }
    }
}
