/*
 * The base class for all screens, holding the transition state that a ScreenManager drives through
 * TransitionOn, Active, TransitionOff and Hidden. Update moves transitionPosition by elapsed time
 * over the configured duration, between 0 (alpha 255) and 1 (alpha 0). An exiting screen is
 * removed once it reaches 1. ExitScreen removes the screen at once when TransitionOffTime is zero;
 * otherwise it sets IsExiting so later Update calls play the off-transition first. Subclasses
 * override the empty load, input, message and draw hooks.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;



#endregion
namespace QuabeNix
{
    public abstract class GameScreen
    {
        #region Screen transitions travel

        private bool isPopup = false;

        #region Properties

        protected ContentManager content;

        /// <summary>
        /// This is refreshed on every Update and read only by IsActive.
        /// </summary>
        bool otherScreenHasFocus;

        #region public bool IsPopup

        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }

        #endregion

        #region public TimeSpan TransitionOnTime

        public TimeSpan TransitionOnTime
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }
        }

        #endregion

        #region public TimeSpan TransitionOffTime

        public TimeSpan TransitionOffTime
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }

        #endregion

        #region public float TransitionPosition

        public float TransitionPosition
        {
            get { return transitionPosition; }
            protected set { transitionPosition = value; }
        }

        #endregion

        #region public byte TransitionAlpha

        /// <summary>
        /// The cast truncates. For example, a position of 0.25 gives 255 - 63.75 = 191.25, which
        /// becomes 191.
        /// </summary>
        public byte TransitionAlpha
        { get { return (byte)(255 - TransitionPosition*255); } }

        #endregion

        #region public ScreenState ScreenState

        public ScreenState ScreenState
        {
            get { return screenState; }
            protected set { screenState = value; }
        }

        #endregion

        #region public bool IsExiting

        public bool IsExiting
        {
            get { return isExiting; }
            protected internal set { isExiting = value; }
        }

        #endregion

        #region public bool IsActive

        public bool IsActive
        {
            get
            {
                // A screen counts as active only while nothing else has focus and it is
                // transitioning on or fully on. TransitionOff and Hidden are always inactive.
                return !otherScreenHasFocus &&
                       (screenState == ScreenState.TransitionOn ||
                       screenState == ScreenState.Active);
            }
        }

        #endregion

        #region public ScreenManager ScreenManager

        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        #endregion

        ScreenManager screenManager;

        #region public PlayerIndex? ControllingPlayer

        public PlayerIndex? ControllingPlayer
        {
            get { return controllingPlayer; }
            internal set { controllingPlayer = value; }
        }

        #endregion

        #region public bool isInitialized

        /// <summary>
        /// Initialize sets this, so any override that skips base.Initialize leaves it false.
        /// </summary>
        public bool isInitialized = false;
        #endregion

        #region private members

        private TimeSpan transitionOnTime = TimeSpan.Zero;
        private TimeSpan transitionOffTime = TimeSpan.Zero;

        /// <summary>
        /// Every screen starts at position 1 in TransitionOn, so a new screen fades in from alpha
        /// 0.
        /// </summary>
        private float transitionPosition = 1;
        private ScreenState screenState = ScreenState.TransitionOn;
        private bool isExiting = false;
        
        PlayerIndex? controllingPlayer;
        #endregion

        #endregion

        #endregion

        #region Load and Unload content

        #region public virtual void LoadContent()

        public virtual void LoadContent()
        {

        }

        #endregion

        #region public virtual void UnloadContent()

        public virtual void UnloadContent()
        {

        }

        #endregion
        #endregion

        #region Methods

        #region public virtual void Initialize()

        public virtual void Initialize()
        {
            isInitialized = true;
        }

        #endregion

        #region public virtual void Update(GameTime gameTime,bool otherScreenHasFocus, bool coveredByOtherScreen)

        /// <summary>
        /// An exiting screen transitions off and is removed, a covered one transitions off, and an
        /// uncovered one that is not a popup transitions on.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The flag is stored before any branch so that IsActive reflects the current frame
            // even when the screen is exiting or covered.
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (isExiting)
            {
                screenState = ScreenState.TransitionOff;

                // The screen is removed once its off-transition has run its course.
                if (!UpdateTransition(gameTime, transitionOffTime, 1))
                {
                    // Removal happens only after UpdateTransition has clamped the position at 1,
                    // so the screen has drawn its full fade-out.
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                // A covered screen fades out and ends as Hidden, but IsExiting stays false. It
                // therefore fades back on once it is no longer covered.
                if (UpdateTransition(gameTime, transitionOffTime, 1))
                {
                    screenState = ScreenState.TransitionOff;
                }
                else
                {
                    screenState = ScreenState.Hidden;
                }
            }
            else if (!IsPopup)
            {
                // An uncovered screen moves toward 0 and becomes Active once there. Popups run
                // their own slide on and off from their state.
                if (UpdateTransition(gameTime, transitionOnTime, -1))
                {
                    screenState = ScreenState.TransitionOn;
                }
                else
                {
                    screenState = ScreenState.Active;
                }
            }
        }
        /// <summary>
        /// The step is the elapsed milliseconds divided by the duration, or 1 for a zero duration,
        /// which avoids dividing by zero and finishes in one frame. With 16 ms frames and a 500 ms
        /// duration, each step is 0.032, about 32 frames from 1 to 0. It returns true while still
        /// moving and false once the end has been reached.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float transitionDelta;

            transitionDelta = (time == TimeSpan.Zero) ? 1 :
                              (float)(gameTime.ElapsedGameTime.TotalMilliseconds /
                                      time.TotalMilliseconds);

            transitionPosition += transitionDelta * direction;

            if ((direction < 0 && transitionPosition <= 0) ||
                 (direction > 0 && transitionPosition >= 1))
            {
                // An overshoot is clamped, so a final step from 0.02 by -0.032 lands on 0 rather
                // than -0.012.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }
            return true;
        }

        #endregion

        #region public virtual void HandleInput(InputState input)

        public virtual void HandleInput(InputState input)
        {

        }

        #endregion

        #region public virtual void message(int message)

        /// <summary>
        /// By default messages are ignored. ConfirmationScreen sends 1 to the screen it affects
        /// when confirming a reset.
        /// </summary>
        public virtual void message(int message) { }

        #endregion

        #region public virtual void Draw(GameTime gameTime)

        public virtual void Draw(GameTime gameTime)
        {
        }

        #endregion

        #region public virtual void ExitScreen()

        public virtual void ExitScreen()
        {
            // With a zero off time the exiting fade is skipped, and the screen is removed in this
            // call.
            if (TransitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
                
            }
            else
            {
                isExiting = true;
            }
    
        }

        #endregion

        /// <summary>
        /// This is a public field that nothing in this class reads or writes.
        /// </summary>
        public bool paused = false;
        #endregion
    }

}
