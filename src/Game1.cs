/*
 * Runs a light-bike arena for up to four gamepads. Update and Draw both switch on the GameState
 * string, which moves from start screen to menu, gameplay and statistics. In gameplay, Update
 * edge-detects pad presses against the previous state, moves bikes, lays trails and spawns mines
 * and bullets. It then calls the ammo, spark, bullet, trail, mine, explosion and rumble helpers,
 * which settle hits and kills on the shared bike fields and entity lists. Draw renders that state,
 * and with bloom on draws off-screen so a shader can downsample the frame and add it back.
 * initialization resets each match and needs the bikes that LoadContent creates.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace LightBikes360
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The options menu shows bloomStatus. lastbloomStatus holds the value left by the previous
        /// toggle, so the two if-lines in the options handler flip the setting exactly once per
        /// press; the trace is at that handler.
        /// </summary>
        string bloomStatus = "On";
        string lastbloomStatus = "On";
        /// <summary>
        /// Set when a match is started from the setup menu and cleared on leaving Statistics. The
        /// CONTINUE entry of the main menu returns to Gameplay only while it is true, so a finished
        /// match cannot be resumed.
        /// </summary>
        bool GameplayStarted = false;

        /// <summary>
        /// Back-buffer size, also used for the full-screen render target, the play-field wrap
        /// limits, the four corner spawn points and the random ammo drop positions.
        /// </summary>
        int screenWidth = 1280; 
        int screenHeight = 720;

        /// <summary>
        /// Compared as a string in both Update and Draw: StartScreen, Menu, Gameplay or Statistics.
        /// Update tests the states with separate ifs rather than else-if, so a branch that changes
        /// the state lets any later branch run in the same update.
        /// </summary>
        string GameState = "StartScreen";

        /// <summary>
        /// players is the number of bikes in the match, chosen in the setup menu. playersSelected
        /// counts the pads that joined on the start screen (0 to 4) and caps players. With players
        /// at 1, bike2 is driven by the computer instead of a pad.
        /// </summary>
        int players = 1;
        int playersSelected = 0;

        int player1Score = 0;
        int player2Score = 0;
        int player3Score = 0;
        int player4Score = 0;

        /// <summary>
        /// menu picks the screen (1 main, 2 new-game setup, 3 options) and menuItem the highlighted
        /// row on it. Update wraps menuItem to 1..4, 1..6 and 1 respectively.
        /// </summary>
        int menu = 1;
        int menuItem = 1;

        /// <summary>
        /// One shared generator drives computer steering and respawn, ammo drops, ricochet sounds
        /// and the spark jitter done in Draw.
        /// </summary>
        private Random randomizer = new Random();

        /// <summary>
        /// backgroundColor tints the arena and is only set from backgroundInt when a match starts.
        /// background is the name shown in the setup menu, refreshed from backgroundInt on each A
        /// press there.
        /// </summary>
        Color backgroundColor = Color.Lavender;
        string background = "Lavender";
        int backgroundInt = 1;

        /// <summary>
        /// Match settings from the setup menu. frags is the kill count that ends a match, and also
        /// the death count after which the computer bike stops respawning. mines and ammo are each
        /// bike's starting stock, copied in by initialization.
        /// </summary>
        int frags = 3;
        int mines = 3;
        int ammo = 100;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        VideoPlayer videoPlayer;
        Video menuVideo;
        Video titleVideo;

        /// <summary>
        /// Pad states from the previous update. A press counts only when a button is down now and
        /// was up here, so holding a button acts once. Each branch that edge-tests a pad must store
        /// its state before the update ends.
        /// </summary>
        GamePadState lastpadState1;
        GamePadState lastpadState2;
        GamePadState lastpadState3;
        GamePadState lastpadState4;

        /// <summary>
        /// The pad that drives each bike, filled in as pads join on the start screen. Until then
        /// each holds PlayerIndex.One, the enum's default, so any read through an unjoined slot
        /// reads pad One.
        /// </summary>
        PlayerIndex ControllingPlayer1;
        PlayerIndex ControllingPlayer2;
        PlayerIndex ControllingPlayer3;
        PlayerIndex ControllingPlayer4;

        SpriteFont spriteFont1;
        SpriteFont spriteFont2;
        SpriteFont spriteFont3;
        SpriteFont spriteFont4;

        Texture2D backgroundTexture;
        Texture2D bikeTexture;
        Texture2D bulletTexture;
        Texture2D blockTexture;
        /// <summary>
        /// Animation frames indexed directly by each entity's frame counter. LoadContent fills only
        /// trail 100 to 179, mine 10 to 49, explosion 2 to 74 and spark 55 to 79, and the update
        /// helpers keep their counters inside those ranges.
        /// </summary>
        Texture2D[] trail1Texture = new Texture2D[181];
        Texture2D[] mineTexture = new Texture2D[51];
        Texture2D ammunitionTexture;
        Texture2D[] explosion = new Texture2D[76];
        Texture2D[] sparkTexture = new Texture2D[81];

        /// <summary>
        /// Scratch references reused for the newest mine, ammo pickup and bullet. Each new object
        /// is added to its list at once, and later code works on the list entries.
        /// </summary>
        Mine mine;
        Ammo ammunition;
        Bullet bullet;

        Bike bike1;
        Bike bike2;
        Bike bike3;
        Bike bike4;

        List<Mine> myMineList = new List<Mine>();
        /// <summary>
        /// Removal lists. Items found finished while a list is walked with foreach are collected
        /// and removed after the loop, since changing a List&lt;T&gt; during its enumeration
        /// throws.
        /// </summary>
        List<Mine> myMineDeleteList = new List<Mine>();

        /// <summary>
        /// Draw origin for the explosion frames, so the blast is placed around the bike's position
        /// rather than hanging from the sprite's top-left corner.
        /// </summary>
        Vector2 explosionOrigin = new Vector2(190, 190);

        List<Block> myBlockList = new List<Block>();
        List<Block> myBlockDeleteList = new List<Block>();

        List<Ammo> myAmmunitionList = new List<Ammo>();

        List<Bullet> myBulletList = new List<Bullet>();
        List<Bullet> myBulletDeleteList = new List<Bullet>();

        /// <summary>
        /// Every living bike adds one trail piece per update, so this list grows by up to four
        /// items each update. It shrinks only as pieces fade to alpha 0 in updateTrails, or when
        /// initialization clears it.
        /// </summary>
        List<Trail> myTrailList = new List<Trail>();
        List<Trail> myTrailDeleteList = new List<Trail>();

        List<Sparks> mySparkList = new List<Sparks>();
        List<Sparks> mySparkDeleteList = new List<Sparks>();

        List<Bike> myBikeList = new List<Bike>();
        List<Bike> myBikeDeleteList = new List<Bike>();

        SoundEffect FXexplode;
        SoundEffect FXmachineGun;
        SoundEffect FXricochet1;
        SoundEffect FXricochet2;
        SoundEffect FXmine;
        SoundEffect FXattach;
        SoundEffect FXbeep;
        SoundEffect FXpowerUp;
        SoundEffect FXreload;
        Song[] Music = new Song[5];

        Effect bloomatic;

        /// <summary>
        /// Each off-screen target gets its own depth buffer of the same size. Draw swaps them in
        /// with their targets and puts the back buffer's own buffer back afterwards.
        /// </summary>
        DepthStencilBuffer rTargDepth;
        DepthStencilBuffer bloomDepth;

        /// <summary>
        /// rTarg receives the whole frame when bloom is on. bloomTarg is a 256x256 copy of it made
        /// through the bloomatic effect, then stretched back over the screen additively.
        /// </summary>
        RenderTarget2D rTarg, bloomTarg;

        /// <summary>
        /// Bloom switch from the options menu. Draw checks it every frame, while LoadContent checks
        /// it once to decide whether the targets and effect are created at all.
        /// </summary>
        bool bloom = true;
        /// <summary>
        /// alphaFrame goes through cos into the effect's alpha parameter, and HiRange is passed as
        /// its hirange flag; both are read only in Draw.
        /// </summary>
        double alphaFrame;
        bool Additive;
        bool HiRange;

        /// <summary>
        /// The GraphicsDeviceManager has to exist by the end of the constructor, so the framework
        /// can build the device before Initialize and LoadContent run.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Requests a full-screen 1280x720 back buffer before base.Initialize, which goes on to
        /// call LoadContent, so the render targets made there match this size.
        /// </summary>
        protected override void Initialize()
        {
            graphics.PreferredBackBufferWidth = screenWidth;  // set window size
            graphics.PreferredBackBufferHeight = screenHeight; // set window size

            graphics.IsFullScreen = true;   // Maximize to the whole screen
            graphics.ApplyChanges();        // Pushes these chagnes through

            // Update calls Play with the menu video in each non-gameplay state, and Draw paints
            // GetTexture's current frame as the backdrop of those screens.
            videoPlayer = new VideoPlayer();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // The targets and effect are created only if bloom is on at load. bloom starts true,
            // so they are made here, which lets the options menu switch bloom back on later
            // without anything missing.
            if (bloom == true)
            {
                // Full-screen target that copies the back buffer's multisample settings, so the
                // scene drawn into it matches what would be drawn directly.
                rTarg = new RenderTarget2D(GraphicsDevice, screenWidth, screenHeight, 0, SurfaceFormat.Color, GraphicsDevice.PresentationParameters.MultiSampleType, GraphicsDevice.PresentationParameters.MultiSampleQuality);
                rTargDepth = new DepthStencilBuffer(GraphicsDevice, screenWidth, screenHeight, GraphicsDevice.DepthStencilBuffer.Format);
                bloomTarg = new RenderTarget2D(GraphicsDevice, 256, 256, 0, SurfaceFormat.Color, GraphicsDevice.PresentationParameters.MultiSampleType, GraphicsDevice.PresentationParameters.MultiSampleQuality);
                bloomDepth = new DepthStencilBuffer(GraphicsDevice, 256, 256, GraphicsDevice.DepthStencilBuffer.Format);

                bloomatic = Content.Load<Effect>("bloomatic");
            }

            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteFont1 = Content.Load<SpriteFont>("Text/SpriteFont1");
            spriteFont2 = Content.Load<SpriteFont>("Text/SpriteFont2");
            spriteFont3 = Content.Load<SpriteFont>("Text/SpriteFont3");
            spriteFont4 = Content.Load<SpriteFont>("Text/SpriteFont4");
            backgroundTexture = Content.Load<Texture2D>("Textures/Background");
            blockTexture = Content.Load<Texture2D>("Textures/Block");
            bikeTexture = Content.Load<Texture2D>("Textures/BikeDesign");
            bulletTexture = Content.Load<Texture2D>("Textures/Bullets");

            // Each index is both the array slot and the number appended to the asset path. For
            // example, i = 12 loads Textures/Mine/Mine0012 into mineTexture[12].
            for (int i = 10; i < 50; i++)
            {
                mineTexture[i] = Content.Load<Texture2D>("Textures/Mine/Mine00" + i);
            }

            // Explosion frames 2 to 74. updateExplosions rewinds a bike's counter to 2 when it
            // reaches 75, so only these slots are drawn.
            for (int i = 2; i < 75; i++)
            {
                explosion[i] = Content.Load<Texture2D>("Textures/Explosion/Explosion00" + i);
            }
                        
            // Trail frames use the numbers 100 to 179 after Trail0, e.g. Trail0150, and
            // updateTrails wraps counters above 179 back to 100.
            for (int i = 100; i < 180; i++)
            {
                trail1Texture[i] = Content.Load<Texture2D>("Textures/Trail/Trail0" + i);
            }

            // Spark frames 55 to 79. updateSparks deletes a spark once its counter passes 79.
            for (int i = 55; i < 80; i++)
            {
                sparkTexture[i] = Content.Load<Texture2D>("Textures/Sparks/Sparks00" + i);
            }

            ammunitionTexture = Content.Load<Texture2D>("Textures/Ammo");
            
            // Both videos are loaded. The menu video is the one Update plays behind the start
            // screen, menu and statistics.
            menuVideo = Content.Load<Video>("Video/Menu");
            titleVideo = Content.Load<Video>("Video/LightBike360");

            FXmachineGun = Content.Load<SoundEffect>("Sound/HighVelocityMachineGun");
            FXricochet1 = Content.Load<SoundEffect>("Sound/Ricochet 1");
            FXricochet2 = Content.Load<SoundEffect>("Sound/Ricochet 2");
            FXmine = Content.Load<SoundEffect>("Sound/Mine");
            FXattach = Content.Load<SoundEffect>("Sound/CLICKloud");
            FXbeep = Content.Load<SoundEffect>("Sound/BEEP");
            FXpowerUp = Content.Load<SoundEffect>("Sound/PowerUp");
            FXreload = Content.Load<SoundEffect>("Sound/Reload");
            FXexplode = Content.Load<SoundEffect>("Sound/Explosion");
            Music[2] = Content.Load<Song>("Music/ShadowLand level 7");

            // The four bikes are created once and reused for every match; initialization resets
            // their fields rather than replacing them.
            bike1 = new Bike();
            bike2 = new Bike();
            bike3 = new Bike();
            bike4 = new Bike();

            // Four docking blocks sit 100 pixels in from the corners: (100,100), (1180,100),
            // (100,620) and (1180,620) on a 1280x720 screen. Each is in the colour initialization
            // gives its bike, and each bike starts docked on its own block. The block list is
            // never cleared, so blocks carry over between matches.
            Block block = new Block();
            block.position = new Vector2(100, 100);
            block.color = Color.Orange;
            bike1.position = block.position;
            bike1.isTowered = true;
            myBlockList.Add(block);

            Block block2 = new Block();
            block2.position = new Vector2(screenWidth - 100, 100);
            block2.color = Color.Lavender;
            bike2.position = block2.position;
            bike2.isTowered = true;
            myBlockList.Add(block2);

            Block block3 = new Block();
            block3.position = new Vector2(100, screenHeight - 100);
            block3.color = Color.Yellow;
            bike3.position = block3.position;
            bike3.isTowered = true;
            myBlockList.Add(block3);

            Block block4 = new Block();
            block4.position = new Vector2(screenWidth - 100, screenHeight - 100);
            block4.color = Color.YellowGreen;
            bike4.position = block4.position;
            bike4.isTowered = true;
            myBlockList.Add(block4);
            
            // Run here, once the bikes exist, so a match state is in place before the menu is
            // first used; it also starts the music from load.
            initialization();
        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Reads the four controlling pads, then runs the branch for the current GameState. Only
        /// the Gameplay branch advances the world, so pausing to the menu freezes bullets, trails
        /// and mines where they are.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            
            // All four pads are read once per update. The start-screen joining loops below still
            // call GamePad.GetState directly, because they scan every pad rather than the claimed
            // slots.
            GamePadState padState1 = GamePad.GetState(ControllingPlayer1);
            GamePadState padState2 = GamePad.GetState(ControllingPlayer2);
            GamePadState padState3 = GamePad.GetState(ControllingPlayer3);
            GamePadState padState4 = GamePad.GetState(ControllingPlayer4);
            
            if (GameState == "StartScreen")     // Startup Screen, allow players to select their control [A]
            {

                videoPlayer.Play(menuVideo);
                
                // Back on any slot's pad quits from the start screen; slots not yet joined read
                // pad One here.
                if (GamePad.GetState(ControllingPlayer1).Buttons.Back == ButtonState.Pressed) Exit();
                if (GamePad.GetState(ControllingPlayer2).Buttons.Back == ButtonState.Pressed) Exit();
                if (GamePad.GetState(ControllingPlayer3).Buttons.Back == ButtonState.Pressed) Exit();
                if (GamePad.GetState(ControllingPlayer4).Buttons.Back == ButtonState.Pressed) Exit();

                // Joining runs in stages keyed on playersSelected. Each stage scans pads One to
                // Four for Start and claims the next slot, so when several pads press Start at
                // once, the loop keeps the last one it finds.
                if (playersSelected == 0)
                {
                    for (PlayerIndex CurrentControllingPlayer = PlayerIndex.One; CurrentControllingPlayer <= PlayerIndex.Four; CurrentControllingPlayer ++)
                    {
                        if (GamePad.GetState(CurrentControllingPlayer).Buttons.Start == ButtonState.Pressed)
                        {
                            ControllingPlayer1 = CurrentControllingPlayer;
                            playersSelected = 1;
                            FXbeep.Play();
                        }
                    }
                }

                if (playersSelected == 1)
                {
                    for (PlayerIndex CurrentControllingPlayer = PlayerIndex.One; CurrentControllingPlayer <= PlayerIndex.Four; CurrentControllingPlayer ++)
                    {
                        if (GamePad.GetState(CurrentControllingPlayer).Buttons.Start == ButtonState.Pressed)
                        {
                            ControllingPlayer2 = CurrentControllingPlayer;
                            // A press on a pad that claimed an earlier slot leaves the count
                            // unchanged. This stops one held Start button from filling several
                            // slots in a single frame, since the stages below run in the same
                            // Update.
                            if (ControllingPlayer2 == ControllingPlayer1) playersSelected = 1;
                            else
                            {
                                playersSelected = 2;
                                FXbeep.Play();
                            }
                        }
                    }
                }

                // The third slot turns away a pad already in slot 1 or 2. With pads Two and Four
                // joined, pad Four holding Start keeps playersSelected at 2, while pad Three
                // pressing Start alone makes it 3.
                if (playersSelected == 2)
                {
                    for (PlayerIndex CurrentControllingPlayer = PlayerIndex.One; CurrentControllingPlayer <= PlayerIndex.Four; CurrentControllingPlayer++)
                    {
                        if (GamePad.GetState(CurrentControllingPlayer).Buttons.Start == ButtonState.Pressed)
                        {
                            ControllingPlayer3 = CurrentControllingPlayer;
                            if (ControllingPlayer3 == ControllingPlayer2 || ControllingPlayer3 == ControllingPlayer1) playersSelected = 2;
                            else
                            {
                                playersSelected = 3;
                                FXbeep.Play();
                            }
                        }
                    }
                }

                if (playersSelected == 3)
                {
                    for (PlayerIndex CurrentControllingPlayer = PlayerIndex.One; CurrentControllingPlayer <= PlayerIndex.Four; CurrentControllingPlayer++)
                    {
                        if (GamePad.GetState(CurrentControllingPlayer).Buttons.Start == ButtonState.Pressed)
                        {
                            ControllingPlayer4 = CurrentControllingPlayer;
                            if (ControllingPlayer4 == ControllingPlayer3 || ControllingPlayer4 == ControllingPlayer2 || ControllingPlayer4 == ControllingPlayer1) playersSelected = 3;
                            else
                            {
                                playersSelected = 4;
                                FXbeep.Play();
                            }
                        }
                    }
                }

                // A on any joined pad leaves the start screen once at least one pad has joined.
                // The power-up sound plays, and the Menu branch below runs in this same update.
                if ((GamePad.GetState(ControllingPlayer1).Buttons.A == ButtonState.Pressed ||
                   GamePad.GetState(ControllingPlayer2).Buttons.A == ButtonState.Pressed ||
                   GamePad.GetState(ControllingPlayer3).Buttons.A == ButtonState.Pressed ||
                   GamePad.GetState(ControllingPlayer4).Buttons.A == ButtonState.Pressed) &&
                   playersSelected > 0)
                {
                    GameState = "Menu";
                    FXpowerUp.Play();
                }
                // Stored here too, so that the menu below does not take this A as its own press.
                lastpadState1 = padState1;
            }
            if (GameState == "Menu")
            {
                videoPlayer.Play(menuVideo);
                
                // B steps back to the main menu from setup or options, putting the highlight on
                // the entry that led there: NEW GAME is row 1 and OPTIONS is row 3. B on the main
                // menu itself does nothing.
                if (padState1.IsButtonDown(Buttons.B) && lastpadState1.IsButtonUp(Buttons.B))
                {
                    if (menu == 2)
                    {
                        FXbeep.Play();
                        menu = 1;
                        menuItem = 1;
                    }

                    if (menu == 3)
                    {
                        FXbeep.Play();
                        menu = 1;
                        menuItem = 3;
                    }
                }

                // The A handler tests the options entry first, then the setup entries, then the
                // main-menu entries. Because the main-menu entries that switch screens come last,
                // one press cannot also trigger the row it lands on in the new screen; e.g. NEW
                // GAME sets menu 2 with row 1 after the PLAYERS test has already been passed.
                if (padState1.IsButtonDown(Buttons.A) && lastpadState1.IsButtonUp(Buttons.A))
                {
                    if (menuItem == 1 && menu == 3)
                    {
                        // Both fields equal means a fresh press. With both On, the first line is
                        // skipped and the second sets Off. With both Off, the first sets On and
                        // the second then sees lastbloomStatus still Off and does nothing.
                        if (bloomStatus == "Off" && lastbloomStatus == "Off") bloomStatus = "On";
                        if (bloomStatus == "On" && lastbloomStatus == "On") bloomStatus = "Off";

                        if (bloomStatus == "On") bloom = true;
                        if (bloomStatus == "Off") bloom = false;

                        FXbeep.Play();
                        lastbloomStatus = bloomStatus;
                    }

                    if (menuItem == 1 && menu == 2)
                    {
                        FXbeep.Play();
                        players++;
                    }
                    // This check runs on every A press, not only on the PLAYERS row. players
                    // therefore cycles through 1..playersSelected and is pulled back to 1 if fewer
                    // pads joined; with two pads joined, presses give 1, 2, 1, 2.
                    if (players > playersSelected) players = 1;

                    if (menuItem == 2 && menu == 2)
                    {
                        FXbeep.Play();
                        backgroundInt ++;
                    }
                    // Row 2 cycles backgroundInt through 1..10, with 11 wrapping to 1, and the
                    // name is refreshed from it on every A press. The colour itself is applied
                    // only by START GAME.
                    if (backgroundInt == 11) backgroundInt = 1;
                    if (backgroundInt == 1) background = "Sea Green";
                    if (backgroundInt == 2) background = "Violet";
                    if (backgroundInt == 3) background = "Magenta";
                    if (backgroundInt == 4) background = "Gold";
                    if (backgroundInt == 5) background = "Silver";
                    if (backgroundInt == 6) background = "Lavender";
                    if (backgroundInt == 7) background = "Slate Blue";
                    if (backgroundInt == 8) background = "Cadet Blue";
                    if (backgroundInt == 9) background = "Purple";
                    if (backgroundInt == 10) background = "Sky Blue";

                    if (menuItem == 3 && menu == 2)
                    {
                        FXbeep.Play();
                        ammo += 50;
                    }
                    // Ammo steps by 50 and wraps past 500 to 0, so from the default 100 it runs
                    // 150 through 500, then 0. Mines wrap 5 to 0, and frags wraps 10 to 1, so a
                    // match always needs at least one kill.
                    if (ammo > 500) ammo = 0;

                    if (menuItem == 4 && menu == 2)
                    {
                        FXbeep.Play();
                        mines ++;
                    }
                    if (mines > 5) mines = 0;

                    if (menuItem == 5 && menu == 2)
                    {
                        FXbeep.Play();
                        frags++;
                    }
                    if (frags > 10) frags = 1;

                    // START GAME applies the chosen background, then initialization rebuilds bikes
                    // and lists for the chosen player count. The Gameplay branch then runs in this
                    // same update, where lastpadState1 already equals this state, so the same A is
                    // not also taken as an undock.
                    if (menuItem == 6 && menu == 2)
                    {
                        FXpowerUp.Play();
                        if (backgroundInt == 1) backgroundColor = Color.DarkSeaGreen;
                        if (backgroundInt == 2) backgroundColor = Color.Violet;
                        if (backgroundInt == 3) backgroundColor = Color.DarkMagenta;
                        if (backgroundInt == 4) backgroundColor = Color.Gold;
                        if (backgroundInt == 5) backgroundColor = Color.Silver;
                        if (backgroundInt == 6) backgroundColor = Color.Lavender;
                        if (backgroundInt == 7) backgroundColor = Color.DarkSlateBlue;
                        if (backgroundInt == 8) backgroundColor = Color.CadetBlue;
                        if (backgroundInt == 9) backgroundColor = Color.Purple;
                        if (backgroundInt == 10) backgroundColor = Color.SkyBlue;                    
                        initialization();
                        GameplayStarted = true;
                        GameState = "Gameplay";
                    }

                    if (menuItem == 1 && menu == 1)
                    {
                        FXbeep.Play();
                        menu = 2;
                    }

                    if (menuItem == 4 && menu == 1)
                    {
                        FXpowerUp.Play();
                        Exit();
                    }

                    if (menuItem == 3 && menu == 1)
                    {
                        FXbeep.Play();
                        menu = 3;
                        menuItem = 1;
                    }

                    if (menuItem == 2 && menu == 1)
                    {
                        // CONTINUE resumes the paused match just as it was left. It does nothing
                        // before any match has started or after Statistics has closed one.
                        if (GameplayStarted == true)
                        {
                            FXbeep.Play();
                            GameState = "Gameplay";
                        }
                    }
                    
                }

                // Rows move with D-pad edges and with the left stick crossing 0.3 in either
                // direction. The stick must come back inside 0.3 before it can step again. Up
                // lowers menuItem because rows are numbered from the top.
                if (padState1.IsButtonDown(Buttons.DPadUp) && lastpadState1.IsButtonUp(Buttons.DPadUp))
                {
                    FXattach.Play();
                    menuItem --;
                }
                if (padState1.IsButtonDown(Buttons.DPadDown) && lastpadState1.IsButtonUp(Buttons.DPadDown))
                {
                    FXattach.Play();
                    menuItem ++;
                }

                if (padState1.ThumbSticks.Left.Y > 0.3 && lastpadState1.ThumbSticks.Left.Y < 0.3)
                {
                    FXattach.Play();
                    menuItem --;
                }
                if (padState1.ThumbSticks.Left.Y < -0.3 && lastpadState1.ThumbSticks.Left.Y > -0.3)
                {
                    FXattach.Play();
                    menuItem ++;
                }

                // Wrap the highlight within the current screen: 1..4 on the main menu and 1..6 in
                // setup. The options screen has a single row, so it stays at 1.
                if (menuItem < 1 && menu == 1) menuItem = 4;
                if (menuItem > 4 && menu == 1) menuItem = 1;

                if (menuItem < 1 && menu == 2) menuItem = 6;
                if (menuItem > 6 && menu == 2) menuItem = 1;

                if (menuItem < 1 && menu == 3) menuItem = 1;
                if (menuItem > 1 && menu == 3) menuItem = 1;

                lastpadState1 = padState1;
            }
            if (GameState == "Statistics")
            {
                videoPlayer.Play(menuVideo);
                      
                // Back on pad 1 returns to the main menu and clears GameplayStarted. The match
                // just shown can then only be replaced through NEW GAME, not resumed.
                if (padState1.IsButtonDown(Buttons.Back) && lastpadState1.IsButtonUp(Buttons.Back))
                {
                    FXbeep.Play();
                    GameState = "Menu";
                    GameplayStarted = false;
                    menu = 1;
                    menuItem = 1;
                }
                lastpadState1 = padState1;
            }

            if (GameState == "Gameplay") 
            {
                // Start on any controlling pad pauses into the main menu with CONTINUE
                // highlighted, leaving the match state as it is. The Menu branch is tested above
                // this one, so it first runs on the next update.
                if (padState1.IsButtonDown(Buttons.Start) && lastpadState1.IsButtonUp(Buttons.Start))
                {
                    FXpowerUp.Play();
                    GameState = "Menu";
                    menu = 1;
                    menuItem = 2;
                }
                if (padState2.IsButtonDown(Buttons.Start) && lastpadState2.IsButtonUp(Buttons.Start))
                {
                    FXpowerUp.Play();
                    GameState = "Menu";
                    menu = 1;
                    menuItem = 2;
                }
                if (padState3.IsButtonDown(Buttons.Start) && lastpadState3.IsButtonUp(Buttons.Start))
                {
                    FXpowerUp.Play();
                    GameState = "Menu";
                    menu = 1;
                    menuItem = 2;
                }
                if (padState4.IsButtonDown(Buttons.Start) && lastpadState4.IsButtonUp(Buttons.Start))
                {
                    FXpowerUp.Play();
                    GameState = "Menu";
                    menu = 1;
                    menuItem = 2;
                }
                // With a single player, bike2 is steered here instead of by pad 2. The Player 2
                // block below is skipped in this case because players is not above 1.
                if (players == 1)    // AI logic, where the PC controls bike2
                {
                    if (bike2.isAlive == false)
                    {
                        // The computer bike respawns at random while its death count is below
                        // frags. Next(0, 200) returns 0 to 199, so each update has a 1 in 200
                        // chance, about 3.3 seconds on average at 60 updates a second. Setting
                        // alpha to 0 makes it fade back in.
                        if (bike2.killed < frags)
                        {
                            int respawn = randomizer.Next(0, 200);
                            if (respawn == 1)
                            {
                                FXpowerUp.Play();
                                bike2.color.A = 0;
                                bike2.health = 100;
                                bike2.position = new Vector2(screenWidth - 100, 100);
                                bike2.isAlive = true;
                            }
                        }
                    }

                    if (bike2.isAlive == true)
                    {
                        // The computer bike always drives. It leaves its dock at once and moves
                        // speed pixels per update along its rotation, measured in radians with Y
                        // pointing down the screen.
                        if (bike2.isTowered == true) bike2.isTowered = false;
                        bike2.position.X += (float)Math.Cos(bike2.rotation) * bike2.speed;
                        bike2.position.Y += (float)Math.Sin(bike2.rotation) * bike2.speed;

                        // Like the human bikes, it lays one trail piece at its own position every
                        // update. The piece is tagged 2, so its own trail never kills it.
                        Trail trail = new Trail();
                        trail.trailColor = bike2.color;
                        trail.playerIndex = 2;
                        trail.position = bike2.position;
                        trail.rotation = bike2.rotation;
                        myTrailList.Add(trail);

                        // Between 600 and 800 pixels from bike1 it turns straight toward it. For
                        // example, bike1 at (100,100) and bike2 at (800,400) are about 762 apart,
                        // so rotation becomes Atan2(-300, -700), roughly -2.74 radians. Nearer or
                        // farther, it keeps its heading.
                        if (Vector2.Distance(bike1.position, bike2.position) < 800 && Vector2.Distance(bike1.position, bike2.position) > 600)
                        {
                            Vector2 nextMove = bike1.position - bike2.position;
                            bike2.rotation = (float)Math.Atan2(nextMove.Y, nextMove.X);
                        }

                        // Trail avoidance adds up over every foreign trail piece. Each piece
                        // within 300 adds 0.0001 radians, and each within 75 turns it 0.01
                        // radians, the sign set by which side of it bike1 is on. Ten close pieces
                        // therefore turn it 0.1 radians in one update.
                        foreach (Trail c in myTrailList)
                        {
                            if (c.playerIndex != 2)
                            {
                                if (Vector2.Distance(c.position, bike2.position) < 300)
                                {
                                    bike2.rotation += 0.0001f;
                                }

                                if (Vector2.Distance(c.position, bike2.position) < 75)
                                {
                                    if (bike1.position.X > bike2.position.X) bike2.rotation -= 0.01f;
                                    if (bike1.position.X < bike2.position.X) bike2.rotation += 0.01f;
                                }
                            }
                        }

                        // Each enemy mine within 150 turns it 0.05 radians per update, the sign
                        // set by whether the mine lies left or right of it.
                        foreach (Mine m in myMineList)
                        {
                            if (m.playerIndex != 2)
                            {
                                if (Vector2.Distance(m.position, bike2.position) < 150)
                                {
                                    if (m.position.X > bike2.position.X) bike2.rotation -= 0.05f;
                                    if (m.position.X < bike2.position.X) bike2.rotation += 0.05f;
                                }
                            }
                        }

                        // One draw from 1 to 799 drives both weapons. Exactly 10 drops a mine,
                        // about 1 chance in 800 per update, if any remain. Any value above 600,
                        // 199 of the 799 or about a quarter, allows a shot when bike1 is within
                        // 200.
                        int randomMine = randomizer.Next(1, 800);
                        if (randomMine == 10 && bike2.mineCount > 0)
                        {
                            mine = new Mine();
                            mine.position = bike2.position;
                            mine.color = bike2.color;
                            mine.isAlive = true;
                            FXmine.Play();
                            mine.playerIndex = 2;
                            myMineList.Add(mine);
                            bike2.mineCount--;
                            bike2.minesDeployed += 1;
                        }

                        if (Vector2.Distance(bike1.position, bike2.position) < 200 && randomMine > 600 && bike2.ammo > 0)
                        {
                            // The 5 set here is counted down once per update in updateBullets,
                            // starting in this same update. A gun therefore fires at most once
                            // every 5 updates, 12 rounds a second at 60 updates a second.
                            if (bike2.gunTimer == 0)
                            {
                                FXmachineGun.Play();
                                bullet = new Bullet();
                                bullet.playerIndex = 2;
                                bullet.rotation = bike2.rotation;
                                bullet.position = bike2.position;
                                myBulletList.Add(bullet);
                                bike2.ammo -= 1;
                                bike2.bulletsFired += 1;
                                bike2.gunTimer = 5;
                            }
                        }

                        // The field wraps: a bike past an edge reappears at the opposite one. For
                        // example, Y = 723 becomes 0 and X = -2 becomes 1280.
                        if (bike2.position.Y > screenHeight) bike2.position.Y = 0;
                        if (bike2.position.Y < 0) bike2.position.Y = screenHeight;
                        if (bike2.position.X < 0) bike2.position.X = screenWidth;
                        if (bike2.position.X > screenWidth) bike2.position.X = 0;
                    }                   
                }

                // Each human bike turns by its left stick, up to 0.1 radians per update at full
                // deflection. It turns even while docked, so the rider can aim before leaving, but
                // moves only when undocked.
                if (bike1.isAlive == true)      // Player 1 Controls
                {
                    bike1.rotation += padState1.ThumbSticks.Left.X * 0.1f;

                    if (bike1.isTowered == false)
                    {
                        bike1.position.X += (float)Math.Cos(bike1.rotation) * bike1.speed;
                        bike1.position.Y += (float)Math.Sin(bike1.rotation) * bike1.speed;
                    }

                    // A piece is laid every update the bike is alive, docked or not. It copies the
                    // bike's colour, alpha included, so its lifetime in updateTrails equals that
                    // alpha: 255 updates for a fully faded-in bike.
                    Trail trail1 = new Trail();
                    trail1.trailColor = bike1.color;
                    trail1.playerIndex = 1;
                    trail1.position = bike1.position;
                    trail1.rotation = bike1.rotation;

                    myTrailList.Add(trail1);

                    // Mines drop on the left trigger's press edge, one per pull, at the bike's own
                    // spot. Each takes the bike's colour and player tag, and the tag keeps the
                    // mine from harming its owner.
                    if (padState1.IsButtonDown(Buttons.LeftTrigger) && lastpadState1.IsButtonUp(Buttons.LeftTrigger) && bike1.mineCount > 0)
                    {
                        mine = new Mine();
                        mine.position = bike1.position;
                        mine.color = Color.Orange;
                        mine.isAlive = true;
                        FXmine.Play();
                        mine.playerIndex = 1;
                        myMineList.Add(mine);
                        bike1.mineCount--;
                        bike1.minesDeployed++;
                    }

                    // The right trigger fires while held, with no edge check; gunTimer alone
                    // limits the rate of fire.
                    if (padState1.IsButtonDown(Buttons.RightTrigger) && bike1.isAlive == true && bike1.ammo > 0)
                    {
                        if (bike1.gunTimer == 0)
                        {
                            FXmachineGun.Play();
                            bullet = new Bullet();
                            bullet.playerIndex = 1;
                            bullet.rotation = bike1.rotation;
                            bullet.position = bike1.position;
                            myBulletList.Add(bullet);
                            bike1.ammo--;
                            bike1.bulletsFired++;
                            bike1.gunTimer = 5;
                        }
                    }

                    // A undocks a docked bike. The A that respawns a bike does not also undock it:
                    // this block is skipped while the bike is dead, and on later updates the
                    // button is no longer a new press.
                    if (padState1.IsButtonDown(Buttons.A) && lastpadState1.IsButtonUp(Buttons.A) && bike1.isAlive == true)
                    {
                        if (bike1.isTowered == true) bike1.isTowered = false;
                    }

                    if (bike1.position.Y > screenHeight) bike1.position.Y = 0;
                    if (bike1.position.Y < 0) bike1.position.Y = screenHeight;
                    if (bike1.position.X < 0) bike1.position.X = screenWidth;
                    if (bike1.position.X > screenWidth) bike1.position.X = 0;
                    
                }

                // Player 2's block mirrors player 1's but runs only with more than one player, so
                // bike2 is never driven both here and by the computer code above.
                if (bike2.isAlive == true && players > 1)      // Player 2 Controls
                {
                    bike2.rotation += padState2.ThumbSticks.Left.X * 0.1f;

                    if (bike2.isTowered == false)
                    {
                        bike2.position.X += (float)Math.Cos(bike2.rotation) * bike2.speed;
                        bike2.position.Y += (float)Math.Sin(bike2.rotation) * bike2.speed;
                    }

                    Trail trail2 = new Trail();
                    trail2.trailColor = bike2.color;
                    trail2.playerIndex = 2;
                    trail2.position = bike2.position;
                    trail2.rotation = bike2.rotation;

                    myTrailList.Add(trail2);

                    if (padState2.IsButtonDown(Buttons.LeftTrigger) && lastpadState2.IsButtonUp(Buttons.LeftTrigger) && bike2.mineCount > 0)
                    {
                        mine = new Mine();
                        mine.position = bike2.position;
                        mine.color = Color.Lavender;
                        mine.isAlive = true;
                        FXmine.Play();
                        mine.playerIndex = 2;
                        myMineList.Add(mine);
                        bike2.mineCount -= 1;
                        bike2.minesDeployed += 1;
                    }

                    if (padState2.IsButtonDown(Buttons.RightTrigger) && bike2.isAlive == true && bike2.ammo > 0)
                    {
                        if (bike2.gunTimer == 0)
                        {
                            FXmachineGun.Play();
                            bullet = new Bullet();
                            bullet.playerIndex = 2;
                            bullet.rotation = bike2.rotation;
                            bullet.position = bike2.position;
                            myBulletList.Add(bullet);
                            bike2.ammo -= 1;
                            bike2.bulletsFired += 1;
                            bike2.gunTimer = 5;
                        }
                    }

                    if (padState2.IsButtonDown(Buttons.A) && lastpadState2.IsButtonUp(Buttons.A) && bike2.isAlive == true)
                    {
                        if (bike2.isTowered == true) bike2.isTowered = false;
                    }

                    if (bike2.position.Y > screenHeight) bike2.position.Y = 0;
                    if (bike2.position.Y < 0) bike2.position.Y = screenHeight;
                    if (bike2.position.X < 0) bike2.position.X = screenWidth;
                    if (bike2.position.X > screenWidth) bike2.position.X = 0;
                }

                // There is no player-count test here. initialization leaves bikes 3 and 4 dead
                // when players is 2 or less, and their respawn tests need more players, so these
                // blocks then stay skipped.
                if (bike3.isAlive == true)      // Player 3 Controls
                {
                    bike3.rotation += padState3.ThumbSticks.Left.X * 0.1f;

                    if (bike3.isTowered == false)
                    {
                        bike3.position.X += (float)Math.Cos(bike3.rotation) * bike3.speed;
                        bike3.position.Y += (float)Math.Sin(bike3.rotation) * bike3.speed;
                    }

                    Trail trail3 = new Trail();
                    trail3.trailColor = bike3.color;
                    trail3.playerIndex = 3;
                    trail3.position = bike3.position;
                    trail3.rotation = bike3.rotation;

                    myTrailList.Add(trail3);

                    if (padState3.IsButtonDown(Buttons.LeftTrigger) && lastpadState3.IsButtonUp(Buttons.LeftTrigger) && bike3.mineCount > 0)
                    {
                        mine = new Mine();
                        mine.position = bike3.position;
                        mine.color = Color.Yellow;
                        mine.isAlive = true;
                        FXmine.Play();
                        mine.playerIndex = 3;
                        myMineList.Add(mine);
                        bike3.mineCount--;
                        bike3.minesDeployed++;
                    }

                    if (padState3.IsButtonDown(Buttons.RightTrigger) && bike3.isAlive == true && bike3.ammo > 0)
                    {
                        if (bike3.gunTimer == 0)
                        {
                            FXmachineGun.Play();
                            bullet = new Bullet();
                            bullet.playerIndex = 3;
                            bullet.rotation = bike3.rotation;
                            bullet.position = bike3.position;
                            myBulletList.Add(bullet);
                            bike3.ammo--;
                            bike3.bulletsFired++;
                            bike3.gunTimer = 5;
                        }
                    }

                    if (padState3.IsButtonDown(Buttons.A) && lastpadState3.IsButtonUp(Buttons.A) && bike3.isAlive == true)
                    {
                        if (bike3.isTowered == true) bike3.isTowered = false;
                    }

                    if (bike3.position.Y > screenHeight) bike3.position.Y = 0;
                    if (bike3.position.Y < 0) bike3.position.Y = screenHeight;
                    if (bike3.position.X < 0) bike3.position.X = screenWidth;
                    if (bike3.position.X > screenWidth) bike3.position.X = 0;
                }

                if (bike4.isAlive == true)      // Player 4 Controls
                {
                    bike4.rotation += padState4.ThumbSticks.Left.X * 0.1f;

                    if (bike4.isTowered == false)
                    {
                        bike4.position.X += (float)Math.Cos(bike4.rotation) * bike4.speed;
                        bike4.position.Y += (float)Math.Sin(bike4.rotation) * bike4.speed;
                    }

                    Trail trail4 = new Trail();
                    trail4.trailColor = bike4.color;
                    trail4.playerIndex = 4;
                    trail4.position = bike4.position;
                    trail4.rotation = bike4.rotation;

                    myTrailList.Add(trail4);

                    if (padState4.IsButtonDown(Buttons.LeftTrigger) && lastpadState4.IsButtonUp(Buttons.LeftTrigger) && bike4.mineCount > 0)
                    {
                        mine = new Mine();
                        mine.position = bike4.position;
                        mine.color = Color.YellowGreen;
                        mine.isAlive = true;
                        FXmine.Play();
                        mine.playerIndex = 4;
                        myMineList.Add(mine);
                        bike4.mineCount--;
                        bike4.minesDeployed++;
                    }

                    if (padState4.IsButtonDown(Buttons.RightTrigger) && bike4.isAlive == true && bike4.ammo > 0)
                    {
                        if (bike4.gunTimer == 0)
                        {
                            FXmachineGun.Play();
                            bullet = new Bullet();
                            bullet.playerIndex = 4;
                            bullet.rotation = bike4.rotation;
                            bullet.position = bike4.position;
                            myBulletList.Add(bullet);
                            bike4.ammo--;
                            bike4.bulletsFired++;
                            bike4.gunTimer = 5;
                        }
                    }

                    if (padState4.IsButtonDown(Buttons.A) && lastpadState4.IsButtonUp(Buttons.A) && bike4.isAlive == true)
                    {
                        if (bike4.isTowered == true) bike4.isTowered = false;
                    }

                    if (bike4.position.Y > screenHeight) bike4.position.Y = 0;
                    if (bike4.position.Y < 0) bike4.position.Y = screenHeight;
                    if (bike4.position.X < 0) bike4.position.X = screenWidth;
                    if (bike4.position.X > screenWidth) bike4.position.X = 0;
                }

                // A bike within 50 on both axes of a block can dock to it with X and is snapped to
                // the block's center. Each player docks when X is pressed.
                foreach (Block a in myBlockList)
                {
                    if (bike1.position.X > a.position.X - 50 && bike1.position.X < a.position.X + 50)
                    {
                        if (bike1.position.Y > a.position.Y - 50 && bike1.position.Y < a.position.Y + 50)
                        {
                            if (padState1.IsButtonDown(Buttons.X) && lastpadState1.IsButtonUp(Buttons.X))
                            {
                                // Snapping to the block's centre starts the docked bike exactly
                                // there on later updates. A block at (100,100) accepts a bike
                                // whose X and Y both lie strictly between 50 and 150.
                                if (bike1.isTowered == false) 
                                {
                                    bike1.isTowered = true;
                                    FXattach.Play();
                                    bike1.position = a.position;
                                }
                            }
                        }
                    }

                    if (bike2.position.X > a.position.X - 50 && bike2.position.X < a.position.X + 50)
                    {
                        if (bike2.position.Y > a.position.Y - 50 && bike2.position.Y < a.position.Y + 50)
                        {
                            if (padState2.IsButtonDown(Buttons.X) && lastpadState2.IsButtonUp(Buttons.X))
                            {
                                if (bike2.isTowered == false) 
                                {
                                    bike2.isTowered = true;
                                    FXattach.Play();
                                    bike2.position = a.position;
                                }
                            }
                        }
                    }

                    if (bike3.position.X > a.position.X - 50 && bike3.position.X < a.position.X + 50)
                    {
                        if (bike3.position.Y > a.position.Y - 50 && bike3.position.Y < a.position.Y + 50)
                        {
                            if (padState3.IsButtonDown(Buttons.X) && lastpadState3.IsButtonUp(Buttons.X))
                            {
                                if (bike3.isTowered == false) 
                                {
                                    bike3.isTowered = true;
                                    FXattach.Play();
                                    bike3.position = a.position;
                                }
                            }
                        }
                    }

                    if (bike4.position.X > a.position.X - 50 && bike4.position.X < a.position.X + 50)
                    {
                        if (bike4.position.Y > a.position.Y - 50 && bike4.position.Y < a.position.Y + 50)
                        {
                            if (padState4.IsButtonDown(Buttons.X) && lastpadState4.IsButtonUp(Buttons.X))
                            {
                                if (bike4.isTowered == false) 
                                {
                                    bike4.isTowered = true;
                                    FXattach.Play();
                                    bike4.position = a.position;
                                }
                            }
                        }
                    }                    
                }

                // A dead human bike respawns when its player presses A. It comes back at its own
                // corner block, docked, at full health and alpha 0. The player-count tests keep
                // slots outside the match dead.
                if (players > 0 && bike1.isAlive == false && padState1.IsButtonDown(Buttons.A) && lastpadState1.IsButtonUp(Buttons.A))
                {
                    bike1.isAlive = true;
                    bike1.health = 100;
                    bike1.color.A = 0;
                    bike1.position = new Vector2(100, 100);
                    bike1.isTowered = true;
                }

                if (players > 1 && bike2.isAlive == false && padState2.IsButtonDown(Buttons.A) && lastpadState2.IsButtonUp(Buttons.A))
                {
                    bike2.isAlive = true;
                    bike2.health = 100;
                    bike2.color.A = 0;
                    bike2.position = new Vector2(screenWidth - 100, 100);
                    bike2.isTowered = true;
                }

                if (players > 2 && bike3.isAlive == false && padState3.IsButtonDown(Buttons.A) && lastpadState3.IsButtonUp(Buttons.A))
                {
                    bike3.isAlive = true;
                    bike3.health = 100;
                    bike3.color.A = 0;
                    bike3.position = new Vector2(100, screenHeight - 100);
                    bike3.isTowered = true;
                }

                if (players > 3 && bike4.isAlive == false && padState4.IsButtonDown(Buttons.A) && lastpadState4.IsButtonUp(Buttons.A))
                {
                    bike4.isAlive = true;
                    bike4.health = 100;
                    bike4.color.A = 0;
                    bike4.position = new Vector2(screenWidth - 100, screenHeight - 100);
                    bike4.isTowered = true;
                }

                // While nobody has reached frags, every bike's alpha climbs by 1 per update up to
                // 255, so a respawned bike fades in over 255 updates. Reaching alpha 50, 50
                // updates after a respawn, plays the power-up sound once.
                if (bike1.kills < frags && bike2.kills < frags && bike3.kills < frags && bike4.kills < frags)
                {
                    if (bike1.color.A < 255) bike1.color.A += 1;
                    if (bike2.color.A < 255) bike2.color.A += 1;
                    if (bike3.color.A < 255) bike3.color.A += 1;
                    if (bike4.color.A < 255) bike4.color.A += 1;

                    if (bike1.color.A == 50) FXpowerUp.Play();
                    if (bike2.color.A == 50) FXpowerUp.Play();
                    if (bike3.color.A == 50) FXpowerUp.Play();
                    if (bike4.color.A == 50) FXpowerUp.Play();
                }

                // Once any bike reaches frags, the match winds down. The background alpha drops by
                // 1 per update, the other bikes and all mines, trails, blocks and pickups fade,
                // and the fade-in above stops.
                if (!(bike1.kills < frags && bike2.kills < frags && bike3.kills < frags && bike4.kills < frags))
                {
                    // No zero test is needed here. From 255 the alpha reaches 0 after 255 updates,
                    // about 4.25 seconds at 60 updates a second, and the block below puts it back
                    // to 255 in that same update.
                    backgroundColor.A -= 1;
                    if (bike1.kills >= frags)
                    {
                        if (bike2.color.A > 0) bike2.color.A -= 1;
                        if (bike3.color.A > 0) bike3.color.A -= 1;
                        if (bike4.color.A > 0) bike4.color.A -= 1;
                    }
                    
                    if (bike2.kills >= frags)
                    {
                        if (bike1.color.A > 0) bike1.color.A -= 1;
                        if (bike3.color.A > 0) bike3.color.A -= 1;
                        if (bike4.color.A > 0) bike4.color.A -= 1;
                    }

                    if (bike3.kills >= frags)
                    {
                        if (bike1.color.A > 0) bike1.color.A -= 1;
                        if (bike2.color.A > 0) bike2.color.A -= 1;
                        if (bike4.color.A > 0) bike4.color.A -= 1;
                    }

                    if (bike4.kills >= frags)
                    {
                        if (bike1.color.A > 0) bike1.color.A -= 1;
                        if (bike2.color.A > 0) bike2.color.A -= 1;
                        if (bike3.color.A > 0) bike3.color.A -= 1;
                    }

                    foreach (Mine m in myMineList)
                    {
                        if (m.color.A > 0) m.color.A -= 1;
                    }

                    foreach (Trail t in myTrailList)
                    {
                        if (t.trailColor.A > 0) t.trailColor.A -= 1;
                    }

                    foreach (Block a in myBlockList)
                    {
                        if (a.color.A > 0) a.color.A -= 1;
                    }

                    foreach (Ammo a in myAmmunitionList)
                    {
                        if (a.color.A > 0) a.color.A -= 1;
                    }
                    
                    // When the background has fully faded, the background, blocks, trails, mines
                    // and bikes get alpha 255 back and the match moves to Statistics. Bike
                    // statistics are kept for that screen and zeroed only by initialization.
                    if (backgroundColor.A == 0)
                    {
                        backgroundColor.A = 255;
                        foreach (Block a in myBlockList)
                        {
                            a.color.A = 255;
                        }

                        foreach (Trail t in myTrailList)
                        {
                            t.trailColor.A = 255;
                        }

                        foreach (Mine m in myMineList)
                        {
                            m.color.A = 255;
                        }

                        bike1.color.A = 255;
                        bike2.color.A = 255;
                        bike3.color.A = 255;
                        bike4.color.A = 255;
                        GameState = "Statistics";
                    }
                }

                // The helpers run after all input. Explosions come after the bullet, trail and
                // mine hit checks, so a bike killed this update already shows its next explosion
                // frame in this Draw.
                updateAmmo();
                updateSparks();
                updateBullets();
                updateTrails();
                updateMines();
                updateExplosions();
                updateVibration();
                // Saved last, after every edge test in this branch, so the next update compares
                // against this update's buttons.
                lastpadState1 = padState1;
                lastpadState2 = padState2;
                lastpadState3 = padState3;
                lastpadState4 = padState4;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Renders the current GameState. With bloom on, everything between Begin and End below
        /// goes into rTarg, and the bloom pass builds the final image on the back buffer.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Clears the back buffer. With bloom on the scene is drawn elsewhere, and the back
            // buffer is drawn over later by rTarg and the bloom image.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            
            // The back buffer's depth buffer is kept so it can be bound again after the off-screen
            // passes.
            DepthStencilBuffer oldDepth = GraphicsDevice.DepthStencilBuffer;
            
            // With bloom on, the whole frame is drawn into rTarg at full screen size instead of
            // the back buffer, cleared first as the back buffer is. The bloom pass then reads it
            // back as a texture.
            if (bloom == true)
            {
                GraphicsDevice.DepthStencilBuffer = rTargDepth;
                GraphicsDevice.SetRenderTarget(0, rTarg);
                GraphicsDevice.Clear(Color.CornflowerBlue);
            }

            // Begin with no arguments draws in call order with alpha blending. The order of the
            // Draw calls below is therefore the layer order, and their layerDepth arguments of 1
            // do not change it.
            spriteBatch.Begin();

            if (GameState == "Gameplay") // This is where we display the game itself
            {
                // The background texture is stretched to the screen and tinted by backgroundColor,
                // whose alpha is what fades it out at the end of a match.
                spriteBatch.Draw(backgroundTexture, new Rectangle(0, 0, screenWidth, screenHeight), backgroundColor);

                foreach (Block a in myBlockList)
                {
                    spriteBatch.Draw(blockTexture, a.position, null, a.color, a.rotation, a.origin, a.scale, SpriteEffects.None, 1);
                }

                // The lines below project the "Shadow Image" of each of the Light-Bikes
                // Shadows are black at alpha 150, shifted 10 pixels right and down from the bike.
                if (players > 0 && bike1.isAlive == true) spriteBatch.Draw(bikeTexture, new Vector2(bike1.position.X + 10, bike1.position.Y + 10), null, new Color(0, 0, 0, 150), bike1.rotation, bike1.origin, bike1.scale, SpriteEffects.None, 1);
                if (players > 0 && bike2.isAlive == true) spriteBatch.Draw(bikeTexture, new Vector2(bike2.position.X + 10, bike2.position.Y + 10), null, new Color(0, 0, 0, 150), bike2.rotation, bike2.origin, bike2.scale, SpriteEffects.None, 1);
                if (players > 2 && bike3.isAlive == true) spriteBatch.Draw(bikeTexture, new Vector2(bike3.position.X + 10, bike3.position.Y + 10), null, new Color(0, 0, 0, 150), bike3.rotation, bike3.origin, bike3.scale, SpriteEffects.None, 1);
                if (players > 3 && bike4.isAlive == true) spriteBatch.Draw(bikeTexture, new Vector2(bike4.position.X + 10, bike4.position.Y + 10), null, new Color(0, 0, 0, 150), bike4.rotation, bike4.origin, bike4.scale, SpriteEffects.None, 1);
                
                // Layer order from here is mines, trails, pickups, bikes, explosions, bullets,
                // sparks, then the health and kills text. Trails therefore cover mines, and each
                // bike sits on top of its own trail.
                foreach (Mine m in myMineList)
                {
                    if (m.isAlive == true)
                    {
                        // Mines and pickups are drawn only while isAlive. A collected pickup stays
                        // in its list but is no longer drawn.
                        spriteBatch.Draw(mineTexture[m.frame], m.position, null, m.color, m.rotation, m.origin, m.scale, SpriteEffects.None, 1);
                    }
                }

                foreach (Trail tr1 in myTrailList)
                {
                    spriteBatch.Draw(trail1Texture[tr1.frame], tr1.position, null, tr1.trailColor, tr1.rotation, tr1.origin, tr1.scale, SpriteEffects.None, 1);
                }

                foreach (Ammo a in myAmmunitionList)
                {
                    if (a.isAlive == true)
                    {
                        spriteBatch.Draw(ammunitionTexture, a.position, null, a.color, a.rotation, a.origin, a.scale, SpriteEffects.None, 1);
                    }
                }

                if (players > 0 && bike1.isAlive == true) spriteBatch.Draw(bikeTexture, bike1.position, null, bike1.color, bike1.rotation, bike1.origin, bike1.scale, SpriteEffects.None, 1);
                if (players > 0 && bike2.isAlive == true) spriteBatch.Draw(bikeTexture, bike2.position, null, bike2.color, bike2.rotation, bike2.origin, bike1.scale, SpriteEffects.None, 1);
                if (players > 2 && bike3.isAlive == true) spriteBatch.Draw(bikeTexture, bike3.position, null, bike3.color, bike3.rotation, bike3.origin, bike1.scale, SpriteEffects.None, 1);
                if (players > 3 && bike4.isAlive == true) spriteBatch.Draw(bikeTexture, bike4.position, null, bike4.color, bike4.rotation, bike4.origin, bike1.scale, SpriteEffects.None, 1);
               
                // Explosions are drawn in orange at twice their size at the bike's position. That
                // position stays where the bike died, since a dead bike is not moved.
                if (bike1.isExploding == true) spriteBatch.Draw(explosion[bike1.explodeFrame], bike1.position, null, Color.Orange, 0, explosionOrigin, 2, SpriteEffects.None, 1);
                if (bike2.isExploding == true) spriteBatch.Draw(explosion[bike2.explodeFrame], bike2.position, null, Color.Orange, 0, explosionOrigin, 2, SpriteEffects.None, 1);
                if (bike3.isExploding == true) spriteBatch.Draw(explosion[bike3.explodeFrame], bike3.position, null, Color.Orange, 0, explosionOrigin, 2, SpriteEffects.None, 1);
                if (bike4.isExploding == true) spriteBatch.Draw(explosion[bike4.explodeFrame], bike4.position, null, Color.Orange, 0, explosionOrigin, 2, SpriteEffects.None, 1);

                foreach (Bullet b in myBulletList)
                {
                    if (b.isAlive == true) spriteBatch.Draw(bulletTexture, b.position, null, b.color, b.rotation, b.origin, b.scale, SpriteEffects.None, 1);
                }

                // Sparks are moved here in Draw, not in Update. Each frame a spark jumps to a
                // random point from 25 pixels left or up to 24 right or down of its bike; randomX
                // 49, for example, gives X + 24. A spark whose bike has died keeps its last spot.
                foreach (Sparks s in mySparkList)
                {
                    int randomX = randomizer.Next(50);
                    int randomY = randomizer.Next(50);
                    if (s.playerIndex == 1 && bike1.isAlive == true)
                    {
                        s.position.X = bike1.position.X - 25 + randomX;
                        s.position.Y = bike1.position.Y - 25 + randomY;
                    }
                    if (s.playerIndex == 2 && bike2.isAlive == true)
                    {
                        s.position.X = bike2.position.X - 25 + randomX;
                        s.position.Y = bike2.position.Y - 25 + randomY;
                    }
                    if (s.playerIndex == 3 && bike3.isAlive == true)
                    {
                        s.position.X = bike3.position.X - 25 + randomX;
                        s.position.Y = bike3.position.Y - 25 + randomY;
                    }
                    if (s.playerIndex == 4 && bike4.isAlive == true)
                    {
                        s.position.X = bike4.position.X - 25 + randomX;
                        s.position.Y = bike4.position.Y - 25 + randomY;
                    }
                    spriteBatch.Draw(sparkTexture[s.frame], s.position, null, Color.White, 0, new Vector2(75, 75), 1, SpriteEffects.None, 1);
                }
                
                // Each corner shows health/kills in its bike's colour, so the text fades along
                // with the bike.
                if (players > 0) spriteBatch.DrawString(spriteFont4, bike1.health + "/" + bike1.kills, new Vector2(140, 40), bike1.color);
                if (players > 0) spriteBatch.DrawString(spriteFont4, bike2.health + "/" + bike2.kills, new Vector2(screenWidth - 210, 40), bike2.color);
                if (players > 2) spriteBatch.DrawString(spriteFont4, bike3.health + "/" + bike3.kills, new Vector2(140, screenHeight - 80), bike3.color);
                if (players > 3) spriteBatch.DrawString(spriteFont4, bike4.health + "/" + bike4.kills, new Vector2(screenWidth - 210, screenHeight - 80), bike4.color);
            }
            
            if (GameState == "StartScreen")
            {
                // The menu video frame is stretched to the screen and tinted purple as the
                // backdrop.
                spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), Color.Purple);
                spriteBatch.DrawString(spriteFont3, "LIGHT BIKES 360", new Vector2(100, 100), new Color(255,255,0,200));
                // The list shows which slots have joined. Press A appears from the first join
                // onward, matching the A test in Update, which needs playersSelected above 0.
                if (playersSelected == 0)
                    {
                        spriteBatch.DrawString(spriteFont1, "Player 1 - Press START", new Vector2(100, 300), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Player 2 - Press START", new Vector2(100, 350), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Player 3 - Press START", new Vector2(100, 400), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Player 4 - Press START", new Vector2(100, 450), new Color(255, 255, 255, 200));
                    }
                    if (playersSelected == 1)
                    {
                        spriteBatch.DrawString(spriteFont1, "Player 1 - Ready", new Vector2(100, 300), Color.Orange);
                        spriteBatch.DrawString(spriteFont1, "Player 2 - Press START", new Vector2(100, 350), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Player 3 - Press START", new Vector2(100, 400), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Player 4 - Press START", new Vector2(100, 450), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Press A to Begin...", new Vector2(100, 500), new Color(255, 255, 0, 200));
                    }
                    if (playersSelected == 2)
                    {
                        spriteBatch.DrawString(spriteFont1, "Player 1 - Ready (Controlling Player)", new Vector2(100, 300), Color.Orange);
                        spriteBatch.DrawString(spriteFont1, "Player 2 - Ready", new Vector2(100, 350), Color.Lavender);
                        spriteBatch.DrawString(spriteFont1, "Player 3 - Press START", new Vector2(100, 400), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Player 4 - Press START", new Vector2(100, 450), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Press A to Begin...", new Vector2(100, 500), new Color(255, 255, 0, 200));
                    }
                    if (playersSelected == 3)
                    {
                        spriteBatch.DrawString(spriteFont1, "Player 1 - Ready (Controlling Player)", new Vector2(100, 300), Color.Orange);
                        spriteBatch.DrawString(spriteFont1, "Player 2 - Ready", new Vector2(100, 350), Color.Lavender);
                        spriteBatch.DrawString(spriteFont1, "Player 3 - Ready", new Vector2(100, 400), Color.Yellow);
                        spriteBatch.DrawString(spriteFont1, "Player 4 - Press START", new Vector2(100, 450), new Color(255, 255, 255, 200));
                        spriteBatch.DrawString(spriteFont1, "Press A to Begin...", new Vector2(100, 500), new Color(255, 255, 0, 200));
                    }
                    if (playersSelected == 4)
                    {
                        spriteBatch.DrawString(spriteFont1, "Player 1 - Ready (Controlling Player)", new Vector2(100, 300), Color.Orange);
                        spriteBatch.DrawString(spriteFont1, "Player 2 - Ready", new Vector2(100, 350), Color.Lavender);
                        spriteBatch.DrawString(spriteFont1, "Player 3 - Ready", new Vector2(100, 400), Color.Yellow);
                        spriteBatch.DrawString(spriteFont1, "Player 4 - Ready", new Vector2(100, 450), Color.YellowGreen);
                        spriteBatch.DrawString(spriteFont1, "Press A to Begin...", new Vector2(100, 500), new Color(255, 255, 0, 200));
                    }
            }

            if (GameState == "Menu")
            {
                spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), Color.Purple);
                spriteBatch.DrawString(spriteFont3, "LIGHT BIKES 360", new Vector2(100, 100), new Color(255,255,0,200));
                
                // The highlighted row is drawn opaque and the others at alpha 50. Each menu and
                // menuItem pair has its own block that lists every row of that screen.
                if (menuItem == 1 && menu == 1) 
                {
                    spriteBatch.DrawString(spriteFont2, "NEW GAME", new Vector2(100, 250), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "CONTINUE", new Vector2(100, 350), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "OPTIONS", new Vector2(100, 450), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "QUIT", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 2 && menu == 1) 
                {
                    spriteBatch.DrawString(spriteFont2, "NEW GAME", new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "CONTINUE", new Vector2(100, 350), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "OPTIONS", new Vector2(100, 450), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "QUIT", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 3 && menu == 1) 
                {
                    spriteBatch.DrawString(spriteFont2, "NEW GAME", new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "CONTINUE", new Vector2(100, 350), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "OPTIONS", new Vector2(100, 450), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "QUIT", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 4 && menu == 1) 
                {
                    spriteBatch.DrawString(spriteFont2, "NEW GAME", new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "CONTINUE", new Vector2(100, 350), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "OPTIONS", new Vector2(100, 450), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "QUIT", new Vector2(100, 550), new Color(255, 255, 255, 255));
                }
                if (menuItem == 1 && menu == 2) 
                {
                    spriteBatch.DrawString(spriteFont2, "PLAYERS               " + players, new Vector2(100, 250), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "BACKGROUND   " + background, new Vector2(100, 310), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "AMMO                   " + ammo, new Vector2(100, 370), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "MINES                   " + mines, new Vector2(100, 430), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "FRAGS                   " + frags, new Vector2(100, 490), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "START GAME", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 2 && menu == 2) 
                {
                    spriteBatch.DrawString(spriteFont2, "PLAYERS               " + players, new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "BACKGROUND   " + background, new Vector2(100, 310), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "AMMO                   " + ammo, new Vector2(100, 370), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "MINES                   " + mines, new Vector2(100, 430), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "FRAGS                   " + frags, new Vector2(100, 490), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "START GAME", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 3 && menu == 2) 
                {
                    spriteBatch.DrawString(spriteFont2, "PLAYERS               " + players, new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "BACKGROUND   " + background, new Vector2(100, 310), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "AMMO                   " + ammo, new Vector2(100, 370), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "MINES                   " + mines, new Vector2(100, 430), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "FRAGS                   " + frags, new Vector2(100, 490), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "START GAME", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 4 && menu == 2) 
                {
                    spriteBatch.DrawString(spriteFont2, "PLAYERS               " + players, new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "BACKGROUND   " + background, new Vector2(100, 310), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "AMMO                   " + ammo, new Vector2(100, 370), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "MINES                   " + mines, new Vector2(100, 430), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "FRAGS                   " + frags, new Vector2(100, 490), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "START GAME", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 5 && menu == 2) 
                {
                    spriteBatch.DrawString(spriteFont2, "PLAYERS               " + players, new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "BACKGROUND   " + background, new Vector2(100, 310), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "AMMO                   " + ammo, new Vector2(100, 370), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "MINES                   " + mines, new Vector2(100, 430), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "FRAGS                   " + frags, new Vector2(100, 490), new Color(255, 255, 255, 255));
                    spriteBatch.DrawString(spriteFont2, "START GAME", new Vector2(100, 550), new Color(255, 255, 255, 50));
                }
                if (menuItem == 6 && menu == 2) 
                {
                    spriteBatch.DrawString(spriteFont2, "PLAYERS               " + players, new Vector2(100, 250), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "BACKGROUND   " + background, new Vector2(100, 310), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "AMMO                   " + ammo, new Vector2(100, 370), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "MINES                   " + mines, new Vector2(100, 430), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "FRAGS                   " + frags, new Vector2(100, 490), new Color(255, 255, 255, 50));
                    spriteBatch.DrawString(spriteFont2, "START GAME", new Vector2(100, 550), new Color(255, 255, 255, 255));
                }
                if (menuItem == 1 && menu == 3) 
                {
                    spriteBatch.DrawString(spriteFont2, "BLOOM FX: " + bloomStatus, new Vector2(100, 300), new Color(255, 255, 255, 255));
                }
            }

            // Columns start at X = 500 and step 100 per player, one row per statistic, each value
            // in its bike's colour. Only bikes in the match get a column.
            if (GameState == "Statistics")
            {
                spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), Color.DarkViolet);
                spriteBatch.DrawString(spriteFont3, "STATISTICS", new Vector2(100, 50), Color.Yellow);

                spriteBatch.DrawString(spriteFont1, "Player", new Vector2(100, 250), Color.Yellow);
                spriteBatch.DrawString(spriteFont1, "Shots Fired" ,new Vector2(100, 300), Color.White);
                spriteBatch.DrawString(spriteFont1, "Mines Deployed", new Vector2(100, 350), Color.Gray);
                spriteBatch.DrawString(spriteFont1, "Kills", new Vector2(100, 400), Color.White);
                spriteBatch.DrawString(spriteFont1, "Killed", new Vector2(100, 450), Color.Gray);
                spriteBatch.DrawString(spriteFont1, "Total Score", new Vector2(100, 500), Color.White);

                if (players > 0) spriteBatch.DrawString(spriteFont1, "1", new Vector2(500, 250), Color.Yellow);
                if (players > 1) spriteBatch.DrawString(spriteFont1, "2", new Vector2(600, 250), Color.Yellow);
                if (players > 2) spriteBatch.DrawString(spriteFont1, "3", new Vector2(700, 250), Color.Yellow);
                if (players > 3) spriteBatch.DrawString(spriteFont1, "4", new Vector2(800, 250), Color.Yellow);

                if (players > 0) spriteBatch.DrawString(spriteFont1, "" + bike1.bulletsFired, new Vector2(500, 300), bike1.color);
                if (players > 1) spriteBatch.DrawString(spriteFont1, "" + bike2.bulletsFired, new Vector2(600, 300), bike2.color);
                if (players > 2) spriteBatch.DrawString(spriteFont1, "" + bike3.bulletsFired, new Vector2(700, 300), bike3.color);
                if (players > 3) spriteBatch.DrawString(spriteFont1, "" + bike4.bulletsFired, new Vector2(800, 300), bike4.color);

                if (players > 0) spriteBatch.DrawString(spriteFont1, "" + bike1.minesDeployed, new Vector2(500, 350), bike1.color);
                if (players > 1) spriteBatch.DrawString(spriteFont1, "" + bike2.minesDeployed, new Vector2(600, 350), bike2.color);
                if (players > 2) spriteBatch.DrawString(spriteFont1, "" + bike3.minesDeployed, new Vector2(700, 350), bike3.color);
                if (players > 3) spriteBatch.DrawString(spriteFont1, "" + bike4.minesDeployed, new Vector2(800, 350), bike4.color);

                if (players > 0) spriteBatch.DrawString(spriteFont1, "" + bike1.kills, new Vector2(500, 400), bike1.color);
                if (players > 1) spriteBatch.DrawString(spriteFont1, "" + bike2.kills, new Vector2(600, 400), bike2.color);
                if (players > 2) spriteBatch.DrawString(spriteFont1, "" + bike3.kills, new Vector2(700, 400), bike3.color);
                if (players > 3) spriteBatch.DrawString(spriteFont1, "" + bike4.kills, new Vector2(800, 400), bike4.color);

                if (players > 0) spriteBatch.DrawString(spriteFont1, "" + bike1.killed, new Vector2(500, 450), bike1.color);
                if (players > 1) spriteBatch.DrawString(spriteFont1, "" + bike2.killed, new Vector2(600, 450), bike2.color);
                if (players > 2) spriteBatch.DrawString(spriteFont1, "" + bike3.killed, new Vector2(700, 450), bike3.color);
                if (players > 3) spriteBatch.DrawString(spriteFont1, "" + bike4.killed, new Vector2(800, 450), bike4.color);

                if (players > 0) spriteBatch.DrawString(spriteFont1, "" + bike1.score, new Vector2(500, 500), bike1.color);
                if (players > 1) spriteBatch.DrawString(spriteFont1, "" + bike2.score, new Vector2(600, 500), bike2.color);
                if (players > 2) spriteBatch.DrawString(spriteFont1, "" + bike3.score, new Vector2(700, 500), bike3.color);
                if (players > 3) spriteBatch.DrawString(spriteFont1, "" + bike4.score, new Vector2(800, 500), bike4.color);

                spriteBatch.DrawString(spriteFont1, "Press BACK to return to menu", new Vector2(400, 600), Color.White);
            }
            spriteBatch.End();
            if (bloom == true)
            {
                // In XNA 3, switching the target to bloomTarg resolves rTarg, which is what lets
                // rTarg.GetTexture feed the downsample below.
                GraphicsDevice.DepthStencilBuffer = bloomDepth;
                GraphicsDevice.SetRenderTarget(0, bloomTarg);
                GraphicsDevice.Clear(Color.Black);

                bloomatic.Parameters["mag"].SetValue(0.008f);

                // cos(alphaFrame) * 0.3 + 0.3 ranges from 0 to 0.6; with alphaFrame at 0 it is
                // 0.6.
                bloomatic.Parameters["alpha"].SetValue((float)(Math.Cos(alphaFrame) * .3 + .3));
                bloomatic.Parameters["hirange"].SetValue(HiRange);
                bloomatic.Begin();

                // The sprite batch is begun inside the effect's Begin/End, and in Immediate mode it
                // draws at the Draw call, inside the pass, so that the pixel pass applies to it.
                // Blending is off, so the downsample overwrites bloomTarg rather than mixing with
                // the cleared black.
                spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.SaveState);

                EffectPass pass = bloomatic.CurrentTechnique.Passes[0];

                pass.Begin();

                // The whole 1280x720 scene is squeezed into 256x256 through the effect's first
                // pass.
                spriteBatch.Draw(rTarg.GetTexture(), new Rectangle(0, 0, 256, 256), new Rectangle(0, 0, screenWidth, screenHeight), Color.White);

                pass.End();

                spriteBatch.End();

                bloomatic.End();
                // Binding the saved depth buffer and the back buffer (target null) resolves
                // bloomTarg, so both off-screen images can now be drawn to the screen.
                GraphicsDevice.DepthStencilBuffer = oldDepth;
                GraphicsDevice.SetRenderTarget(0, null);

                spriteBatch.Begin();
                // The full-size scene is copied onto the back buffer unchanged first.
                spriteBatch.Draw(rTarg.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                spriteBatch.End();

                // The small bloom image is then stretched over the scene with additive blending,
                // which can only brighten: black areas of bloomTarg add nothing.
                spriteBatch.Begin(SpriteBlendMode.Additive);
                spriteBatch.Draw(bloomTarg.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                spriteBatch.End();
            }

            base.Draw(gameTime);
        }
        
        /// <summary>
        /// Resets match state for the current players, ammo and mines settings; it is called at
        /// load and by START GAME. The menu keeps players at 1 or more, so bike1 and bike2 are
        /// always set up, and the blocks are left in place.
        /// </summary>
        public void initialization()
        {
            if (players > 0)
            {
                bike1.isAlive = true;
                bike1.color = Color.Orange;
                bike1.health = 100;
                bike1.ammo = ammo;
                bike1.mineCount = mines;
                bike1.position = new Vector2(100, 100);

                bike2.isAlive = true;
                bike2.color = Color.Lavender;
                bike2.health = 100;
                bike2.rotation = 2;
                bike2.ammo = ammo;
                bike2.mineCount = mines;
                bike2.position = new Vector2(screenWidth - 100, 100);
            }

            // A bike whose slot the player count leaves out starts the match dead.
            bike3.isAlive = false;
            // Both are cleared first, then brought back below only if the player count includes
            // them.
            bike4.isAlive = false;
            if (players > 2)
            {
                bike3.isAlive = true;
                bike3.color = Color.Yellow;
                bike3.health = 100;
                bike3.rotation = 6;
                bike3.ammo = ammo;
                bike3.mineCount = mines;
                bike3.position = new Vector2(100, screenHeight - 100);
            }

            if (players > 3)
            {
                bike4.isAlive = true;
                bike4.color = Color.YellowGreen;
                bike4.health = 100;
                bike4.rotation = 4;
                bike4.ammo = ammo;
                bike4.mineCount = mines;
                bike4.position = new Vector2(screenWidth - 100, screenHeight - 100);
            }
            
            // Clearing the entity lists removes every trail, mine, bullet, spark and pickup from
            // the last match. The removal lists are cleared too, so nothing from the last match is
            // removed later.
            myMineDeleteList.Clear();
            myMineList.Clear();
            myTrailDeleteList.Clear();
            myTrailList.Clear();
            myBulletDeleteList.Clear();
            myBulletList.Clear();
            mySparkDeleteList.Clear();
            mySparkList.Clear();
            myAmmunitionList.Clear();
           
            // Every bike starts docked on its corner block and waits for A. Every bike's
            // statistics start at zero, whether it is in the match or not.
            bike1.isTowered = true;
            bike2.isTowered = true;
            bike3.isTowered = true;
            bike4.isTowered = true;
            bike1.rotation = 0;
            bike1.score = 0;
            bike2.score = 0;
            bike3.score = 0;
            bike4.score = 0;
            bike1.minesDeployed = 0;
            bike2.minesDeployed = 0;
            bike3.minesDeployed = 0;
            bike4.minesDeployed = 0;
            bike1.bulletsFired = 0;
            bike2.bulletsFired = 0;
            bike3.bulletsFired = 0;
            bike4.bulletsFired = 0;
            bike1.killed = 0;
            bike2.killed = 0;
            bike3.killed = 0;
            bike4.killed = 0;
            bike1.kills = 0;
            bike2.kills = 0;
            bike3.kills = 0;
            bike4.kills = 0;
            
            // The track repeats, so the music loops for the whole session and restarts at each
            // initialization.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(Music[2]);            
        }

        /// <summary>
        /// Ages each spark one frame per update and drops it once the counter passes 79, the last
        /// loaded spark frame.
        /// </summary>
        public void updateSparks()
        {
            // A fresh local list is made on each call, apart from the mySparkDeleteList field it
            // shares a name with.
            List<Sparks> mySparkDeleteList = new List<Sparks>();
            foreach (Sparks s in mySparkList)
            {
                s.frame++;
                if (s.frame > 79) mySparkDeleteList.Add(s);
            }

            foreach (Sparks s in mySparkDeleteList)
            {
                mySparkList.Remove(s);
            }
        }

        public void updateBullets()
        {
            // Gun cooldowns tick here once per update for all four bikes, alive or not.
            if (bike1.gunTimer > 0) bike1.gunTimer--;
            if (bike2.gunTimer > 0) bike2.gunTimer--;
            if (bike3.gunTimer > 0) bike3.gunTimer--;
            if (bike4.gunTimer > 0) bike4.gunTimer--;

            List<Bullet> myBulletDeleteList = new List<Bullet>();
            foreach (Bullet b in myBulletList)
            {
                // Bullets fly in a straight line at their own speed. distance adds up the path
                // length, so range can be tested without keeping a start point.
                b.position.X += (float)Math.Cos(b.rotation) * b.speed;
                b.position.Y += (float)Math.Sin(b.rotation) * b.speed;
                b.distance += b.speed;

                // Past its range a bullet loses 4 alpha per update and is deleted below 4. A
                // bullet that survives an update keeps alpha 4 or more, so the next subtraction
                // stays at 0 or above. From 255 it lasts 63 updates: 255 - 4 × 63 = 3.
                if (b.distance > b.range)
                {
                    b.color.A -= 1;
                    b.color.A -= 1;
                    b.color.A -= 1;
                    b.color.A -= 1;

                }

                if (b.color.A < 4) myBulletDeleteList.Add(b);

                // One roll per bullet per update. A hit plays a ricochet only on a roll of 1 or 2,
                // so about 2 hits in 10 make a sound.
                int chance = randomizer.Next(10);

                // A bullet hits a bike once, when it is within 25 on both axes and was not fired
                // by that bike. Each hit removes 1 health, so a full 100 takes 100 hits.
                if (b.position.X > bike1.position.X - 25 && b.position.X < bike1.position.X + 25 && b.playerIndex != 1)
                {
                    if (b.position.Y > bike1.position.Y - 25 && b.position.Y < bike1.position.Y + 25)
                    {
                        if (bike1.isAlive == true && b.isAlive == true)
                        {
                            bike1.health -= 1;
                            // A hit bullet is only hidden here, not removed. It keeps moving and
                            // fading, hitting nothing more, until the alpha check deletes it.
                            b.isAlive = false;
                            if (chance == 1) FXricochet1.Play();
                            if (chance == 2) FXricochet2.Play();

                            Sparks spark = new Sparks();
                            spark.playerIndex = 1;
                            mySparkList.Add(spark);

                            // A bullet kill credits the shooter's kill count and score, as trail
                            // and mine kills do.
                            if (bike1.health < 1)
                            {
                                // A bullet kill gives the victim's pad 30 updates of rumble,
                                // counted down in updateVibration.
                                bike1.vibD = 30;
                                bike1.killed += 1;
                                bike1.isExploding = true;
                                bike1.isAlive = false;
                                if (b.playerIndex == 2) { bike2.kills += 1; bike2.score += 1; }
                                if (b.playerIndex == 3) { bike3.kills += 1; bike3.score += 1; }
                                if (b.playerIndex == 4) { bike4.kills += 1; bike4.score += 1; }
                            }
                        }
                    }
                }

                if (b.position.X > bike2.position.X - 25 && b.position.X < bike2.position.X + 25 && b.playerIndex != 2)
                {
                    if (b.position.Y > bike2.position.Y - 25 && b.position.Y < bike2.position.Y + 25)
                    {
                        if (bike2.isAlive == true && b.isAlive == true)
                        {
                            bike2.health -= 1;
                            b.isAlive = false;
                            if (chance == 1) FXricochet1.Play();
                            if (chance == 2) FXricochet2.Play();

                            Sparks spark = new Sparks();
                            spark.playerIndex = 2;
                            mySparkList.Add(spark);

                            if (bike2.health < 1)
                            {
                                bike2.vibD = 30;
                                bike2.killed += 1;
                                bike2.isExploding = true;
                                bike2.isAlive = false;
                                if (b.playerIndex == 1) { bike1.kills += 1; bike1.score += 1; }
                                if (b.playerIndex == 3) { bike3.kills += 1; bike3.score += 1; }
                                if (b.playerIndex == 4) { bike4.kills += 1; bike4.score += 1; }
                            }
                        }
                    }
                }

                if (b.position.X > bike3.position.X - 25 && b.position.X < bike3.position.X + 25 && b.playerIndex != 3)
                {
                    if (b.position.Y > bike3.position.Y - 25 && b.position.Y < bike3.position.Y + 25)
                    {
                        if (bike3.isAlive == true && b.isAlive == true)
                        {
                            bike3.health -= 1;
                            b.isAlive = false;
                            if (chance == 1) FXricochet1.Play();
                            if (chance == 2) FXricochet2.Play();

                            Sparks spark = new Sparks();
                            spark.playerIndex = 3;
                            mySparkList.Add(spark);

                            if (bike3.health < 1)
                            {
                                bike3.vibD = 30;
                                bike3.killed += 1;
                                bike3.isExploding = true;
                                bike3.isAlive = false;
                                if (b.playerIndex == 1) { bike1.kills += 1; bike1.score += 1; }
                                if (b.playerIndex == 2) { bike2.kills += 1; bike2.score += 1; }
                                if (b.playerIndex == 4) { bike4.kills += 1; bike4.score += 1; }
                            }
                        }
                    }
                }

                if (b.position.X > bike4.position.X - 25 && b.position.X < bike4.position.X + 25 && b.playerIndex != 4)
                {
                    if (b.position.Y > bike4.position.Y - 25 && b.position.Y < bike4.position.Y + 25)
                    {
                        if (bike4.isAlive == true && b.isAlive == true)
                        {
                            bike4.health -= 1;
                            b.isAlive = false;
                            if (chance == 1) FXricochet1.Play();
                            if (chance == 2) FXricochet2.Play();

                            Sparks spark = new Sparks();
                            spark.playerIndex = 4;
                            mySparkList.Add(spark);

                            if (bike4.health < 1)
                            {
                                bike4.vibD = 30;
                                bike4.killed += 1;
                                bike4.isExploding = true;
                                bike4.isAlive = false;
                                if (b.playerIndex == 1) { bike1.kills += 1; bike1.score += 1; }
                                if (b.playerIndex == 2) { bike2.kills += 1; bike2.score += 1; }
                                if (b.playerIndex == 3) { bike3.kills += 1; bike3.score += 1; }
                            }
                        }
                    }
                }
            }

            foreach (Bullet b in myBulletDeleteList)
            {
                myBulletList.Remove(b);
            }
            myBulletDeleteList.Clear();
        }
        
        /// <summary>
        /// Ages and fades each trail piece, then tests it against the other three bikes. A piece
        /// reaching alpha 0 is queued and removed after the loop.
        /// </summary>
        public void updateTrails()
        {
            foreach (Trail t in myTrailList)
            {
                t.frame ++;                
                // The counter cycles through the loaded frames 100 to 179: 179 steps to 180 and is
                // set back to 100.
                if (t.frame > 179) t.frame = 100;

                // Alpha serves as the piece's lifetime counter and falls by 1 per update. A piece
                // laid at alpha a is queued a updates later, and one laid by a bike still at alpha
                // 0 is queued on its first update.
                if (t.trailColor.A > 0) t.trailColor.A -= 1;
                if (t.trailColor.A == 0)
                {
                    myTrailDeleteList.Add(t);
                }

                // The hit test ignores the piece's alpha and excludes only the owner's own pieces.
                // Any foreign piece within 25 on both axes of a living bike destroys it outright,
                // whatever its health, and credits the piece's owner.
                if (t.playerIndex != 1)
                {
                    if (t.position.X > bike1.position.X - 25 && t.position.X < bike1.position.X + 25)
                    {
                        if (t.position.Y > bike1.position.Y - 25 && t.position.Y < bike1.position.Y + 25)
                        {
                            if (bike1.isAlive == true)
                            {
                                bike1.vibD = 20;
                                bike1.isExploding = true;
                                bike1.isAlive = false;
                                bike1.health = 0;
                                bike1.killed += 1;
                                FXexplode.Play();
                                if (t.playerIndex == 2) 
                                {
                                    bike2.kills += 1;
                                    bike2.score += 1;
                                }
                                if (t.playerIndex == 3) 
                                {
                                    bike3.kills += 1;
                                    bike3.score += 1;
                                }
                                if (t.playerIndex == 4) 
                                {
                                    bike4.kills += 1;
                                    bike4.score += 1;
                                }
                            }
                        }
                    }
                }

                if (t.playerIndex != 2)
                {
                    if (t.position.X > bike2.position.X - 25 && t.position.X < bike2.position.X + 25)
                    {
                        if (t.position.Y > bike2.position.Y - 25 && t.position.Y < bike2.position.Y + 25)
                        {
                            if (bike2.isAlive == true)
                            {
                                bike2.vibD = 20;
                                bike2.isExploding = true;
                                bike2.isAlive = false;
                                bike2.health = 0;
                                bike2.killed += 1;
                                FXexplode.Play();
                                if (t.playerIndex == 1) 
                                {
                                    bike1.kills += 1;
                                    bike1.score += 1;
                                }
                                if (t.playerIndex == 3) 
                                {
                                    bike3.kills += 1;
                                    bike3.score += 1;
                                }
                                if (t.playerIndex == 4) 
                                {
                                    bike4.kills += 1;
                                    bike4.score += 1;
                                }
                            }
                        }
                    }
                }

                if (t.playerIndex != 3)
                {
                    if (t.position.X > bike3.position.X - 25 && t.position.X < bike3.position.X + 25)
                    {
                        if (t.position.Y > bike3.position.Y - 25 && t.position.Y < bike3.position.Y + 25)
                        {
                            if (bike3.isAlive == true)
                            {
                                bike3.vibD = 20;
                                bike3.isExploding = true;
                                bike3.isAlive = false;
                                bike3.health = 0;
                                bike3.killed += 1;
                                FXexplode.Play();
                                if (t.playerIndex == 1) 
                                {
                                    bike1.kills += 1;
                                    bike1.score += 1;
                                }
                                if (t.playerIndex == 2) 
                                {
                                    bike2.kills += 1;
                                    bike2.score += 1;
                                }
                                if (t.playerIndex == 4) 
                                {
                                    bike4.kills += 1;
                                    bike4.score += 1;
                                }
                            }
                        }
                    }
                }

                if (t.playerIndex != 4)
                {
                    if (t.position.X > bike4.position.X - 25 && t.position.X < bike4.position.X + 25)
                    {
                        if (t.position.Y > bike4.position.Y - 25 && t.position.Y < bike4.position.Y + 25)
                        {
                            if (bike4.isAlive == true)
                            {
                                bike4.vibD = 20;
                                bike4.isExploding = true;
                                bike4.isAlive = false;
                                bike4.health = 0;
                                bike4.killed += 1;
                                FXexplode.Play();
                                if (t.playerIndex == 1) 
                                {
                                    bike1.kills += 1;
                                    bike1.score += 1;
                                }
                                if (t.playerIndex == 2) 
                                {
                                    bike2.kills += 1;
                                    bike2.score += 1;
                                }
                                if (t.playerIndex == 3) 
                                {
                                    bike3.kills += 1;
                                    bike3.score += 1;
                                }
                            }
                        }
                    }
                }
            }

            foreach (Trail t in myTrailDeleteList)
            {
                myTrailList.Remove(t);
            }

            myTrailDeleteList.Clear();
        }

        /// <summary>
        /// Animates live mines and tests each against every other bike within a 50-pixel box. A
        /// triggered mine is queued for removal after the loop.
        /// </summary>
        public void updateMines()
        {
            foreach (Mine m in myMineList)
            {
                if (m.isAlive == true)
                {
                    m.frame ++;
                    // Cycles the loaded frames 10 to 49.
                    if (m.frame > 49) m.frame = 10;

                    if (bike1.position.X > m.position.X - 50 && bike1.position.X < m.position.X + 50)
                    {
                        if (bike1.position.Y > m.position.Y - 50 && bike1.position.Y < m.position.Y + 50)
                        {
                            // The owner check means a mine never hurts the bike that laid it. A
                            // triggered mine stays live for the rest of this call, so in one
                            // update it can catch several bikes in its box. Each catch adds it to
                            // the delete list again, and List.Remove returns false for the extra
                            // entries.
                            if (m.playerIndex != 1 && bike1.isAlive == true)
                            {
                                bike1.vibD = 20;
                                bike1.isExploding = true;
                                bike1.isAlive = false;
                                bike1.killed += 1;
                                FXexplode.Play();
                                myMineDeleteList.Add(m);
                                if (m.playerIndex == 2) 
                                {
                                    bike2.kills += 1;
                                    bike2.score += 1;
                                }
                                if (m.playerIndex == 3) 
                                {
                                    bike3.kills += 1;
                                    bike3.score += 1;
                                }
                                if (m.playerIndex == 4) 
                                {
                                    bike4.kills += 1;
                                    bike4.score += 1;
                                }
                            }
                        }
                    }
                    if (bike2.position.X > m.position.X - 50 && bike2.position.X < m.position.X + 50)
                    {
                        if (bike2.position.Y > m.position.Y - 50 && bike2.position.Y < m.position.Y + 50)
                        {
                            if (m.playerIndex != 2 && bike2.isAlive == true)
                            {
                                bike2.vibD = 20;
                                bike2.isExploding = true;
                                bike2.isAlive = false;
                                bike2.killed += 1;
                                FXexplode.Play();
                                myMineDeleteList.Add(m);
                                if (m.playerIndex == 1) 
                                {
                                    bike1.kills += 1;
                                    bike1.score += 1;
                                }
                                if (m.playerIndex == 3) 
                                {
                                    bike3.kills += 1;
                                    bike3.score += 1;
                                }
                                if (m.playerIndex == 4) 
                                {
                                    bike4.kills += 1;
                                    bike4.score += 1;
                                }
                            }
                        }
                    }
                    if (bike3.position.X > m.position.X - 50 && bike3.position.X < m.position.X + 50)
                    {
                        if (bike3.position.Y > m.position.Y - 50 && bike3.position.Y < m.position.Y + 50)
                        {
                            if (m.playerIndex != 3 && bike3.isAlive == true)
                            {
                                bike3.vibD = 20;
                                bike3.isExploding = true;
                                bike3.isAlive = false;
                                bike3.killed += 1;
                                FXexplode.Play();
                                myMineDeleteList.Add(m);
                                if (m.playerIndex == 1) 
                                {
                                    bike1.kills += 1;
                                    bike1.score += 1;
                                }
                                if (m.playerIndex == 2) 
                                {
                                    bike2.kills += 1;
                                    bike2.score += 1;
                                }
                                if (m.playerIndex == 4) 
                                {
                                    bike4.kills += 1;
                                    bike4.score += 1;
                                }
                            }
                        }
                    }
                    if (bike4.position.X > m.position.X - 50 && bike4.position.X < m.position.X + 50)
                    {
                        if (bike4.position.Y > m.position.Y - 50 && bike4.position.Y < m.position.Y + 50)
                        {
                            if (m.playerIndex != 4 && bike4.isAlive == true)
                            {
                                bike4.vibD = 20;
                                bike4.isExploding = true;
                                bike4.isAlive = false;
                                bike4.killed += 1;
                                FXexplode.Play();
                                myMineDeleteList.Add(m);
                                if (m.playerIndex == 1) 
                                {
                                    bike1.kills += 1;
                                    bike1.score += 1;
                                }
                                if (m.playerIndex == 2) 
                                {
                                    bike2.kills += 1;
                                    bike2.score += 1;
                                }
                                if (m.playerIndex == 3) 
                                {
                                    bike3.kills += 1;
                                    bike3.score += 1;
                                }
                            }
                        }
                    }
                }
            }

            foreach (Mine m in myMineDeleteList)
            {
                myMineList.Remove(m);
            }
            myMineDeleteList.Clear();
        }

        /// <summary>
        /// Spawns ammo pickups at random. Any bike within 15 on both axes of a pickup collects it
        /// for 50 extra rounds.
        /// </summary>
        public void updateAmmo()
        {
            // Next(2500) returns 0 to 2499, so a drop has 1 chance in 2500 per update, about one
            // every 42 seconds at 60 updates a second. It lands at a random point on screen.
            int chance = randomizer.Next(2500);
            if (chance == 5)
            {
                ammunition = new Ammo();
                ammunition.position.X = randomizer.Next(screenWidth);
                ammunition.position.Y = randomizer.Next(screenHeight);
                myAmmunitionList.Add(ammunition);
            }

            foreach (Ammo a in myAmmunitionList)
            {
                // 0.07 radians per update spins a pickup about two-thirds of a turn a second.
                a.rotation += 0.07f;

                if (bike1.position.X > a.position.X - 15 && bike1.position.X < a.position.X + 15)
                {
                    if (bike1.position.Y > a.position.Y - 15 && bike1.position.Y < a.position.Y + 15)
                    {
                        // The isAlive test makes each pickup pay out once. A collected pickup
                        // stays in the list, undrawn and no longer collectable, until
                        // initialization clears it.
                        if (a.isAlive == true)
                        {
                            FXreload.Play();
                            a.isAlive = false;
                            bike1.ammo = bike1.ammo + 50;
                        }
                    }
                }

                if (bike2.position.X > a.position.X - 15 && bike2.position.X < a.position.X + 15)
                {
                    if (bike2.position.Y > a.position.Y - 15 && bike2.position.Y < a.position.Y + 15)
                    {
                        if (a.isAlive == true)
                        {
                            FXreload.Play();
                            a.isAlive = false;
                            bike2.ammo = bike2.ammo + 50;
                        }
                    }
                }

                if (bike3.position.X > a.position.X - 15 && bike3.position.X < a.position.X + 15)
                {
                    if (bike3.position.Y > a.position.Y - 15 && bike3.position.Y < a.position.Y + 15)
                    {
                        if (a.isAlive == true)
                        {
                            FXreload.Play();
                            a.isAlive = false;
                            bike3.ammo = bike3.ammo + 50;
                        }
                    }
                }

                if (bike4.position.X > a.position.X - 15 && bike4.position.X < a.position.X + 15)
                {
                    if (bike4.position.Y > a.position.Y - 15 && bike4.position.Y < a.position.Y + 15)
                    {
                        if (a.isAlive == true)
                        {
                            FXreload.Play();
                            a.isAlive = false;
                            bike4.ammo = bike4.ammo + 50;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps each exploding bike's animation one frame per update up to 75. There the animation
        /// stops and rewinds to 2, the first loaded explosion frame, ready for the next death.
        /// </summary>
        public void updateExplosions()
        {
            if (bike1.isExploding == true)
            {
                if (bike1.explodeFrame < 75) bike1.explodeFrame++;
                if (bike1.explodeFrame == 10) bike1.isAlive = false;
                // The rewind happens in the same call that reaches 75, so Draw never asks for
                // explosion[75], which LoadContent leaves unloaded.
                if (bike1.explodeFrame == 75) 
                {
                    bike1.isExploding = false;
                    bike1.explodeFrame = 2;
                }
            }

            if (bike2.isExploding == true)
            {
                if (bike2.explodeFrame < 75) bike2.explodeFrame++;
                if (bike2.explodeFrame == 10) bike2.isAlive = false;
                if (bike2.explodeFrame == 75) 
                {
                    bike2.isExploding = false;
                    bike2.explodeFrame = 2;
                }
            }

            if (bike3.isExploding == true)
            {
                if (bike3.explodeFrame < 75) bike3.explodeFrame++;
                if (bike3.explodeFrame == 10) bike3.isAlive = false;
                if (bike3.explodeFrame == 75) 
                {
                    bike3.isExploding = false;
                    bike3.explodeFrame = 2;
                }
            }

            if (bike4.isExploding == true)
            {
                if (bike4.explodeFrame < 75) bike4.explodeFrame++;
                if (bike4.explodeFrame == 10) bike4.isAlive = false;
                if (bike4.explodeFrame == 75) 
                {
                    bike4.isExploding = false;
                    bike4.explodeFrame = 2;
                }
            }
        }

        /// <summary>
        /// vibD counts the rumble down in updates: 30 for a bullet kill, 20 for a trail or mine
        /// kill. The motors are switched off once it reaches 0, but only for a slot that a pad
        /// joined: the others still hold pad One or a joined pad, and would stop its rumble.
        /// </summary>
        public void updateVibration()
        {
            // While vibD is above 0, the rumble is sent again every update and the count drops by
            // 1. A bullet kill therefore rumbles for 30 updates, half a second at 60 updates a
            // second.
            if (bike1.vibD > 0)
            {
                bike1.vibD--;
                GamePad.SetVibration(ControllingPlayer1, 100, 50);
            }
            // Slot 1 is always joined by the time gameplay runs, because leaving the start screen
            // needs a join, so its motors are switched off with no join test.
            if (bike1.vibD <= 0) GamePad.SetVibration(ControllingPlayer1, 0, 0);

            if (bike2.vibD > 0)
            {
                bike2.vibD--;
                GamePad.SetVibration(ControllingPlayer2, 100, 50);
            }
            if (bike2.vibD <= 0 && playersSelected > 1) GamePad.SetVibration(ControllingPlayer2, 0, 0);

            if (bike3.vibD > 0)
            {
                bike3.vibD--;
                GamePad.SetVibration(ControllingPlayer3, 100, 50);
            }
            if (bike3.vibD <= 0 && playersSelected > 2) GamePad.SetVibration(ControllingPlayer3, 0, 0);

            if (bike4.vibD > 0)
            {
                bike4.vibD--;
                GamePad.SetVibration(ControllingPlayer4, 100, 50);
            }
            if (bike4.vibD <= 0 && playersSelected > 3) GamePad.SetVibration(ControllingPlayer4, 0, 0);
        }
    }
}
