/*
 * All on-screen strings, held in one static class. Single messages are const strings, and lists
 * read by index are public static arrays. Several arrays are parallel, so one index picks matching
 * entries across them: DINO_NAME with DINO_DESCRIP (18 each), HUMAN_NAME with HUMAN_DESCRIP (8
 * each), and ACHIEVE_NAMES with ACHIEVE_DESCRIP (14 each). Each embedded \n starts a new drawn
 * line, and + joins of literals fold into one constant at compile time.
 */
#region Using Statements

#endregion
namespace QuabeNix
{
 /// <summary>
 /// The const members cannot change, but the arrays are not readonly, so an element assigned
 /// anywhere changes that text for every later reader.
 /// </summary>
 static class TEXT
    {
     /// <summary>
     /// This is one const built from six joined literals. Its five \n breaks make it draw as six
     /// lines.
     /// </summary>
     public const string BUY_TEXT = "You have completed the web demo\n" +
                                     "Get the full game on xbox or psp\n" +
                                     "tHE FULL VERSION INCLUDES 60 LEVELS,\n" +
                                     "36 UNITS, PLAYING AS DINOSAURS OR\n" +
                                     "CAVEMEN, 12 MINIGAMES and more.\n" +
                                     "tHANKS FOR YOUR SUPPORT!";

     public const string CHOOSE_RACE = "Choose your species";
     public const string PUZZLE_TUT =  "Position your units and\ndont let the dinos\nthrough";
     public const string WAIT_FOR_OPPONENT = "Waiting for opponent";
     public const string DONE_HUMANS = "yOU Finished the\nhuman campaing!";
     public const string DONE_DINOS = "yOU Finished the\ndino campaing!";
     /// <summary>
     /// It names the Space key, the key that both ConfirmationScreen and newLevelScreen react to.
     /// </summary>
     public const string A2CONT = "PRESS Space TO CONTINUE";
     public const string LOADING = "LOADING...";

     /// <summary>
     /// Each label ends in ": ", so a value concatenated onto it follows after a space; for
     /// example, "SCORE: " + 1200 gives "SCORE: 1200". The five positions act as indexes, so
     /// reordering them changes which label any index-based reader gets.
     /// </summary>
     public static string[] DEBRIEFING =
                                                        {  "SCORE: ",
                                                           "MAX CASCADES: ",
                                                           "DINOS KILLED: ",
                                                           "HUMANS SPAWNED: ",
                                                           "TIME: "
                                                        };


     public const string ACCURACY = "ACCURACY";
     public const string DINOS_RELEASED = "DINOS SAVED";
     public const string PAUSE = "PAUSE";
     /// <summary>
     /// The human and dino variants hold the same two-line text, but they are separate constants,
     /// so editing one leaves the others as they are.
     /// </summary>
     public const string START2CONT = "Press Start To\nContinue";
     public const string HUMAN_START2CONT = "Start To\nContinue";
     public const string DINO_START2CONT = "Start To\nContinue";     
     
     /// <summary>
     /// There are three descriptions here. The second entry holds two \n breaks and so draws as
     /// three lines, while the first and third draw as two.
     /// </summary>
     public static string[] SPECIAL_GEMS = {"RAINBOW STONE: COUNTS\nAS ALL COLORS",
                                                   "FLASH STONE: IF IT FALLS ON TOP OF\nANOTHER STONE IT REMOVES ALL\nSTONES OF THAT COLOR",
                                                   "BOMB: EXPLODES EVERYTHING\nAROUND IT"
                                                  };

     /// <summary>
     /// An index-based reader finds Humans at 0, Dinos at 1 and Special Stones at 2.
     /// </summary>
     public static string[] HELP_MENU = {"Humans",
                                               "Dinos",
                                               "Special Stones"
                                             };

     /// <summary>
     /// This has four entries, with RESET DATA last at index 3, so adding an option before it
     /// shifts that index.
     /// </summary>
     public static string[] OPTIONS = { "SFX Vol",
                                              "MUSIC Vol",
                                              "INVERTED AXIS",
                                              "RESET DATA"};

