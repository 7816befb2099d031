/*
 * Drives a twoplayer match without a window or a running clock. Tests release keys through OnKeyUp
 * and advance the game by calling Timer_Tick directly. They then check ship movement, energy,
 * shots, hits and drawing through the form's private fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static WindowsFormsApp1.Tests.Reflect;

namespace WindowsFormsApp1.Tests
{
    public class MatchTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts a fresh match, and
        /// Dispose frees that match's form.
        /// </summary>
        readonly twoplayer match = new twoplayer();
        readonly player player1;
        readonly player player2;

        public MatchTests()
        {
            player1 = Field<player>(match, "player1");
            player2 = Field<player>(match, "player2");
        }

        public void Dispose() => match.Dispose();

        List<ball> Balls1 => Field<List<ball>>(match, "balls1");
        List<ball> Balls2 => Field<List<ball>>(match, "balls2");

        /// <summary>
        /// The match acts on key release, so each call is one key press.
        /// </summary>
        void Release(Keys key) => Call(match, "OnKeyUp", new KeyEventArgs(key));

        void Tick(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Call(match, "Timer_Tick", match, EventArgs.Empty);
            }
        }

        [Fact]
        public void DirectionLatchesOnReleaseAndStaysInsideTheWidth()
        {
            var start = player1.x;
            Release(Keys.A);
            // Two ticks after A give start - 6, so a ship moves 3 px per tick.
            Tick(2);
            Assert.Equal(start - 6, player1.x);
            Release(Keys.D);
            // D reverses the held direction: start - 6 + 3 = start - 3.
            Tick();
            Assert.Equal(start - 3, player1.x);

            Release(Keys.L);
            // 200 ticks × 3 px = 600 px, more than the 500 px width. The ship must stop at the
            // edge, up to one 3 px step short of it.
            Tick(200);
            Assert.InRange(player2.x + player2.Bitmap.Width, 498, 500);
            Release(Keys.J);
            Tick(200);
            Assert.InRange(player2.x, 0, 3);
        }

        [Fact]
        public void FiringNeedsMoreThanFiftyEnergyAndCostsFifty()
        {
            // Fifty ticks give exactly 50 energy, which is not enough to fire. The 51st tick gives
            // 51, and a shot leaves 51 - 50 = 1.
            Tick(50);
            Release(Keys.Q);
            Assert.Empty(Balls1);

            Tick();
            Release(Keys.Q);
            Release(Keys.U);
            Assert.Equal(1, player1.energy);
            Assert.Equal(1, player2.energy);
            var shot1 = Assert.Single(Balls1);
            var shot2 = Assert.Single(Balls2);
            // The shot is centred on the ship with integer division.
            Assert.Equal(player1.x + player1.Bitmap.Width / 2 - shot1.Bitmap.Width / 2, shot1.x);

            Tick();
            Assert.True(shot1.y < player1.y, "player1 fires upward");
            Assert.True(shot2.y > player2.y, "player2 fires downward");

            // 1 + 600 ticks would pass 500, so energy is capped at 500.
            Tick(600);
            Assert.Equal(500, player1.energy);
            Assert.Equal(500, player2.energy);
        }

        [Fact]
        public void ShotThatOverlapsTheOtherShipKillsItAndIsRemoved()
        {
            Tick(51);
            Release(Keys.Q);
            Tick(100);

            Assert.True(player2.IsDead);
            Assert.False(player1.IsDead);
            Assert.Empty(Balls1);
            // After 151 ticks player2 has energy to spare, so the empty list shows that a dead
            // ship cannot fire.
            Release(Keys.U);
            Assert.Empty(Balls2);
            using (var canvas = new Bitmap(500, 700))
            using (var graphics = Graphics.FromImage(canvas))
            {
                Call(match, "OnPaint", new PaintEventArgs(graphics, new Rectangle(0, 0, 500, 700)));
                // On a transparent canvas, alpha 0 inside the dead ship's bounds means it was not
                // drawn.
                Assert.Equal(0, canvas.GetPixel(player2.x + 30, player2.y + 20).A);
                Assert.NotEqual(0, canvas.GetPixel(player1.x + 30, player1.y + 20).A);
            }
        }

        [Fact]
        public void ShotsThatLeaveTheAreaAreDropped()
        {
            Release(Keys.L);
            Tick(51);
            Release(Keys.U);
            Tick(150);

            Assert.False(player1.IsDead);
            Assert.Empty(Balls2);
        }
    }
}
