/*
 * A modal "You Sure?" prompt drawn over a centered background. On Space it acts on the screens it
 * was given at construction, and Escape only closes the prompt. For CLOSE it exits the affected
 * screen, itself and the parent, then clears all actors. After that it quits the game if the
 * screen list is empty and otherwise restarts menu music. For RESET it sends message 1 to the
 * affected screen, then exits the parent and itself.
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
    class ConfirmationScreen : GameScreen
    {
        Texture2D fondo;
        /// <summary>
        /// On CLOSE both parent and screenToAffect are exited. On RESET only parent is exited, and
        /// screenToAffect receives message 1 instead.
        /// </summary>
        GameScreen parent;
        GameScreen screenToAffect;
        CONFIRMATION_TYPE Type;
        public ConfirmationScreen(GameScreen _parent, GameScreen _screenToAffect, CONFIRMATION_TYPE _actionType)
        {
            parent = _parent;
            screenToAffect = _screenToAffect;
            Type = _actionType;
        }

        public override void LoadContent()
        {
            // The content manager is created lazily on the first load and reused by any later
            // call.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            fondo = content.Load<Texture2D>("starting");
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;
            sb.Begin();
            sb.Draw(fondo, new Vector2(SCREEN.HALFWIDTH-fondo.Width/2, SCREEN.HALFHEIGHT-fondo.Height/2), Color.White);           
            // The text is centered by subtracting half its measured size from the screen center.
            // For example, a string 80 pixels wide starts at x = 320 - 40 = 280.
            sb.DrawString(ScreenManager.Font, "You Sure?", new Vector2(SCREEN.HALFWIDTH,SCREEN.HALFHEIGHT)-(ScreenManager.Font.MeasureString("You Sure?")/2) , Color.White);
            
            Drawing.drawSoftKeys(sb,"Cancel","Yes");
            sb.End();
            base.Draw(gameTime);
        }


        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Space))
            {
                // The switch has no default, so any other confirmation type makes Space do nothing
                // here.
                switch (Type)
                {
                  case CONFIRMATION_TYPE.CLOSE:
                  // ExitScreen removes a screen immediately only when its TransitionOffTime is
                  // zero; otherwise it just sets IsExiting. The GetScreens check below therefore
                  // sees whichever screens these three calls have not yet removed.
                  screenToAffect.ExitScreen();
                  ExitScreen();
                  parent.ExitScreen();
                
                  //note: clean all actors
                  ActorManager.clearAll();
                  
                  //note: exit the game if no screen is left to return to
                  if (ScreenManager.GetScreens().Length == 0)
                      ScreenManager.Game.Exit();
                 
                  //note: resume menu music
                  else
                    MusicManager.playMusic(1,true);
                  
                  break;
                  
                case CONFIRMATION_TYPE.RESET:
                  //note: reset game data
                  screenToAffect.message(1);
                  parent.ExitScreen();
                  ExitScreen();
                  
                  break;
                }
            }
            // This is checked after the Space block, so if both keys are newly pressed in one
            // frame, both branches run.
            if (input.IsNewKeyPress(Keys.Escape))
            {
                ExitScreen();
            }

            base.HandleInput(input);
        }

    }
}
