/*
 * A stationary GIRL-type character matching Girl and Girl2 except for its frame range. It starts
 * on the shared frame 0, and its pop, decend and hug animations use frames 22 to 31 of the girls
 * sheet.
 */
using Otter;

namespace BubbleGame.entities.items
{
    public class Girl3 : Entity
    {
        Spritemap<string> _spriteMap;

        public Girl3(float x, float y)
        {
            this.X = x;
            this.Y = y;

            // The 32x32 hitbox uses the GIRL collision type and is shifted 1 pixel right and 1
            // pixel down.
            this.SetHitbox(32, 32, (int)Global.Type.GIRL);
            this.Collider.X = 1;
            this.Collider.Y = 1;
            this._spriteMap = new Spritemap<string>("assets/gfx/Player/girls.png", 32, 32, null);
            this._spriteMap.Add("main", new int[1] { 0 }, new float[2] { 7.0f, 7.0f });
            this._spriteMap.Add("pop", new int[4] { 22,23,24,25 }, new float[2] { 7.0f, 7.0f });
            this._spriteMap.Add("decend", new int[1] { 26 }, new float[2] { 7.0f, 7.0f });
            this._spriteMap.Add("hug", new int[5] { 27,28,29,30,31 }, new float[2] { 17.0f, 17.0f });
            this._spriteMap.Play("main");
            this.Graphic = _spriteMap;
        }

        public override void Update()
        {
            base.Update();

        }

        public override void Render()
        {
            base.Render();
        }

        /// <summary>
        /// Plays only when the requested name differs from the current one, so calling it every
        /// update does not reset the animation to its start.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        public void Destroy()
        {
            this.RemoveSelf();
        }
    }
}
