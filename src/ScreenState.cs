/*
 * Declares the five transition states that a screen moves through while it is shown, hidden or
 * about to be removed.
 */
using System;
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
    /// <summary>
    /// Enum describes the screen transition state.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// Because this member comes first it has the value 0, so a ScreenState field that is never
        /// set reads as TransitionOn.
        /// </summary>
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
        ReadyToLeave
    }

}
