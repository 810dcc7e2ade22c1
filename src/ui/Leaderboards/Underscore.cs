/*
 * Draws faint 6 by 2 white marks that stay at 0.2 alpha until the matching player's HighScoreSet
 * flag in Global becomes true, then turn fully transparent. There is one class per player,
 * identical apart from the flag each reads. The row scanners set those flags to true after a
 * successful save and to false on a failed pass, so the marks vanish after a save and stay after a
 * failed pass.
 */
using Otter;

namespace BubbleGame.ui.Leaderboards
{
    class Underscore : Entity
    {
        /// <summary>
        /// The rectangle is created per instance, so changing one mark's alpha leaves the others
        /// unaffected.
        /// </summary>
        Image image = Image.CreateRectangle(6, 2, Color.White);

        public Underscore(float x, float y) : base()
        {
            this.X = x;
            this.Y = y;

            image.Alpha = 0.2f;

            Graphic = AddGraphic(image);
        }

        public override void Update()
        {
            base.Update();

            // Checked every frame, so the mark reappears if Global.PlayerOneHighScoreSet later
            // goes back to false.
            if (Global.PlayerOneHighScoreSet == false)
            {
                image.Alpha = 0.2f;
            }
            else
            {
                image.Alpha = 0;
            }
        }

        public override void Render()
        {
            base.Render();
        }
    }

    class Underscore2 : Entity
    {
        Image image = Image.CreateRectangle(6, 2, Color.White);

        public Underscore2(float x, float y) : base()
        {
            this.X = x;
            this.Y = y;

            image.Alpha = 0.2f;

            Graphic = AddGraphic(image);
        }

        public override void Update()
        {
            base.Update();

            // Follows Global.PlayerTwoHighScoreSet in the same way.
            if (Global.PlayerTwoHighScoreSet == false)
            {
                image.Alpha = 0.2f;
            }
            else
            {
                image.Alpha = 0;
            }
        }

        public override void Render()
        {
            base.Render();
        }
    }

    class Underscore3 : Entity
    {
        Image image = Image.CreateRectangle(6, 2, Color.White);

        public Underscore3(float x, float y) : base()
        {
            this.X = x;
            this.Y = y;

            image.Alpha = 0.2f;

            Graphic = AddGraphic(image);
        }

        public override void Update()
        {
            base.Update();

            // Follows Global.PlayerThreeHighScoreSet, which RowScanner3 sets to true after saving
            // and to false when its row fails.
            if (Global.PlayerThreeHighScoreSet == false)
            {
                image.Alpha = 0.2f;
            }
            else
            {
                image.Alpha = 0;
            }
        }

        public override void Render()
        {
            base.Render();
        }
    }

    class Underscore4 : Entity
    {
        Image image = Image.CreateRectangle(6, 2, Color.White);

        public Underscore4(float x, float y) : base()
        {
            this.X = x;
            this.Y = y;

            image.Alpha = 0.2f;

            Graphic = AddGraphic(image);
        }

        public override void Update()
        {
            base.Update();

            // Follows Global.PlayerFourHighScoreSet, which RowScanner4 sets when it reaches the
            // end of its row.
            if (Global.PlayerFourHighScoreSet == false)
            {
                image.Alpha = 0.2f;
            }
            else
            {
                image.Alpha = 0;
            }
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
