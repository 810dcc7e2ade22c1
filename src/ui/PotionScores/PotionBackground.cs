using Otter;

namespace BubbleGame.ui.PotionScores
{
    /// <summary>
    /// Does its work in its first Update and then removes itself. Each instance acts once: it ends
    /// the potion round early when every item was eaten, and it always clears
    /// IsMusicPotionThemeOver.
    /// </summary>
    public class PotionBackground : Entity
    {
        //true when the players ate every potion item, false when the potion time ran out
        private bool _isAllEaten;

        public PotionBackground(int x, int y, bool isAllEaten) : base()
        {
            X = x;
            Y = y;
            _isAllEaten = isAllEaten;
        }

        public override void Update()
        {
            base.Update();

            //when the time runs out, Shared has already done this, but when every item is eaten nothing else ends the potion round...
            if (_isAllEaten)
            {
                //stop that bonus level music...
                Global.music.Stop();

                //stop the potion countdown so Shared does not run the potion round anymore
                Global.IsGreenPotion = false;
                Global.IsBluePotion = false;
                Global.IsRedPotion = false;
                Global.IsRainbowPotion = false;

                //Shared clears the bubbles and marks the round won once this timer runs out...
                Global.CollectionTimer = 200;
                Global.HasLastFruitLanded = true;
            }

            //the bonus music is stopped now, so the next potion round can play it again
            Global.IsMusicPotionThemeOver = false;

            // Removing here keeps the round-ending steps above from repeating on later frames.
            RemoveSelf();
        }
    }
}
