/*
 * Holds the game's shared actor lists and the pooling that lets finished objects be reused instead
 * of reallocated. Each add method first looks for an idle instance of the right kind and
 * reinitialises it, and only creates a new one when none is free. The update method first moves
 * queued units and enemies into the live lists, then ticks carcasses, messages and particles.
 * updateActors runs the dino-versus-unit contact tests and the per-actor updates. clearAll ends
 * play by marking everything idle rather than removing it, so the pools keep their objects, and
 * Human.update calls back into the collision helpers here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    static class ActorManager
    {
        public static ScreenManager screenManager;

        public static List<Scroller> scrollers = new List<Scroller>();

        #region All of the Actors in the game

        //List of Actors that should be drawn regardless of what row they are in
        public static List<Actor> drawActors = new List<Actor>();
        //Dinos, Humans, Carcasses, and Particles
        public static List<Actor> carcases = new List<Actor>();
        /// <summary>
        /// Live dinos; idle entries stay in the list as pool slots that addDino reuses.
        /// </summary>
        public static List<Dino> enemies = new List<Dino>();
        /// <summary>
        /// Dinos waiting to join enemies; update moves them in and empties this list, and each
        /// entry must be a Dino because that loop casts every element to Dino.
        /// </summary>
        public static List<Actor> enemiesToAdd = new List<Actor>();
        public static List<Human> units = new List<Human>();
        /// <summary>
        /// Units created by addUnit wait here until the next update, because addUnit can be called
        /// from a unit's own update (a SlingShot firing) while updateActors is enumerating units,
        /// and adding to units then would change the list mid-loop.
        /// </summary>
        public static List<Human> unitsToAdd = new List<Human>();
        public static List<TempMessage> messages = new List<TempMessage>();
        /// <summary>
        /// Pool filled by init; addParticle reuses idle entries and appends new ones when none are
        /// free.
        /// </summary>
        public static List<Particle> particles = new List<Particle>();
        /// <summary>
        /// Separate pool for snowflakes, grown by addSnowflake up to 100 entries.
        /// </summary>
        public static List<Particle> frontParticles = new List<Particle>();

        #endregion

        //Stop everything in the screen on game over...
        public static void clearAll()
        {
            // drawActors is emptied, while every other list only has its entries set idle, so
            // those objects stay available for the add methods to reuse.
            drawActors.Clear();
            foreach (Dino d in enemies)
                d.IsIdle = true;
            foreach (Human h in units)
                h.IsIdle = true;
            foreach (Particle p in particles)
                p.IsIdle = true;
            foreach (Actor c in carcases)
                c.IsIdle = true;
            foreach (TempMessage m in messages)
                m.isIdle = true;
            // Hit marks belong to PuyoScreen but are stopped here as well.
            foreach (hit m in PuyoScreen.hitsMarks)
                m.IsIdle = true;
        }

        //Insertion sort function to sorts the actors by the y coordinate
        #region Insertion Sort
        public static void InsertionSort<T>(IList<T> list, Comparison<T> comparison)
        {
            // Stable in-place sort: each element is lifted out and larger elements before it shift
            // one slot right. With Y values [30, 10, 20], j=1 shifts 30 right and puts 10 first,
            // giving [10, 30, 20]; j=2 shifts 30 again and gives [10, 20, 30]. Lists with fewer
            // than two items are left as they are.
            if (list == null)
                throw new ArgumentNullException("list");
            if (comparison == null)
                throw new ArgumentNullException("comparison");

            int count = list.Count;
            for (int j = 1; j < count; j++)
            {
                T key = list[j];

                int i = j - 1;
                // The scan stops at the first element that is not greater than the key, which
                // keeps equal keys in their original order.
                for (; i >= 0 && comparison(list[i], key) > 0; i--)
                {
                    list[i + 1] = list[i];
                }
                list[i + 1] = key;
            }
        }
        #endregion

        //Add new dinos to the game
        public static void addDino(int dinoToSpawn, Vector2 pos, Animation anim, Animation anim2, int strength)
        {
            // Each case scans enemies for an idle instance whose ToString equals the
            // namespace-qualified class name, as object.ToString gives, and reuses it through
            // newSpawn. Subclasses report their own names, so the Dino cases never pick up a
            // subclass. Speed is STATS.DINO_SPEED for the type id, along X.
            switch (dinoToSpawn)
            {
                case 8:
                    foreach (Dino d in enemies)
                        if (d.IsIdle && d.ToString() == "QuabeNix.Euoplocephalus")
                        {
                            d.newSpawn(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2);
                            return;
                        }
                    // With no idle match, a new instance goes straight into enemies, unlike units,
                    // which are queued.
                    enemies.Add(new Euoplocephalus(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2));
                    break;
                case 1:
                    foreach (Dino d in enemies)
                        if (d.IsIdle && d.ToString() == "QuabeNix.Patasautolophus")
                        {
                            d.newSpawn(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2);
                            return;
                        }
                    enemies.Add(new Patasautolophus(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2));
                    break;
                case 6:
                    foreach (Dino d in enemies)
                        if (d.IsIdle && d.ToString() == "QuabeNix.Dilophosaurus")
                        {
                            d.newSpawn(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2);
                            return;
                        }
                    enemies.Add(new Dilophosaurus(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2));
                    break;
                case 5:
                    foreach (Dino d in enemies)
                        if (d.IsIdle && d.ToString() == "QuabeNix.Dino")
                        {
                            // Type 5 ignores pos and always appears at (640, 80).
                            d.newSpawn(new Vector2(640, 80), Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2);
                            return;
                        }
                    enemies.Add(new Dino(new Vector2(640, 80), Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2));
                    break;
                default:
                    foreach (Dino d in enemies)
                        if (d.IsIdle && d.ToString() == "QuabeNix.Dino")
                        {
                            d.newSpawn(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2);
                            return;
                        }
                    enemies.Add(new Dino(pos, Vector2.UnitX * STATS.DINO_SPEED[dinoToSpawn], dinoToSpawn, anim, anim2));
                    break;
            }
        }

        //Check on what component of the lane the unit is
        public static LANE_TYPE getLaneTerrain(float height)
        {
            // Maps a Y position to terrain for the current level type. Type 4 is all land, and
            // types 2 and 5 are water below Y 320, so 400 is water and 320 is still land. Any
            // other level type, or an exception while reading it, gives ERROR.
            try
            {
                switch (PuyoScreen.currentLevelType)
                {
                    case 4:
                        return LANE_TYPE.LAND;
                    case 2:
                    case 5:
                        if (height > 320)
                            return LANE_TYPE.WATER;
                        else
                            return LANE_TYPE.LAND;
                }
            }
            catch 
            {
                return LANE_TYPE.ERROR;
            }
            return LANE_TYPE.ERROR;
        }

        //When the user places a unit on the board, spawn this unit.
        public static void addUnit(int type, Vector2 pos, Animation anim, Animation anim2, int strength)
        {
            // Uses the same pooling scheme as addDino, but new units are queued in unitsToAdd and
            // only join units at the next update; reused ones become active at once. Walking units
            // get velocity UnitX, Food stays still and projectiles move at 5 along X.
            switch (type)
            {
                case 6:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.SlingShot")
                        {
                            h.newUnit(pos, Vector2.UnitX, type, anim, anim2, strength);
                            return;
                        }
                    unitsToAdd.Add(new SlingShot(pos, Vector2.UnitX, type, anim, anim2, strength));
                    break;
                case 5:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.Human")
                        {
                            // Type 5 keeps only pos.X; the unit is always placed at Y 80.
                            h.newUnit(new Vector2(pos.X, 80), Vector2.UnitX, type, anim, anim2, strength);
                            return;
                        }
                    unitsToAdd.Add(new Human(new Vector2(pos.X, 80), Vector2.UnitX, type, anim, anim2, strength));
                    break;
                case 2:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.Cook")
                        {
                            h.newUnit(pos, Vector2.UnitX, type, anim, anim2, strength);
                            return;
                        }
                    unitsToAdd.Add(new Cook(pos, Vector2.UnitX, type, anim, anim2, strength));
                    break;
                case 18:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.Food")
                        {
                            h.newUnit(pos, Vector2.Zero, type, anim, anim2, strength);
                            return;
                        }
                    unitsToAdd.Add(new Food(pos, Vector2.Zero, type, anim, anim2, strength));
                    break;
                case 3:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.Javaliner")
                        {
                            h.newUnit(pos, Vector2.UnitX, type, anim, anim2, strength);
                            return;
                        }
                    // Javaliner is given two more animations built from PuyoScreen textures
                    // besides the ones passed in.
                    unitsToAdd.Add(new Javaliner(pos, Vector2.UnitX, type, anim, anim2, new Animation(7, 6, 37, 40, PuyoScreen.javalinerw), new Animation(5, 3, 13, 40, PuyoScreen.javalinera), strength));
	
                    break;
                case 19:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.Projectile")
                        {
                            h.newUnit(pos, 5 * Vector2.UnitX, type, anim, anim2, strength);
                            return;
                        }
                    unitsToAdd.Add(new Projectile(pos, 5 * Vector2.UnitX, type, anim, anim2, strength));
                    break;
                // Type 20 is also a Projectile, but it starts 50 px to the right of pos.
                case 20:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.Projectile")
                        {
                            h.newUnit(pos + 50 * Vector2.UnitX, 5 * Vector2.UnitX, type, anim, anim2, strength);
                            return;
                        }
                    unitsToAdd.Add(new Projectile(pos + 50 * Vector2.UnitX, 5 * Vector2.UnitX, type, anim, anim2, strength));
                    break;
                default:
                    foreach (Human h in units)
                        if (h.IsIdle && h.ToString() == "QuabeNix.Human")
                        {
                            h.newUnit(pos, Vector2.UnitX, type, anim, anim2, strength);
                            return;
                        }
                    unitsToAdd.Add(new Human(pos, Vector2.UnitX, type, anim, anim2, strength));
                    break;
            }
        }

        //Setup particles to use in between levels
        public static void init()
        {
            // Fills the particle and message pools; calling it again appends another full set
            // rather than resetting them.
            for (int i = 0; i < SETTINGS.MAX_PARTICLES; i++)
                particles.Add(new Particle());
            for (int i = 0; i < SETTINGS.MAX_MESSAGES; i++)
                messages.Add(new TempMessage());
        }

        public static void Draw(SpriteBatch sb)
        {
        }

        //When Dinos die, cause a carcass animation
        public static bool addCarcass(Vector2 pos, Animation anim)
        {
            // Returns true when an idle carcass was reused and false when the list had to grow;
            // either way a carcass appears at pos.
            foreach (Carcass c in carcases)
            {
                if (c.IsIdle)
                {
                    c.newCarcass(pos, anim);
                    return true;
                }
            }
            carcases.Add(new Carcass(pos, anim));
            return false;
        }

        //Cause a message animation [HARD MESSAGES]
        public static bool showMessage(string _msg, int _length)
        {
            // The message pool never grows: when every message is busy, the text is dropped and
            // false is returned.
            foreach (TempMessage m in messages)
            {
                if (m.isIdle)
                {
                    m.newMessage(_msg, _length);
                    return true;
                }
            }
            return false;
        }

        public static bool showMessage(string _msg, int _length, Color _col, Vector2 pos)
        {
            foreach (TempMessage m in messages)
            {
                if (m.isIdle)
                {
                    m.newMessage(_msg, _length, _col, pos);
                    return true;
                }
            }
            return false;
        }

        //Lots of explosion functions, whether it be snow, fire, stone, or water
        #region Explosions 
        public static void explosion(Vector2 pos, Vector2 direction, int amount)
        {
            // direction is overwritten on each pass, so each particle's random rotation builds on
            // the previous one. After normalising, speed is NextRandom() + 0.2; red stays at 230
            // with random green and blue, and size is 5.
            for (int i = 0; i < amount; i++)
            {
                Matrix rotation = Matrix.CreateRotationZ((float)(Game1.NextRandom() * Math.PI * 2 - Math.PI));
                direction = Vector2.Transform(direction, rotation);
                direction.Normalize();
                direction *= (float)(Game1.NextRandom()+0.2);
                addParticle(pos, direction, new Color(230, Game1.NextRandom(230), Game1.NextRandom(200)), 5);
            }
        }
        /// <summary>
        /// Same spread as the overload above, but speed is multiplied by str and the particles are
        /// white.
        /// </summary>
        public static void explosion(Vector2 pos, Vector2 direction, int amount, int str)
        {
            for (int i = 0; i < amount; i++)
            {
                Matrix rotation = Matrix.CreateRotationZ((float)(Game1.NextRandom() * Math.PI * 2 - Math.PI));
                direction = Vector2.Transform(direction, rotation);
                direction.Normalize();
                direction *= (float)(Game1.NextRandom() + 0.2);
                addParticle(pos, direction*str, Color.White, 5);
            }
        }
        /// <summary>
        /// Speed here is fixed at 1/7 after the second rotation and normalisation, with the
        /// caller's color and a random size from NextRandom(5, 12).
        /// </summary>
        public static void explosion(Vector2 pos, Vector2 direction, int amount, Color col)
        {
            for (int i = 0; i < amount; i++)
            {
                Matrix rotation = Matrix.CreateRotationZ((float)(0.02f * Game1.NextRandom(50) * 2 * Math.PI));
                direction = Vector2.Transform(direction, rotation);
                direction.Normalize();
                Matrix rotation2 = Matrix.CreateRotationZ(Game1.NextRandom(628)/100 - (float)Math.PI);
                addParticle(pos, Vector2.Normalize(Vector2.Transform(direction, rotation2)) / 7, col, Game1.NextRandom(5, 12));
            }
        }
        /// <summary>
        /// Like the color overload, but the caller sets size and speed varies as (0.5 +
        /// NextRandom(15)/10) / 7, so a draw of 10 gives 1.5/7, about 0.21.
        /// </summary>
        public static void explosion(Vector2 pos, Vector2 direction, int amount, float size, Color col)
        {
            for (int i = 0; i < amount; i++)
            {
                Matrix rotation = Matrix.CreateRotationZ((float)(0.02 * Game1.NextRandom(50) * 2 * Math.PI));
                direction = Vector2.Transform(direction, rotation);
                direction.Normalize();
                Matrix rotation2 = Matrix.CreateRotationZ(Game1.NextRandom(628) / 100 - (float)Math.PI);
                addParticle(pos, ((0.5f+Game1.NextRandom(15)/10f)*Vector2.Normalize(Vector2.Transform(direction, rotation2)) / 7), col, size);
            }
        }

        public static bool addParticle(Vector2 pos, Vector2 direction)
        {
            // Takes the first idle particle and gives it a grey shade; a draw of 60 gives 150 in
            // every channel, alpha included.
            foreach (Particle e in particles)
            {
                if (e.IsIdle)
                {
                    e.velocity = direction;
                    e.Position = pos;
                    e.IsIdle = false;
                    byte grey = (byte)(Game1.NextRandom(150) + 90);
                    e.color = new Color(grey, grey, grey, grey);
                    return true;
                }
            }
            // With no idle particle, the pool grows by one but this request is not placed; false
            // reports that.
            particles.Add(new Particle());
            return false;
        }
        public static bool addParticle(Vector2 pos, Vector2 direction, Color color)
        {
            foreach (Particle e in particles)
            {
                if (e.IsIdle)
                {
                    e.velocity = direction;
                    e.Position = pos;
                    e.IsIdle = false;
                    e.color = color;
                    return true;
                }
            }
            particles.Add(new Particle());
            return false;
        }
        public static bool addParticle(Vector2 pos, Vector2 direction, Color color, float size)
        {
            foreach (Particle e in particles)
            {
                if (e.IsIdle)
                {
                    e.velocity = direction;
                    e.Position = pos;
                    e.IsIdle = false;
                    e.size = size;
                    e.color = color;
                    return true;
                }
            }
            // Unlike the other overloads, this one retries after growing the pool so the new
            // particle can take the request; false only reports that the pool grew.
            particles.Add(new Particle());
            addParticle(pos, direction, color, size);
            return false;
        }

        /// <summary>
        /// Snowflakes fall straight down at 1 plus NextRandom(5), with a random sway timer and
        /// particle type 1.
        /// </summary>
        public static bool addSnowflake(Vector2 pos, float size)
        {
            foreach (Particle e in frontParticles)
            {
                if (e.IsIdle)
                {
                    e.Position = pos;
                    e.IsIdle = false;
                    e.size = size;
                    e.swayTimer = Game1.NextRandom(1000);
                    e.velocity = new Vector2(0, Game1.NextRandom(5) + 1);
                    e.type = 1;
                    return true;
                }
            }
            // Grows the pool by one and retries until there are 100 snowflakes; past that, the
            // flake is dropped.
            if (frontParticles.Count < 100)
            {
                frontParticles.Add(new Particle());
                addSnowflake(pos, size);
            }
            return false;
        }
        #endregion

        //Do a collision test on the unit with a dino
        public static bool collideWithDinos(Human human, Dino dino)
        {
            // Contact test used by Human.update: both must be active, and the dino must not be a
            // DinoProjectile. They must also be within 5 px vertically, with the human left of the
            // dino and the horizontal gap under a third of each module width plus 3. For widths 60
            // and 45, that limit is 20 + 15 + 3 = 38.
            if (dino != null)
                if (!human.IsIdle && dino.ToString() != "QuabeNix.DinoProjectile" && !dino.IsIdle && Math.Abs(human.Position.Y - dino.Position.Y) < 5 && human.Position.X < dino.Position.X && Math.Abs(human.Position.X - dino.Position.X) < human.Anim.getModuleWidth() / 3 + dino.Anim.getModuleWidth() / 3 + 3)
                {
                    // Type 1 units never fight; a touching dino is sent to another lane and false
                    // is returned.
                    if (human.type != 1)
                    {
                        human.opponent = dino;
                        human.startAttack();
                        return true;
                    }
                    else
                    {
                        dino.changeLane();
                    }
                }
            return false;
        }

        //Do the same as above but now on the dino
        private static bool collideWithHuman(Human human, Dino dino)
        {
            // Dino-side contact test used by updateActors. Type 19 dinos use a different shape:
            // they hit a unit below them that is within the unit's module height vertically and
            // within a third of its width plus half their own horizontally, and they always
            // attack.
            if (dino.type != 19)
            {
                if (!human.IsIdle 
                    && !dino.IsIdle
                    && human.ToString() != "QuabeNix.Projectile"
                    && Math.Abs(human.Position.Y - dino.Position.Y) < 5
                    && human.Position.X < dino.Position.X
                    && Math.Abs(human.Position.X - dino.Position.X) < human.Anim.getModuleWidth()/3+dino.Anim.getModuleWidth()/3)
                {
                    // The normal test matches collideWithDinos without the extra 3 px and skips
                    // projectile units. A type 1 unit diverts the dino to another lane unless the
                    // dino is type 18, which attacks it anyway.
                    if (human.type != 1 || dino.type == 18)
                    {
                        dino.opponent = human;
                        dino.startAttack();
                        return true;
                    }
                    else
                    {
                        dino.changeLane();
                    }
                }
            }
            else
            {
                if (!human.IsIdle && !dino.IsIdle && human.ToString() != "QuabeNix.Projectile"
                    && Math.Abs(human.Position.Y - dino.Position.Y) < human.Anim.getModuleHeight() 
                    && dino.Position.Y < human.Position.Y 
                    && Math.Abs(human.Position.X - dino.Position.X) < human.Anim.getModuleWidth() / 3 + dino.Anim.getModuleWidth() / 2)
                {
                    dino.opponent = human;
                    dino.startAttack();
                    return true;
                }
            }
            return false;
        }

        //How many dinos are current alive in this level of the game
        public static int countDinos()
        {
            // Counts only active dinos; idle pool entries are skipped.
            int i = 0;
            foreach (Dino d in enemies)
            { if (!d.IsIdle) i++; }
            return i;
        }

        public static void update(int timer)
        {
            // Pending lists are flushed before anything updates, so actors added during the
            // previous frame take part from this frame on.
            foreach (Human e in unitsToAdd)
                units.Add(e);
            unitsToAdd.Clear();
            foreach (Dino e in enemiesToAdd)
                enemies.Add(e);
            enemiesToAdd.Clear();
            foreach (Actor e in carcases)
            {
                if (!e.IsIdle)
                    e.update(timer);
            }
            // Messages are updated even when idle; carcasses and particles only while active.
            foreach (TempMessage e in messages) e.update(timer);
            foreach (Particle e in particles)
                if (!e.IsIdle)
                    e.update(timer);
        }

        public static void updateActors(int timer)
        {
            // Dinos go first. Each active one without an opponent is tested against active units,
            // stopping at the first unit it starts attacking, and is updated after that test.
            // Dino.update clears opponent after each blow, so the test runs again on later calls.
            foreach (Dino e in enemies)
            {
                if (!e.IsIdle)
                {
                    if (e.opponent == null)
                    {
                        foreach (Human h in units)
                            if (!h.IsIdle)
                                if (collideWithHuman(h, e))
                                    break;
                    }
                    e.update(timer);
                }
            }
            // Units update after all dinos and run their own contact tests against them through
            // collideWithDinos.
            foreach (Human e in units)
            {
                if (!e.IsIdle)
                {
                    e.update(timer);
                }
            }
        }
    }
}