     /// <summary>
     /// These 18 names have the same length and order as DINO_DESCRIP; for example, index 17 is
     /// T_Rex, paired with "strongest dino". The count also equals the 18 entries of
     /// COLORS.DINO_COLORLIST. Adding a name without a matching description puts the parallel
     /// arrays out of step.
     /// </summary>
     public static string[] DINO_NAME = { "TRICERATOPS",
                                                  "Parasaurolophus",
                                                  "Stygimoloch",
                                                  "Apatosaurus",
                                                  "Utahraptor",
                                                  "Pterodactyl",
                                                  "Dilophosaurus",
                                                  "Plesiosaurus",
                                                  "Euoplocephalus",
                                                  "Ichthyostega",
                                                  "Pteranodon",
                                                  "Mastodon",
                                                  "Ichthyosaurus",
                                                  "Beipiaosaurus",
                                                  "Dimorphodon",
                                                  "Allosaurus",
                                                  "Quetzalcoatlus",
                                                  "T_Rex"
                                                };
     /// <summary>
     /// These eight names line up with HUMAN_DESCRIP; for example, index 3 (Javaliner) pairs with
     /// the javelin text. This is fewer than the 18 entries in COLORS.COLORLIST.
     /// </summary>
     public static string[] HUMAN_NAME = { "Grunt",
                                                  "Smelly",
                                                  "Chef",
                                                  "Javaliner",
                                                  "Shock Troops",
                                                  "Ornithopter",
                                                  "SlingShot",
                                                  "Swimmer"
                                                };
     /// <summary>
     /// Some entries are two literals joined with +, yet each still counts as one element, so the
     /// list holds 8 entries. That matches HUMAN_NAME only while no comma is added between the
     /// joined parts.
     /// </summary>
     public static string[] HUMAN_DESCRIP = 
                                                        {   
                                                        "Basic unit, not too fast, not\ntoo strong, not too bright",

                                                        "Smells so bad, dinos will \n" +
                                                            "change lanes to avoid him",

                                                        "Anybody hungry?",

                                                        "Throws javelin then normal\nattack",

                                                        "Fast but weak, shock troops \n"+
                                                            "overwhelm the enemy with numbers",
                                                            
                                                        "YAY! A flying human!",
                                                        
                                                        "Good at ranged attacks, not so much melee",
                                                        
                                                        "Basic water caveman"
                                                     };

     /// <summary>
     /// These follow the order of DINO_NAME; for example, index 1 (Parasaurolophus) pairs with
     /// "Headbutts opponents, pushing them back", and index 16 (Quetzalcoatlus) pairs with the
     /// carrying text.
     /// </summary>
     public static string[] DINO_DESCRIP = {  "Basic dino unit",
                                                        "Headbutts opponents, pushing them back",
                                                        "foot soldier",
                                                        "slower but tougher",
                                                        "fastest dino!",
                                                        "Yay! A flying dino!",
                                                        "spits acid",
                                                        "Nessie's Grandpa",
                                                        "damages units in adjacent lanes",
                                                        "amphibious dino",
                                                        "Drops rocks on unsuspecting humans",
                                                        "nothing stops a mastodon",
                                                        "Like flipper but with more teeth",
                                                        "doesn't stay in one lane",
                                                        "walks or flies",
                                                        "Cruisin' for a bruisin",
                                                        "picks up your cavemen and flies away with them",
                                                        "strongest dino"
                                                     };
     /// <summary>
     /// There are three levels: Easy at 0, Hard at 1 and Impossible at 2. The last two
     /// ACHIEVE_DESCRIP entries name Hard and Impossible in that same order.
     /// </summary>
     public static string[] DIFFICULTY= {"Easy",
                                               "Hard",
                                               "Impossible"
                                            };

     /// <summary>
     /// These 14 names pair by index with ACHIEVE_DESCRIP. Entry 3 holds a \n and so draws on two
     /// lines. The ACHIEVEMENTS constants 0, 2 and 4 fall within this range.
     /// </summary>
     public static string[] ACHIEVE_NAMES = {  "10K",
                                                         "LIZARD KING",
                                                         "PERFECTIONIST",
                                                         "MASTER\nROCK-SMITH",
                                                         "CLAN CHIEF",
                                                         "High Roller",
                                                         "SHARPSHOOTER",
                                                         "problem-solver",
                                                         "Marathonist",
                                                         "Sugar Mama",
                                                         "Nothing but beak",
                                                         "Willy Tell",
                                                          "Puyo Master",
                                                          "Puyo Visionary" };
     /// <summary>
     /// These are paired by index with ACHIEVE_NAMES; for example, index 0 ("10K") goes with the
     /// 10.000 points text, and index 13 (Puyo Visionary) goes with unlocking IMPOSSIBLE.
     /// </summary>
     public static string[] ACHIEVE_DESCRIP = {   "You surpassed 10.000 points!",
                                                            "You finished the Dino Campaing",
                                                            "You got 3 perfects in a row",
                                                            "Cascade of 3",
                                                            "You finished the Human campaign!",
                                                            "Won with 2 or more expensive units",
                                                            "Over 95% accuracy in the slingshot game",
                                                            "You cleared all puzzle levels",
                                                            "You cleared all run levels",
                                                            "You cleared all feeding levels",
                                                            "Over 95% accuracy in the feed level",
                                                            "Cleared all slingshot levels",
                                                            "You unlocked HARD difficutly",
                                                            "You unlocked IMPOSSIBLE difficutly"};

