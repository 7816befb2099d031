/*
 * Runs a two-player shooting game on a 500 by 700 form, with player1 at the bottom firing upward
 * and player2 at the top firing downward. A 16 ms Windows Forms timer drives each frame: it
 * refills energy, moves ships and shots, runs hit detection, then invalidates the form so OnPaint
 * draws the new state. Key releases set movement flags and fire shots costing 50 energy each. Each
 * player's shots live in their own list and are tested only against the opposite ship; the field
 * bounds 500 and 700 are hard-coded in player and ball.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WindowsFormsApp1
{
    public class twoplayer : Form
    {
        public string DataStr { get; set; }
        Bitmap p1;
        Bitmap p2;
        Bitmap ballsBitmap;
        bool shot1Ok = true;
        Timer timer = new Timer();
        player player1;
        player player2;
        List<ball> balls1 = new List<ball>();
        List<ball> balls2 = new List<ball>();
        int TickCount = 0;

        //以下コードの生成はコンポーネントに必要です
        private System.ComponentModel.IContainer components = null;
        public twoplayer()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            GetBitmaps();
            InitTimer();
            player1 = new player(p1, true);
            player2 = new player(p2, false);
        }
        void GetBitmaps()
        {
            p1 = Properties.Resources.着陸船;
            p2 = Properties.Resources.着陸船;
            // Rotate180FlipX amounts to a vertical mirror, so the top ship faces down toward
            // player1.
            p2.RotateFlip(RotateFlipType.Rotate180FlipX);
            ballsBitmap = Properties.Resources.shot;
        }
        void InitTimer()
        {
            timer.Interval = 16;
            timer.Tick += Timer_Tick;
            timer.Start();
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            TickCount++;

            // Energy grows by one per tick up to 500, so an empty bar refills in 500 ticks, about
            // eight seconds at 16 ms.
            if (player1.energy < 500)
            {
                player1.energy++;
            }
            if (player2.energy < 500)
            {
                player2.energy++;
            }
            player1.move();
            player2.move();
            // Shots move before hit detection so collisions use this frame's positions, and
            // Invalidate comes last so the paint shows ships already marked dead.
            moveshots();
            HitJudge();
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (var b in balls1)
            {
                b.draw(e.Graphics);
            }
            foreach (var b in balls2)
            {
                b.draw(e.Graphics);
            }
            player1.Draw(e.Graphics);
            player2.Draw(e.Graphics);
            base.OnPaint(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Movement changes on key release and then persists: releasing A sets leftward travel
            // and clears rightward, and the ship keeps going until the opposite key is released or
            // player.move stops it at an edge.
            if (e.KeyCode == Keys.A)
            {
                player1.MoveR = false;
                player1.MoveL = true;
            }
            if (e.KeyCode == Keys.D)
            {
                player1.MoveL = false;
                player1.MoveR = true;
            }
            if (e.KeyCode == Keys.J)
            {
                player2.MoveR = false;
                player2.MoveL = true;
            }
            if (e.KeyCode == Keys.L)
            {
                player2.MoveL = false;
                player2.MoveR = true;
            }
            // A shot needs a living ship and more than 50 energy and costs exactly 50, so energy
            // never drops below zero from firing.
            if (e.KeyCode == Keys.Q && shot1Ok && !player1.IsDead && player1.energy > 50)
            {
                shot1();
            }
            if (e.KeyCode == Keys.U && !player2.IsDead && player2.energy > 50)
            {
                shot2();
            }
            base.OnKeyUp(e);
        }
        private void shot1()
        {
            player1.energy -= 50;
            // Centres the shot on the ship, e.g. a ship at x 220 that is 60 wide with a 16-wide
            // shot bitmap gives 220 + 30 - 8 = 242; the shot starts at the ship's top, moving 5 px
            // up per tick with a 15 by 15 hit box.
            var x = player1.x + p1.Width / 2 - ballsBitmap.Width / 2;
            balls1.Add(new ball(ballsBitmap, x, player1.y, 0, -5, 15, 15));
        }
        private void waveshot1()
        {
            player2.energy -= 50;
            var x = player2.x + p2.Width / 2 - ballsBitmap.Width / 2;
            balls2.Add(new ball(ballsBitmap, x, player2.y, 0, -5, 15, 15));
        }


        private void shot2()
        {
            player2.energy -= 50;
            var x = player2.x + p2.Width / 2 - ballsBitmap.Width / 2;
            // Starts at the top edge of player2's ship and moves 5 px down per tick, passing
            // through its own ship; balls2 is only tested against player1, so it cannot hit its
            // shooter.
            balls2.Add(new ball(ballsBitmap, x, player2.y, 0, 5, 15, 15));
        }
        private void moveshots()
        {
            foreach (var b in balls1)
            {
                b.move();
            }
            foreach (var b in balls2)
            {
                b.move();
            }
        }

        /// <summary>
        /// 四角同士の当たり判定
        /// </summary>
        private bool IsHit(Rectangle rect1, Rectangle rect2)
        {
            // Uses strict comparisons, so rectangles that merely touch still count as a hit: with
            // rect1 at X 0 and Width 10, Right is 10, and rect2 with Left 10 passes every check.
            if (rect1.Right < rect2.Left) return false;
            if (rect1.Bottom < rect2.Top) return false;
            if (rect2.Right < rect1.Left) return false;
            if (rect2.Bottom < rect1.Top) return false;
            return true;
        }
        /// <summary>
        /// プレイヤー
        /// </summary>
        private bool IsHit(player player, ball ball)
        {
            var rect1 = new Rectangle(player.x, player.y, player.Bitmap.Width, player.Bitmap.Height);
            var rect2 = new Rectangle((int)ball.x, (int)ball.y, (int)ball.w, (int)ball.h);
            return IsHit(rect1, rect2);
        }
        private void HitJudge()
        {
            // A dead ship is no longer hit, but both lists are still pruned.
            // Only the first overlapping shot is removed; any other overlapping shots stay in the
            // list.
            var hit1 = player2.IsDead ? null : balls1.FirstOrDefault(x => IsHit(player2, x));
            if (hit1 != null)
            {
                balls1.Remove(hit1);
                // A dead ship is no longer drawn and can't fire, though player.move still moves it
                // and its energy keeps refilling.
                player2.IsDead = true;
            }
            // Drops shots that ball.move marked as off-screen; the list is rebuilt each tick
            // rather than edited in place.
            balls1 = balls1.Where(x => !x.IsDead).ToList();

            var hit2 = player1.IsDead ? null : balls2.FirstOrDefault(x => IsHit(player1, x));
            if (hit2 != null)
            {
                balls2.Remove(hit2);
                player1.IsDead = true;
            }
            balls2 = balls2.Where(x => !x.IsDead).ToList();
        }
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not added to components, so it has to be disposed here.
                timer.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // twoplayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(500, 700);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "twoplayer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "着陸ゲーム";
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// Holds one ship's position, energy and direction flags; P1 chooses the bottom side and blue
    /// colours, otherwise the top side and red.
    /// </summary>
    public class player
    {
        public double energy { get; set; } = 0;
        public Bitmap Bitmap { get; set; }
        public int x { get; set; }
        public int y { get; set; }
        public bool IsDead { get; set; }
        public bool P1 = false;
        public bool MoveL = false;
        public bool MoveR = false;
        public player(Bitmap bitmap, bool p_1)
        {
            Bitmap = bitmap;
            x = (500 - Bitmap.Width) / 2;
            // Precedence applies 140 - Height only to player2, so its ship's bottom edge sits at y
            // 140; player1's top edge is at 560.
            y = p_1 ? 560 : 140 - Bitmap.Height;
            IsDead = false;
            P1 = p_1;
        }
        public void move()
        {
            // Moves 3 px per tick and stops short of the edges: with a 60-wide bitmap at x 436,
            // 436 + 63 = 499 allows a step to 439, after which 502 blocks it; leftward stops once
            // x is 3 or less.
            if (MoveR && x + Bitmap.Width + 3 < 500)
            {
                x += 3;
            }
            if (MoveL && x > 3)
            {
                x -= 3;
            }
        }
        public void Draw(Graphics graphics)
        {
            Brush BRedL = new SolidBrush(Color.FromArgb(120, 237, 26, 61));
            Brush BBlueL = new SolidBrush(Color.FromArgb(120, 0, 103, 172));
            Brush BRedE = new SolidBrush(Color.FromArgb(255, 237, 26, 61));
            Brush BBlueE = new SolidBrush(Color.FromArgb(255, 0, 103, 172));
            // Translucent bar whose length equals energy: player1's grows from the left edge along
            // the bottom 41 px (y 659 to 700), player2's from the right edge along the top.
            graphics.FillRectangle(P1 ? BBlueL : BRedL, P1 ? 0 : 500 - (float)energy, P1 ? 659 : 0, (float)energy, 41);
            // One solid 41 px square per full 50 energy, spaced 49.2 px: 175 energy gives 3
            // squares and 500 gives 10, the last ending at x 492; player2's are mirrored from the
            // right.
            for (int i = 0; i < (int)(energy / 50); i++)
            {
                graphics.FillRectangle(P1 ? BBlueE : BRedE, P1 ? 8.2f + 49.2f * i : 450.8f - 49.2f * i, P1 ? 659 : 0, 41, 41);
            }
            if (!IsDead)
            {
                graphics.DrawImage(Bitmap, new Point(x, y));
            }
            BRedL.Dispose();
            BBlueL.Dispose();
            BRedE.Dispose();
            BBlueE.Dispose();
        }
    }
    
    /// <summary>
    /// A moving shot with a fixed per-tick velocity and its own hit-box size, separate from its
    /// bitmap.
    /// </summary>
    class ball
    {
        public Bitmap Bitmap { get; set; }
        public double x { get; set; }
        public double y { get; set; }
        public double vx { get; set; }
        public double vy { get; set; }
        public double w { get; set; }
        public double h { get; set; }

        public bool IsDead { get; set; }
        public ball(Bitmap bitmap, int Startx, int Starty, double Vx, double Vy, double h, double w)
        {
            Bitmap = bitmap;
            x = Startx;
            y = Starty;
            this.h = h;
            this.w = w;
            vx = Vx;
            vy = Vy;
        }
        public void draw(Graphics graphics)
        {
            if (!IsDead)
            {
                graphics.DrawImage(Bitmap, new Point((int)x, (int)y));
            }
        }
        public void move()
        {
            x += vx;
            y += vy;
            // A shot is marked dead only once entirely outside the 500 by 700 field, e.g. y -16
            // with h 15 gives -1 < 0; it keeps moving until HitJudge removes it.
            if (x + w < 0 || x > 500 || y + h < 0 || y > 700) IsDead = true;
        }
    }
}
