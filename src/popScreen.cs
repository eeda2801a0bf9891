/*
 * Declares three enums: two kinds of confirmation, and the name lists for the dinosaur side and
 * the human side.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
namespace QuabeNix
{
    enum CONFIRMATION_TYPE { CLOSE, RESET };


    enum DINO_NAME
    {
        /// <summary>
        /// These values are implicit and start at 0, so TRICERATOPS is 0 and ROCK is 19. Inserting
        /// a name shifts every later value.
        /// </summary>
        TRICERATOPS, PATASAUTOLOPHUS, STYGMOLOCH, BRONTOSAURUS, UTAHRAPTOR, PTERODACTYL, DILOPHOSAURUS, PLESIOSAURUS, EUOPLOCEPHALUS, ICTHIOSTEGA, PTERODON, MASTODON, ICTHYOSAUR, BEIPIASAURUS, DIMORPHODON, ALOSAURUS, QUETZALCOATLUS, T_REX, SPIT, ROCK
    }

    enum HUMAN_NAME
    {
        /// <summary>
        /// These are also numbered from 0, from GRUNT at 0 to BANANA at 23.
        /// </summary>
        GRUNT, SMELLY, CHEFF, JAVALINER, SHOCK_TROOP, ORNITHOPTER, SLINGSHOT, SWIMMER, TRAP_BUILDER, CANOE, BANANAPULT, BOULDER, RAFT, MEDIC, WARRIOR, COCO_PULT, BEAST_MASTER, RAIN_DANCER, FOOD_PILE, STONE, JAVELIN, TRAP, COCO, BANANA
    }
}
