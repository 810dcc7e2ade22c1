namespace BubbleGame.ui
{
   using Otter;
   

   /// <summary>
   /// One glyph of a 5 by 5 pixel font, cut from SmallWhiteNumbers.png and tinted with the given
   /// color. Set c to change the glyph; the new frame shows from the next Update.
   /// </summary>
   public class SmallNumbers : Entity
   {
      private Spritemap<string> sprite;
      private float x_;
      public string c = "";

      public SmallNumbers(float x, float y, string charToDisplay, Color color, float scale = 1.0f, int layer = 1)
      {
         this.X = x;
         this.Y = y;
         this.c = charToDisplay;
         this.x_ = x;
         // The hitbox stays 5 by 5 whatever the scale, since the scale is set on the sprite only.
         this.SetHitbox(5, 5, (int)Global.Type.SMALLNUMBERS);
         this.sprite = new Spritemap<string>("assets/gfx/ui/SmallWhiteNumbers.png", 5, 5);
         // Animations are looked up by name, so they must be added before the first Play below.
         this.addSprites();
         // The glyph starts on the frame that empty and space map to in Update, and keeps it until
         // the first Update reads c.
         this.sprite.Play("12", true);
         this.sprite.Color = new Color(color);
         this.sprite.Scale = scale;
         this.Graphic = this.sprite;
         this.Layer = layer;
      }
      
      /// <summary>
      /// Runs every frame and replays the animation that matches c. The tests exclude each other,
      /// so their order has no effect. A value with no match, null included, plays nothing and
      /// leaves the last matched frame, or frame 12 from the constructor.
      /// </summary>
      public override void Update()
      {
         base.Update();

         // Empty and space share frame 12.
         if (c == "")
         {
            this.sprite.Play("12", true);
         }
         
         if (c == " ")
         {
            this.sprite.Play("12", true);
         }
         
         if (c == "0")
         {
            this.sprite.Play("0", true);
         }
         
         if (c == "1")
         {
            this.sprite.Play("1", true);
         }
         
         if (c == "2")
         {
            this.sprite.Play("2", true);
         }
         
         if (c == "3")
         {
            this.sprite.Play("3", true);
         }
         
         if (c == "4")
         {
            this.sprite.Play("4", true);
         }
         
         if (c == "5")
         {
            this.sprite.Play("5", true);
         }
         
         if (c == "6")
         {
            this.sprite.Play("6", true);
         }
         
         if (c == "7")
         {
            this.sprite.Play("7", true);
         }
         
         if (c == "8")
         {
            this.sprite.Play("8", true);
         }
         
         if (c == "9")
         {
            this.sprite.Play("9", true);
         }
         
         // Multi-letter keys name characters that are awkward to pass as a one-character string.
         // Each shares its frame with a plain character: "cc" with "&", "backslash" with "%", and
         // "quote" with "`".
         if (c == "cc")
         {
            this.sprite.Play("10", true);
         }
         
         if (c == "&")
         {
            this.sprite.Play("10", true);
         }
         
         if (c == "!")
         {
            this.sprite.Play("11", true);
         }
         
         // Letters ignore case: both cases of a letter play the same frame. That frame is 13 plus
         // the letter's place in the alphabet counted from 0, so "a" is 13 and "E" is 17.
         if (c == "a")
         {
            this.sprite.Play("13", true);
         }
         
         if (c == "A")
         {
            this.sprite.Play("13", true);
         }
         
         if (c == "b")
         {
            this.sprite.Play("14", true);
         }
         
         if (c == "B")
         {
            this.sprite.Play("14", true);
         }
         
         if (c == "c")
         {
            this.sprite.Play("15", true);
         }
         
         if (c == "C")
         {
            this.sprite.Play("15", true);
         }
         
         if (c == "d")
         {
            this.sprite.Play("16", true);
         }
         
         if (c == "D")
         {
            this.sprite.Play("16", true);
         }
         
         if (c == "e")
         {
            this.sprite.Play("17", true);
         }
         
         if (c == "E")
         {
            this.sprite.Play("17", true);
         }
         
         if (c == "f")
         {
            this.sprite.Play("18", true);
         }
         
         if (c == "F")
         {
            this.sprite.Play("18", true);
         }
         
         if (c == "g")
         {
            this.sprite.Play("19", true);
         }
         
         if (c == "G")
         {
            this.sprite.Play("19", true);
         }
         
         if (c == "h")
         {
            this.sprite.Play("20", true);
         }
         
         if (c == "H")
         {
            this.sprite.Play("20", true);
         }
         
         if (c == "i")
         {
            this.sprite.Play("21", true);
         }
         
         if (c == "I")
         {
            this.sprite.Play("21", true);
         }
         
         if (c == "j")
         {
            this.sprite.Play("22", true);
         }
         
         if (c == "J")
         {
            this.sprite.Play("22", true);
         }
         
         if (c == "k")
         {
            this.sprite.Play("23", true);
         }
         
         if (c == "K")
         {
            this.sprite.Play("23", true);
         }
         
         if (c == "l")
         {
            this.sprite.Play("24", true);
         }
         
         if (c == "L")
         {
            this.sprite.Play("24", true);
         }
         
         if (c == "m")
         {
            this.sprite.Play("25", true);
         }
         
         if (c == "M")
         {
            this.sprite.Play("25", true);
         }
         
         if (c == "n")
         {
            this.sprite.Play("26", true);
         }
         
         if (c == "N")
         {
            this.sprite.Play("26", true);
         }
         
         if (c == "o")
         {
            this.sprite.Play("27", true);
         }
         
         if (c == "O")
         {
            this.sprite.Play("27", true);
         }
         
         if (c == "p")
         {
            this.sprite.Play("28", true);
         }
         
         if (c == "P")
         {
            this.sprite.Play("28", true);
         }
         
         if (c == "q")
         {
            this.sprite.Play("29", true);
         }
         
         if (c == "Q")
         {
            this.sprite.Play("29", true);
         }
         
         if (c == "r")
         {
            this.sprite.Play("30", true);
         }
         
         if (c == "R")
         {
            this.sprite.Play("30", true);
         }
         
         if (c == "s")
         {
            this.sprite.Play("31", true);
         }
         
         if (c == "S")
         {
            this.sprite.Play("31", true);
         }
         
         if (c == "t")
         {
            this.sprite.Play("32", true);
         }
         
         if (c == "T")
         {
            this.sprite.Play("32", true);
         }
         
         if (c == "u")
         {
            this.sprite.Play("33", true);
         }
         
         if (c == "U")
         {
            this.sprite.Play("33", true);
         }
         
         if (c == "v")
         {
            this.sprite.Play("34", true);
         }
         
         if (c == "V")
         {
            this.sprite.Play("34", true);
         }
         
         if (c == "w")
         {
            this.sprite.Play("35", true);
         }
         
         if (c == "W")
         {
            this.sprite.Play("35", true);
         }
         
         if (c == "x")
         {
            this.sprite.Play("36", true);
         }
         
         if (c == "X")
         {
            this.sprite.Play("36", true);
         }
         
         if (c == "y")
         {
            this.sprite.Play("37", true);
         }
         
         if (c == "Y")
         {
            this.sprite.Play("37", true);
         }
         
         if (c == "z")
         {
            this.sprite.Play("38", true);
         }
         
         if (c == "Z")
         {
            this.sprite.Play("38", true);
         }
         
         // Punctuation frames continue from 39, after the letters end at 38 with "z".
         if (c == ".")
         {
            this.sprite.Play("39", true);
         }
         
         if (c == ",")
         {
            this.sprite.Play("40", true);
         }
         if (c == ":")
         {
            this.sprite.Play("41", true);
         }
         if (c == ";")
         {
            this.sprite.Play("42", true);
         }
         if (c == ">")
         {
            this.sprite.Play("43", true);
         }
         if (c == "<")
         {
            this.sprite.Play("44", true);
         }
         if (c == "/")
         {
            this.sprite.Play("45", true);
         }
         if (c == "backslash")
         {
            this.sprite.Play("46", true);
         }
         if (c == "%")
         {
            this.sprite.Play("46", true);
         }
         if (c == "-")
         {
            this.sprite.Play("47", true);
         }
         if (c == "=")
         {
            this.sprite.Play("48", true);
         }
         
         
         if (c == "'")
         {
            this.sprite.Play("49", true);
         }
         
         if (c == "quote")
         {
            this.sprite.Play("50", true);
         }
         if (c == "`")
         {
            this.sprite.Play("50", true);
         }
         if (c == "?")
         {
            this.sprite.Play("51", true);
         }
         
      }
      /// <summary>
      /// Registers 52 one-frame animations, each named by its frame index as a string, so frames 0
      /// to 51 of the sheet are used. The digits sit at frames 0 to 9, so their names equal the
      /// characters. A new character needs a test in Update and, if it uses a new cell, an Add
      /// here.
      /// </summary>
      public void addSprites()
      {
         this.sprite.Add("0", new int[] {   0}, null);
         this.sprite.Add("1", new int[] {   1}, null);
         this.sprite.Add("2", new int[] {   2}, null);
         this.sprite.Add("3", new int[] {   3}, null);
         this.sprite.Add("4", new int[] {   4}, null);
         this.sprite.Add("5", new int[] {   5}, null);
         this.sprite.Add("6", new int[] {   6}, null);
         this.sprite.Add("7", new int[] {   7}, null);
         this.sprite.Add("8", new int[] {   8}, null);
         this.sprite.Add("9", new int[] {   9}, null);
         this.sprite.Add("10", new int[] {  10}, null);
         this.sprite.Add("11", new int[] {  11}, null);
         this.sprite.Add("12", new int[] {  12}, null);
         this.sprite.Add("13", new int[] {  13}, null);
         this.sprite.Add("14", new int[] {  14}, null);
         this.sprite.Add("15", new int[] {  15}, null);
         this.sprite.Add("16", new int[] {  16}, null);
         this.sprite.Add("17", new int[] {  17}, null);
         this.sprite.Add("18", new int[] {  18}, null);
         this.sprite.Add("19", new int[] {  19}, null);
         this.sprite.Add("20", new int[] {  20}, null);
         this.sprite.Add("21", new int[] {  21}, null);
         this.sprite.Add("22", new int[] {  22}, null);
         this.sprite.Add("23", new int[] {  23}, null);
         this.sprite.Add("24", new int[] {  24}, null);
         this.sprite.Add("25", new int[] {  25}, null);
         this.sprite.Add("26", new int[] {  26}, null);
         this.sprite.Add("27", new int[] {  27}, null);
         this.sprite.Add("28", new int[] {  28}, null);
         this.sprite.Add("29", new int[] {  29}, null);
         this.sprite.Add("30", new int[] {  30}, null);
         this.sprite.Add("31", new int[] {  31}, null);
         this.sprite.Add("32", new int[] {  32}, null);
         this.sprite.Add("33", new int[] {  33}, null);
         this.sprite.Add("34", new int[] {  34}, null);
         this.sprite.Add("35", new int[] {  35}, null);
         this.sprite.Add("36", new int[] {  36}, null);
         this.sprite.Add("37", new int[] {  37}, null);
         this.sprite.Add("38", new int[] {  38}, null);
         this.sprite.Add("39", new int[] {  39}, null);
         this.sprite.Add("40", new int[] {  40}, null);
         this.sprite.Add("41", new int[] {  41}, null);
         this.sprite.Add("42", new int[] {  42}, null);
         this.sprite.Add("43", new int[] {  43}, null);
         this.sprite.Add("44", new int[] {  44}, null);
         this.sprite.Add("45", new int[] {  45}, null);
         this.sprite.Add("46", new int[] {  46}, null);
         this.sprite.Add("47", new int[] {  47}, null);
         this.sprite.Add("48", new int[] {  48}, null);
         this.sprite.Add("49", new int[] {  49}, null);
         this.sprite.Add("50", new int[] {  50}, null);
         this.sprite.Add("51", new int[] {  51}, null);
      }

      /// <summary>
      /// Only takes the entity out of its scene.
      /// </summary>
      public void Destroy()
      {
         this.RemoveSelf();
      }
   }
}
