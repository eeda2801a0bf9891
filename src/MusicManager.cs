/*
 * Loads the game's music and sound effects into static arrays and plays them by index, so any code
 * can reach them without holding a MusicManager. Constructing one stores the content manager and
 * loads everything at once; after that playMusic swaps the single music instance and Play fires a
 * one-shot effect. The XACT sound bank, wave bank and two cues are built in the same load step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace QuabeNix
{
    public class MusicManager
    {
        /// <summary>
        /// Passed to the SoundBank and WaveBank constructors in LoadContent, so it has to hold an
        /// AudioEngine before a MusicManager is created.
        /// </summary>
        public static AudioEngine engine;
        public static WaveBank wavebank;
        public static SoundBank soundbank;
        public static Cue music, puyoDrop, puyoDrop2;
        public static string nextCue;
        enum Songs
        {
            lose,
            menu,
            monster,
            win
        };
         enum Sounds
        {
            cascade,
            land,
            move,
            rotate
            
        };
         /// <summary>
         /// Indexed in Songs order: 0 lose, 1 menu, 2 monster, 3 win.
         /// </summary>
         public static SoundEffect[] musica = new SoundEffect[4];
        public static SoundEffect[] fx = new SoundEffect[5];
         
        public static SoundEffectInstance musicaInstance;
        public static float sfxVol = 100;
        public static float musicVol = 100;

        public static bool volumeDown = false;
        public static bool volumeUp = false;

        private ContentManager content;
        public MusicManager(ContentManager C)
        {

            content = C;
            
            LoadContent();
        }
        public static void regulatePitch()
        {
        }
        public void update(int time)
        {
        }
        
        public static void raisePitch()
        {
        }
 
        public void LoadContent()
        {
            musica[(int)Songs.lose] = content.Load<SoundEffect>("audio/lose");
            musica[(int)Songs.menu] = content.Load<SoundEffect>("audio/menu");
            musica[(int)Songs.monster] = content.Load<SoundEffect>("audio/monster");
            musica[(int)Songs.win] = content.Load<SoundEffect>("audio/win");
            fx[(int)Sounds.cascade] = content.Load<SoundEffect>("audio/SFX_casc");
            fx[(int)Sounds.land] = content.Load<SoundEffect>("audio/SFX_land");
            fx[(int)Sounds.move] = content.Load<SoundEffect>("audio/SFX_move_left");
            fx[(int)Sounds.rotate] = content.Load<SoundEffect>("audio/SFX_rotate");
            // Slot 4 has no Sounds member, so this effect is reached only as Play(4).
            fx[4] = content.Load<SoundEffect>("audio/SFX_Break");
            // Creating the menu instance here gives playMusic something to stop and dispose on its
            // first call; before LoadContent runs, musicaInstance is null.
            musicaInstance = musica[(int)Songs.menu].CreateInstance();
            soundbank = new SoundBank(engine, "Content/sound bank.xsb");
            wavebank = new WaveBank(engine, "Content/wave bank.xwb");
            // GetCue is called twice with the same name, giving two separate cue objects.
            puyoDrop = soundbank.GetCue("SFX_Move Down");
            puyoDrop2 = soundbank.GetCue("SFX_Move Down");
        }
        public static void Stop(Cue cue)
        {
            // AsAuthored lets the cue end as its XACT authoring specifies rather than cutting it
            // at once.
            cue.Stop(AudioStopOptions.AsAuthored);
        }
        /// <summary>
        /// Only one music instance exists at a time: the old one is stopped and disposed before
        /// the new one replaces it. immediate is not read.
        /// </summary>
        public static void playMusic(int Name,bool immediate)
        {
            musicaInstance.Stop();
            musicaInstance.Dispose();
                musicaInstance = musica[Name].CreateInstance();
                musicaInstance.Play();
                volumeDown = false;
            
        }
        public static void Play(int Name)
        {
            // Name indexes fx directly, from 0 to 4.
            fx[Name].Play();
        }
    }
}
