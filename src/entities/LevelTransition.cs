/*
 * Plays an eight-frame transition animation and, once it reaches its last frame, replaces the
 * current scene with a BadEnding scene.
 */
using BubbleGame.scenes.Levels;
using Otter;

namespace BubbleGame.entities
{
    class LevelTransition : Entity
    {
        Spritemap<string> _spriteMap;

        public LevelTransition()
        {
            _spriteMap = new Spritemap<string>("assets/gfx/maps/levelEndTransition/transitionCollab.png", 1443, 962);
            _spriteMap.Add("main",
                            new int[] { 0, 1, 2, 3, 4, 5, 6, 7 },
                            new float[] { 30, 30 });
            Graphic = _spriteMap;

            _spriteMap.Play("main", true);

            Layer = 1;
        }

        public override void Update()
        {
            base.Update();

            // Frame index 7 is the last of the eight frames listed, so the scene swap fires as
            // soon as that frame is showing.
            if (_spriteMap.CurrentAnim == "main" && _spriteMap.CurrentFrameIndex == 7)
            {
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new BadEnding());
            }
        }
    }
}