     public const string WON = "SUCCESS!";
     public const string LOST = "FAILURE!";
     
      public const string BUTTON_B = ")";
      public const string BUTTON_A = "'";
      public const string BUTTON_X = "&";
      public const string BUTTON_Y = "(";
     
      public const string CHALLENGER = "Challenger - press start";
      public const string CONTINUE = "CONTINUE";
      public const string SKIP = "SKIP";


     /// <summary>
     /// newLevelScreen joins these with the level number. NEWLEVEL1 ends in a space, so a
     /// normalLevelCounter of 0 gives "Starting Level 1". The countdown digit is then placed to the
     /// right of NEWLEVEL2 by measuring that string's width.
     /// </summary>
     public const string NEWLEVEL1 = "Starting Level ";
     public const string NEWLEVEL2 = "in";

     /// <summary>
     /// The four unlock banners share the "YOU HAVE ..." form and differ only in what was gained.
     /// </summary>
     public const string NEW_UNIT_MESSAGE = "YOU HAVE UNLOCKED A NEW CAVEMAN!";
     public const string NEW_DINO_MESSAGE = "YOU HAVE UNLOCKED A NEW DINO!";
     public const string NEW_GEM_MESSAGE = "YOU HAVE UNLOCKED A NEW STONE!";
     public const string NEW_ACHIEV_MESSAGE = "YOU HAVE EARNED A NEW ACHIEVEMENT!";
    
     public const string HIDDEN = "ITEM NOT UNLOCKED YET";
     public const string ON = "ON";
     public const string OFF = "OFF";
     public const string HELP = "Help";
     public const string CHOOSE_UNIT = "CHOOSE YOUR TRIBE";

     /// <summary>
     /// The \n splits this into two lines.
     /// </summary>
     public const string NO_ACHIEVEMENTS_EARNED = "No Achievemnts\nearned yet";     
     
     public const string A2SELECT = "Press A to select";
     public const string SELECT_TERRAIN = "Select Location";

     /// <summary>
     /// There are twelve entries, read by position, and four are empty strings at indexes 3, 6, 8
     /// and 10. The /// lines inside the initializer are comments and add no elements. Inserting or
     /// removing an entry shifts every later index.
     /// </summary>
     public static string[] TUTORIAL_TEXTS = 
                                             { 
                                               /// MAGUUK FIRST APPEARANCE
                                                "WELCOME CHIEF! ME ARE\nMAGUUK, ME HELP\nGOOD-GOOD",

                                                 
                                                /// MAGUUK EXPLAINS BOARD
                                                "OVER HERE ARE BOARD.\n" +
                                                "MYSTIC STONES FALL HERE.",

                                                 
                                                /// MAGUUK EXPLAIN HOW TO MOVE STONES
                                                "ROTATE WITH W, SPEED UP\n" +
                                                "WITH S\n"+
                                                "Side to side with A and D",

                                                ///Play form of rotation
                                                "",

                                                /// MAGUUK EXPLAINS HOW TO MAKE UNITS
                                                "ENOUGH STONE OF SAME\n" +
                                                "COLOR MAKE CAVEMAN\n"+
                                                "AT SUMMON CIRCLE",

                                                
                                                /// MAGUUK EXPLAINS HOW TO MOVE SUMMON CIRCLE
                                                "MOVE SUMMON CIRCLE WITH\n"+
                                                "UP AND DOWN ARROWS",

                                                "",

                                                /// MAGUUK EXPLAINS ABOUT THE DINO HORDE
                                                "MEAN DINOS ATTACK FROM\n" +
                                                "RIGHT. CHIEF MAKE MANY\n"+
                                                "CAVEMAN TO FIGHT!",

                                                "",

                                                /// MAGUUK EXPLAIN ABOUT THE WIN CONDITION
                                                "IF DINO PASS OUR DEFENSE,\n"+
                                                "WE OUCHY, iF WE PASS THEM,\n"+
                                                "DINO OUCHY!",

                                                "",

                                                /// SUCCESS
                                                "CHIEF SMART! CHIEFF GET IT\n" +
                                                "ALLREADY! LETS GET\n"+
                                                "STARTED!"
                                             };
    }
}
