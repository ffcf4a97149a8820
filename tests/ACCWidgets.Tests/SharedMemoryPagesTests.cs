/*
 * Builds zero-filled byte pages by hand, writes values at fixed offsets and checks that
 * ACCGame.FromBytes places them in the right struct fields. Each page is exactly Marshal.SizeOf of
 * its struct: 280, 1240 and 200 bytes.
 */
using ACCLib.ACCSharedMemory;
using System;
using Xunit;

namespace ACCWidgets.Tests
{
    public class SharedMemoryPagesTests
    {
        /// <summary>
        /// BitConverter writes in the machine's own byte order, which is what FromBytes reads back
        /// on the same machine.
        /// </summary>
        private static void Put(byte[] page, int offset, float value) => BitConverter.GetBytes(value).CopyTo(page, offset);
        private static void Put(byte[] page, int offset, int value) => BitConverter.GetBytes(value).CopyTo(page, offset);

        [Fact]
        public void FieldsTheWidgetReadsSitAtTheGamesPageOffsets()
        {
            byte[] physicsPage = new byte[280];
            Put(physicsPage, 4, 0.75f);
            Put(physicsPage, 8, 0.25f);
            Put(physicsPage, 16, 3);
            Put(physicsPage, 20, 7250);
            Put(physicsPage, 24, -0.5f);
            Put(physicsPage, 28, 212.5f);
            // AccG follows eight 4-byte fields and three Velocity floats: 32 + 12 = 44. Its third
            // entry is at 44 + 8 = 52.
            Put(physicsPage, 44, 1.5f);
            Put(physicsPage, 52, -0.8f);
            // SuspensionTravel starts at 184, so its fourth entry is at 196. CarDamage starts at
            // 224, so its fifth entry is at 240.
            Put(physicsPage, 184, 0.01f);
            Put(physicsPage, 196, 0.04f);
            Put(physicsPage, 224, 60f);
            Put(physicsPage, 240, 12f);
            Put(physicsPage, 276, 0.9f);
            Physics physics = ACCGame.FromBytes<Physics>(physicsPage);
            Assert.Equal(0.75f, physics.Gas);
            Assert.Equal(0.25f, physics.Brake);
            Assert.Equal(3, physics.Gear);
            Assert.Equal(7250, physics.Rpms);
            Assert.Equal(-0.5f, physics.SteerAngle);
            Assert.Equal(212.5f, physics.SpeedKmh);
            Assert.Equal(new[] { 1.5f, 0f, -0.8f }, physics.AccG);
            Assert.Equal(new[] { 0.01f, 0f, 0f, 0.04f }, physics.SuspensionTravel);
            Assert.Equal(new[] { 60f, 0f, 0f, 0f, 12f }, physics.CarDamage);
            Assert.Equal(0.9f, physics.TurboBoost);

            byte[] graphicsPage = new byte[1240];
            Put(graphicsPage, 4, (int)AC_STATUS.AC_LIVE);
            Put(graphicsPage, 160, 1);
            // The two padding bytes after tyreCompound push normalizedCarPosition to 248. Without
            // that alignment this value would land in the wrong field.
            Put(graphicsPage, 248, 0.015f);
            Put(graphicsPage, 1224, (int)AC_FLAG_TYPE.AC_YELLOW_FLAG);
            Put(graphicsPage, 1236, 1);
            Graphics graphics = ACCGame.FromBytes<Graphics>(graphicsPage);
            Assert.Equal(AC_STATUS.AC_LIVE, graphics.status);
            Assert.Equal(1, graphics.isInPit);
            Assert.Equal(0.015f, graphics.normalizedCarPosition);
            Assert.Equal(AC_FLAG_TYPE.AC_YELLOW_FLAG, graphics.flag);
            Assert.Equal(1, graphics.isInPitLane);

            byte[] staticPage = new byte[200];
            // Strings are written as UTF-16 to match the structs' CharSet.Unicode marshalling. The
            // zero bytes left in each field end the string.
            System.Text.Encoding.Unicode.GetBytes("1.9").CopyTo(staticPage, 0);
            Put(staticPage, 64, 30);
            // CarModel follows two 30-byte strings and two ints, at 60 + 8 = 68. Track follows
            // CarModel's 66 bytes, at 134.
            System.Text.Encoding.Unicode.GetBytes("ferrari_296_gt3").CopyTo(staticPage, 68);
            System.Text.Encoding.Unicode.GetBytes("spa").CopyTo(staticPage, 134);
            StaticInfo staticInfo = ACCGame.FromBytes<StaticInfo>(staticPage);
            Assert.Equal("1.9", staticInfo.SMVersion);
            Assert.Equal(30, staticInfo.NumCars);
            Assert.Equal("ferrari_296_gt3", staticInfo.CarModel);
            Assert.Equal("spa", staticInfo.Track);
        }
    }
}
