/*
 * Shows Global.Player3Lives as up to three magenta digits. Added puts three Numbers entities into
 * the current scene, 8 px apart. When the count differs from the last one drawn, Update picks a
 * layout from the string length and writes one character of the count into each shown slot,
 * clearing the others.
 */
namespace BubbleGame.ui
{
   using Otter;
   
   internal class Lives3 : Entity
   {
      /// <summary>
      /// The units, tens and hundreds slots sit at X +112, +104 and +96 from startingPositionX.
      /// </summary>
      public Numbers place_units;
      public Numbers place_tens;
      public Numbers place_hundreds;
      /// <summary>
      /// Holds the count last drawn; starting at 0, a first count of 0 leaves the units slot at its
      /// initial "0".
      /// </summary>
      public long holdingNumber;
      public int size;
      public bool isUnit;
      public bool isTens;
      public bool isHundreds;
      /// <summary>
      /// Character positions in the count's string for each slot, set by the layout methods.
      /// </summary>
      int unitsStart;
      int tensStart;
      int hunStart;
      
      int startingPositionX = 460;
      int startingPositionY = 462;
      

      
      public Lives3(int spX)
      {
         this.startingPositionX = spX;
      }

      public override void Added()
      {
         base.Added();
         
         // The slots are added through Global.GAME.Scene, so they appear only after this entity
         // has itself been added.
         Global.GAME.Scene.Add(this.place_units = new Numbers(this.startingPositionX+112, this.startingPositionY, "0", Color.Magenta, 1.0f, 1));
         Global.GAME.Scene.Add(this.place_tens = new Numbers(this.startingPositionX+104, this.startingPositionY, " ", Color.Magenta, 1.0f, 1));
         Global.GAME.Scene.Add(this.place_hundreds = new Numbers(this.startingPositionX+96, this.startingPositionY, " ", Color.Magenta, 1.0f, 1));
      }

      public override void Update()
      {
         base.Update();

         // Redraws only when the count has changed since the last frame that drew it.
         if (this.holdingNumber != Global.Player3Lives)
         {
            this.size = Global.Player3Lives.ToString().Length;

            if (this.size == 1)
            {
               this.Units();
            }
            if (this.size == 2)
            {
               this.Tens();
            }
            if (this.size == 3)
            {
               this.Hundreds();
            }

            if (this.isUnit == true)
            {
               this.place_units.c = Global.Player3Lives.ToString().Substring(this.unitsStart, 1);
            }
            else
            {
               this.place_units.c = "";
            }
            
            if (this.isTens == true)
            {
               this.place_tens.c = Global.Player3Lives.ToString().Substring(this.tensStart, 1);
            }
            else
            {
               this.place_tens.c = "";
            }
            
            if (this.isHundreds == true)
            {
               this.place_hundreds.c = Global.Player3Lives.ToString().Substring(this.hunStart, 1);
            }
            else
            {
               this.place_hundreds.c = "";
            }

            this.holdingNumber = Global.Player3Lives;
         }
      }
      
      public void Units()
      {
         this.isUnit = true;
         this.unitsStart = 0;
         
         this.isTens = false;
         this.isHundreds = false;
      }
      public void Tens()
      {
         this.isUnit = true;
         this.unitsStart = 1;
         
         this.isTens = true;
         this.tensStart = 0;
         
         this.isHundreds = false;
      }

      /// <summary>
      /// For 105, the length is 3: hundreds reads index 0, "1", tens index 1, "0", and units index
      /// 2, "5".
      /// </summary>
      public void Hundreds()
      {
         this.isUnit = true;
         this.unitsStart = 2;
         
         this.isTens = true;
         this.tensStart = 1;
         
         this.isHundreds = true;
         this.hunStart = 0;
         
      }
   }
}
