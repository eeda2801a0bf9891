using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using SilverSprite.Core;

#if WINDOWS_PHONE
using Microsoft.Phone.Info;
#endif

namespace QuabeNix
{
    using QuabeNix.Worlds;
    enum LANE_TYPE { LAND, WATER, BOTH, ERROR };
    enum LEVEL_TYPE { TUT_LEVEL, TUT_LEVEL1, SNOW_WATER, MID_RIVER, PLAINS, RIVER, SNOW, BIG_RIVER, WATER, TIMED_PLAIN, TIMED_RIVER, FEED_GAME, RUN_GAME, PUMP_IT_GAME, SHOOT_GAME, FROGGER_GAME,PUZZLE_GAME };

}
