/*
 * Declares the game's status and flag codes and three structs whose sequential layout mirrors the
 * start of each shared page, so Marshal.PtrToStructure can fill them straight from the page bytes.
 * Fields follow one another on boundaries of at most 4 bytes. Ints, floats and enums take 4 bytes
 * each, fixed arrays take their count times 4, and fixed strings hold UTF-16 characters at 2 bytes
 * each. Marshal.SizeOf of each struct sets how many bytes ACCGame maps and copies, so adding,
 * removing or reordering a field shifts every later offset.
 */
using System.Runtime.InteropServices;

namespace ACCLib.ACCSharedMemory
{
    /// <summary>
    /// The game's status on the graphics page.
    /// </summary>
    public enum AC_STATUS
    {
        AC_OFF = 0,
        AC_REPLAY = 1,
        AC_LIVE = 2,
        AC_PAUSE = 3
    }

    public enum AC_FLAG_TYPE
    {
        AC_NO_FLAG = 0,
        AC_BLUE_FLAG = 1,
        AC_YELLOW_FLAG = 2,
        AC_BLACK_FLAG = 3,
        AC_WHITE_FLAG = 4,
        AC_CHECKERED_FLAG = 5,
        AC_PENALTY_FLAG = 6
    }

    /// <summary>
    /// The physics page (Local\acpmf_physics) from its start up to turboBoost.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
    public struct Physics
    {
        /// <summary>
        /// PacketId is at 0 and each following scalar adds 4 bytes, so SpeedKmh sits at 28 and
        /// Velocity at 32.
        /// </summary>
        public int PacketId;
        public float Gas;
        public float Brake;
        public float Fuel;
        public int Gear;
        public int Rpms;
        public float SteerAngle;
        public float SpeedKmh;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] Velocity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] AccG;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] WheelSlip;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] WheelLoad;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] WheelsPressure;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] WheelAngularSpeed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] TyreWear;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] TyreDirtyLevel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] TyreCoreTemperature;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] CamberRAD;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] SuspensionTravel;
        /// <summary>
        /// Two 3-float and nine 4-float arrays take 168 bytes starting at 32, so Drs sits at 200.
        /// </summary>
        public float Drs;
        public float TC;
        public float Heading;
        public float Pitch;
        public float Roll;
        public float CgHeight;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public float[] CarDamage;
        public int NumberOfTyresOut;
        public int PitLimiterOn;
        public float Abs;
        public float KersCharge;
        public float KersInput;
        public int AutoShifterOn;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] RideHeight;
        /// <summary>
        /// TurboBoost at 276 ends the struct, making Marshal.SizeOf&lt;Physics&gt;() 280.
        /// </summary>
        public float TurboBoost;
    }

    /// <summary>
    /// The graphics page (Local\acpmf_graphics) from its start up to isInPitLane.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
    public struct Graphics
    {
        public int packetId;
        /// <summary>
        /// Read as a 4-byte int at offset 4. A number outside 0 to 3 still converts, giving an
        /// unnamed AC_STATUS value.
        /// </summary>
        public AC_STATUS status;
        public int session;
        /// <summary>
        /// Each 15-character field takes 30 bytes, so the four time strings fill bytes 12 to 132.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string currentTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string lastTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string bestTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string split;
        public int completedLaps;
        public int position;
        public int iCurrentTime;
        public int iLastTime;
        public int iBestTime;
        public float sessionTimeLeft;
        public float distanceTraveled;
        public int isInPit;
        public int currentSectorIndex;
        public int lastSectorTime;
        public int numberOfLaps;
        /// <summary>
        /// Takes 66 bytes, from 176 to 242. The next float is aligned up to 244, which leaves two
        /// padding bytes and puts normalizedCarPosition at 248.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string tyreCompound;
        public float replayTimeMultiplier;
        public float normalizedCarPosition;
        public int activeCars;
        // 60 cars, three coordinates each.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 180)]
        public float[] carCoordinates;
        /// <summary>
        /// carCoordinates ends at 976 and these 60 ints end at 1216. isInPitLane at 1236 closes the
        /// struct at 1240 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public int[] carID;
        public int playerCarID;
        public float penaltyTime;
        public AC_FLAG_TYPE flag;
        public int penalty;
        public int idealLineOn;
        public int isInPitLane;
    }

    /// <summary>
    /// The static page (Local\acpmf_static), its leading fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
    public struct StaticInfo
    {
        /// <summary>
        /// The two version strings take 30 bytes each, so NumberOfSessions is at 60, NumCars at 64,
        /// CarModel spans 68 to 134 and Track spans 134 to 200.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string SMVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string ACVersion;
        public int NumberOfSessions;
        public int NumCars;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string CarModel;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string Track;
    }
}
