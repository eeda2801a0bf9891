using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

#if WINDOWS_PHONE
using Microsoft.Phone.Info;
#endif

namespace QuabeNix
{
    enum LANE_TYPE { LAND, WATER, BOTH, ERROR, NONE = LAND };
    enum pieces { rainbow = COLORS.MULTI, fire = COLORS.FLASH, bomb = COLORS.BOMB };
    enum changeOption { left, right, up, down };
    enum menuStatus { instructions };
    enum LEVEL_TYPE { TUT_LEVEL, TUT_LEVEL1, SNOW_WATER, MID_RIVER, PLAINS, RIVER, SNOW, BIG_RIVER, WATER, TIMED_PLAIN, TIMED_RIVER, FEED_GAME, RUN_GAME, PUMP_IT_GAME, SHOOT_GAME, FROGGER_GAME,PUZZLE_GAME };

}
