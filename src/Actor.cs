/*
 * Moves and animates game actors and drives two kinds of short-lived visual effects. Actor.update
 * either integrates motion directly on each call or, when an animation is set, passes the elapsed
 * time to updateAnim, which moves the actor only when a frame ticks. hit is a reusable effect
 * actor whose type 0 spins, grows and fades until it marks itself idle. TempMessage is separate
 * timed text that drifts upward and fades, then goes idle. newHit and newMessage reinitialise an
 * existing instance so it can be shown again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    /// <summary>
    /// Represents an animated actor in the game.
    /// </summary>
    public class Actor : IComparable
    {
        public Vector2 acceleration;
        private Vector2 position;
        public Vector2 velocity;
        private float rotation;

        protected Animation anim;

        public int animFrame;
        public int animTimer;
        public int state = 0;
        public Color color = Color.White;

        public bool attacking = false;
        public float size = 1;

        public int totalLives = 10;

        public Actor opponent;

        // idle state (keep in game running but not drawn)
        private bool idle = true;

        public float speed = 1;
        public int damage = 1;
        public int lives = 10;
        public int type;

        protected int attackTimer = 0;

        /// <summary>
        /// Sorting key by Y so lower actors draw later. Actors within 5 pixels vertically count as
        /// equal, so they keep their order.
        /// </summary>
        public int CompareTo(object obj)
        {
            // A null argument passes the cast but then throws NullReferenceException at
            // a.position, and a non-Actor argument throws InvalidCastException; Compare below
            // guards the null case.
            Actor a = (Actor)obj;
            if (Math.Abs(a.position.Y - position.Y) < 5) 
                return 0;

            // The difference is truncated toward zero. For example, Y values of 10.7 and 3.2 give
            // (int)7.5 = 7, which is positive, so this actor sorts after the other and is drawn
            // later.
            return (int)(position.Y - a.position.Y);
        }

        /// <summary>
        /// Returns 1 whenever either side is null, so null counts as greater whichever argument it
        /// is.
        /// </summary>
        public static int Compare(Actor x, Actor y) { return (x == null ||
            y == null) ? 1 : x.CompareTo(y); }

       /// <summary>
       /// Position, velocity and acceleration stay zero and anim stays null here, so update takes
       /// the non-animated movement path.
       /// </summary>
       public Actor() { 
           IsIdle = false;}

       public virtual void Draw(SpriteBatch sb) { }

        /// <summary>
        /// Creates a new Actor.
        /// </summary>
        /// <param name="pos">Starting position.</param>
        /// <param name="speed">Starting velocity.</param>
        /// <param name="ani">Starting animation.</param>
        public Actor(Vector2 pos, Vector2 speed, Animation ani)
        {
            position = pos;
            velocity = speed;
            anim = ani;

            IsIdle = false;
        }

        /// <summary>
        /// Creates a new Actor.
        /// </summary>
        /// <param name="pos">Starting position.</param>
        /// <param name="speed">Starting velocity.</param>
        /// <param name="ani">Starting animation.</param>
        /// <param name="accel">Starting acceleration.</param>
        public Actor(Vector2 pos, Vector2 speed, Animation ani,
            Vector2 accel)
        {
            position = pos;
            velocity = speed;
            anim = ani;
            acceleration = accel;

            IsIdle = false;
            this.speed = 1.0f;
        }

        public Actor(Vector2 pos, Vector2 speed)
        {
            position = pos;
            velocity = speed;

            IsIdle = false;
        }

        public virtual void wasHit() {

        }

        /// <summary>
        /// The property is virtual and the constructors assign through it, so an override runs
        /// during construction, before a derived constructor body has run.
        /// </summary>
        public virtual bool IsIdle
        {
            get { return idle; }
            set { idle = value; }
        }

        /// <summary>
        /// Gets the Actor's position.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
            
        }

        public Animation Anim
        {
            get { return anim; }
            set { anim = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public int Frame
        {
            get { return animFrame; }
            set { animFrame = value; }
        }

        /// <summary>
        /// With no animation, each call on a non-idle actor adds acceleration to velocity, then
        /// moves by velocity times speed: velocity (2,0) with speed 1.5 moves 3 pixels per call.
        /// With an animation, movement happens only in updateAnim, and updateAnim runs even while
        /// the actor is idle.
        /// </summary>
        public virtual void update(int timer)
        {
            if (!IsIdle)
            {
                if (anim == null)
                {
                    velocity += acceleration;
                    Position += velocity*speed;
                }
            }
            if(anim != null)
                updateAnim(timer);
        }

        /// <summary>
        /// Clears only the frame index, the attack timer and the opponent. Position, lives,
        /// animTimer and idleness keep their values.
        /// </summary>
        public virtual void reset() {
            Frame = 0;
            attackTimer = 0;
            opponent = null;
        }

        /// <summary>
        /// Updates an animated Actor.
        /// </summary>
        /// <param name="timer">Elapsed milliseconds.</param>
        public virtual void updateAnim(int timer)
        {
            // add to the animation timer (milliseconds)
            animTimer += timer;


            // time for the next frame
            if (animTimer > anim.speed)
            {
                // update scrolling
                velocity += acceleration;

                // updatge animation
                animFrame++;
                // Subtracting keeps the leftover time. With speed 100 and 250 ms elapsed, one
                // frame advances and 150 carries over. Only one frame advances per call, and the
                // frame wraps to 0 once it reaches anim.count.
                animTimer -= anim.speed;

                // Velocity still gains acceleration on each tick, but position changes only when
                // the actor is not attacking and state is 0.
                if(!attacking && state == 0)
                    Position += velocity*speed;
            }

            // end of animation
            if (animFrame == anim.count)
                animFrame = 0;
        }

    }



    /// <summary>
    /// Represents an animated actor in the game.
    /// </summary>
    public class hit : Actor 
    {
        public int alpha = 255;

        /// <summary>
        /// Type 0 always starts at size 1 and ignores _size; any other type uses the given size.
        /// </summary>
        public hit(Vector2 pos, int _type, float _size)
        {
            alpha = 255;
            IsIdle = false;
            type = _type;

            Position = pos;

            if (type == 0)
                size = 1;
            else size = _size;
        }

        /// <summary>
        /// Reinitialises the instance in place with the same rules as the constructor. Rotation and
        /// velocity are not reset.
        /// </summary>
        public void newHit(Vector2 pos, int _type, float _size) {
            alpha = 255;
            IsIdle = false;
            type = _type;

            Position = pos;

            if (type == 0)
                size = 1;
            else size = _size;
        }

        /// <summary>
        /// For type 0, each call adds 0.1 to rotation and 0.01 to size and subtracts 10 from alpha.
        /// Starting from 255, alpha reaches -5 on the 26th call, which sets the hit idle.
        /// base.update still runs in that same call. Other types only run base.update.
        /// </summary>
        public override void update(int timer) {
            if (!IsIdle)
            {

                if (type == 0)
                {
                    Rotation += .1f;
                    size += .01f;
                    alpha -= 10;

                    if (alpha <= 0)
                        IsIdle = true;
                }
                
                // update animations and velocities
                base.update(timer);
            }
        }

    }

    class TempMessage
    {

        public int duration;
        private int totalDuration = 0;
        public bool isIdle = true;
        public string message;
        public Color color = Color.White;
        public int alpha = 255;
        public float size = 1;

        public Vector2 position = new Vector2(320, 180);

        public TempMessage()
        {
            size = 1;
            duration = 0;
            totalDuration = duration;
            message = "";
            isIdle = true;
            color = Color.White;
            position = new Vector2(320, 180);
        }

        public TempMessage(string _msg, int _length)
        {
            size = 1;
            duration = _length;
            totalDuration = duration;
            message = _msg;
            isIdle = false;
            color = Color.White;
            position = new Vector2(320, 180);
        }

        public TempMessage(string _msg, int _length, Color _col, Vector2 pos) 
        {
            size = 1;
            duration = _length;
            totalDuration = duration;
            message = _msg;
            isIdle = false;
            color = _col;
            position = pos;
        }

        public void newMessage(string _msg, int _length)
        {
            duration = _length;
            totalDuration = duration;
            message = _msg;
            isIdle = false;
            color = Color.White;
            alpha = 255;
            size = 1;
            position = new Vector2(320, 180);
        }

        public void newMessage(string _msg, int _length, Color _col, Vector2 pos)
        {
            size = 1;
            duration = _length;
            totalDuration = duration;
            message = _msg;
            alpha = 255;
            isIdle = false;
            color = _col;
            position = pos;
        }

        /// <summary>
        /// Duration falls by twice the elapsed time, so a length of 4000 lasts about 2000 ms of
        /// timer input. Size grows 0.01 on every call. Below 3000 the text rises 0.1 per call.
        /// Below 1000, alpha becomes duration/4, so 800 gives 200; otherwise alpha stays 255.
        /// </summary>
        public void update(int timer) {
            if (!isIdle) {

                size += .01f;
                
                duration -= (2*timer);

                if (duration < 3000)
                {
                    position.Y -= .1f;
                }

                if (duration < 1000)
                {
                    alpha = duration / 4;
                }
                else
                    alpha = 255;

                // Once duration goes negative it is clamped to 0 and the message goes idle. The
                // negative alpha from that last step is clamped to 0 just below.
                if (duration < 0)
                {
                    duration = 0;
                    isIdle = true;
                }

                if (alpha < 0)
                    alpha = 0;

                // Only the alpha channel of color is replaced; the RGB channels set by newMessage
                // or the constructor are kept.
                color.A = (byte)alpha;
            }
        } 
    }

}
