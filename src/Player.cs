/*
 * Drives one local player: each Update reads that player's gamepad and, when Game1.KeyboardEnabled
 * is set, that player's own keyboard layout. It turns the input into a facing and a walk-cycle
 * frame, alters it by confusion, freezing or fire effects, then moves the sprite in pixel steps
 * checked against the colours of Game1.CollisionMap. Picking up copies an item id from the first
 * ItemZone the interaction box overlaps, and dropping resets it to 0. The static LoadContent must
 * run before Draw or DrawItem, because the item and ice textures are shared statics. Teammates
 * read each other's input states through the public properties to end freezing and fire, so those
 * states are whatever each player's latest Update stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace crazyKitchen
{
    public class Player
    {
        /// <summary>
        /// Facing chosen from the input angle in Update; none means no input this frame, so no walk
        /// cycle runs and the frame snaps back to the previous row's first frame.
        /// </summary>
        enum Direction { none, up, down, left, right }
        /// <summary>
        /// Size in pixels of one square sprite frame, and of the square sampled from the collision
        /// map.
        /// </summary>
        const int TILESIZE = 32;
        private Texture2D texture;
        /// <summary>
        /// Shared by every player and only set by LoadContent, so Draw shows no ice overlay
        /// correctly until that has run.
        /// </summary>
        private static Texture2D frozenTexture;
        /// <summary>
        /// Indexed directly by ItemHeld, so any item id must lie between 0 and 5; entry 0 is what
        /// is drawn when nothing is held.
        /// </summary>
        private static List<Texture2D> itemTextures;
        /// <summary>
        /// Slice of the sprite sheet chosen in Update; frames sit side by side in one row, 0-2
        /// down, 3-5 left, 6-8 right and 9-11 up.
        /// </summary>
        private Rectangle sourceRect;

        /// <summary>
        /// Largest step in pixels per Update; movement tries this length first and shrinks it one
        /// pixel at a time when it would collide.
        /// </summary>
        private int speed = 5;
        /// <summary>
        /// Milliseconds gathered toward the next walk frame; one timer is shared by all four
        /// directions, and a frame advances only once it passes interval.
        /// </summary>
        private float timer = 0f;
        private float interval = 60f;
        /// <summary>
        /// Index into the sprite sheet row, kept between 0 and 11 by the Animate methods and the
        /// snapping in Update.
        /// </summary>
        private int currentFrame = 0;
        private Vector2 origin = new Vector2(0, 0);
        /// <summary>
        /// Current and previous keyboard snapshots; a key counts as pressed only when it is down
        /// now and was up in the previous Update.
        /// </summary>
        private KeyboardState keyboardState;
        private KeyboardState prevKeyboardState;

        private Direction currentDirection = Direction.none;
        private Direction prevDirection = Direction.none;

        private PlayerIndex playerIndex;
        private Vector2 position;
        /// <summary>
        /// Counted in Update calls, not time; each call while positive reverses the input and
        /// lowers it by one.
        /// </summary>
        private int confusedTimer = 0;
        /// <summary>
        /// Counted in Update calls; while positive the player cannot move, and a touching
        /// teammate's action press sets it to 0.
        /// </summary>
        private int frozenTimer = 0;
        /// <summary>
        /// 0 means nothing is held; other values come from ItemZone.ItemId and index itemTextures
        /// when drawn.
        /// </summary>
        private int itemHeld;
        /// <summary>
        /// 36 by 36 box at the sprite's top-left, a little larger than the 32-pixel frame; it is
        /// tested against item zones and teammates, while walls use CollisionOccurred.
        /// </summary>
        private Rectangle interactionCollisionBox;
        private Color color;

        private GamePadState prevPadState;
        private GamePadState padState;

        /// <summary>
        /// Counted in Update calls; while positive the player walks in a new random direction every
        /// call.
        /// </summary>
        private int fireTimer;


        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
            set { playerIndex = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public int ItemHeld
        {
            get { return itemHeld; }
            set { itemHeld = value; }
        }

        public Rectangle InteractionCollisionBox
        {
            get { return interactionCollisionBox; }
            set { interactionCollisionBox = value; }
        }
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public GamePadState PrevPadState
        {
            get { return prevPadState; }
        }

        public GamePadState PadState
        {
            get { return padState; }
        }
        public int ConfusedTimer
        {
            get { return confusedTimer; }
            set { confusedTimer = value; }
        }

        public int FrozenTimer
        {
            get { return frozenTimer; }
            set { frozenTimer = value; }
        }

        public int FireTimer
        {
            get { return fireTimer; }
            set { fireTimer = value; }
        }

        /// <summary>
        /// Exposed together with PrevKeyboardState so a teammate's Update can see whether this
        /// player just pressed its action key.
        /// </summary>
        public KeyboardState CurrentKeyboardState
        {
            get { return keyboardState; }
        }

        public KeyboardState PrevKeyboardState
        {
            get { return prevKeyboardState; }
        }

        /// <summary>
        /// Maps the four team colours to display names; any other colour gives "ERROR".
        /// </summary>
        public string ColorToString()
        {
            if (color == Color.CornflowerBlue)
                return "Blue";
            else if (color == Color.Yellow)
                return "Yellow";
            else if (color == Color.OrangeRed)
                return "Red";
            else if (color == Color.Magenta)
                return "Purple";
            else
                return "ERROR";
        }

        /// <summary>
        /// The interaction box starts at the spawn position and is moved to follow position at the
        /// end of each Update.
        /// </summary>
        public Player(PlayerIndex playerIndex, Vector2 position, Texture2D texture, Color color)
        {
            this.playerIndex = playerIndex;
            this.position = position;
            this.texture = texture;
            this.color = color;
            this.interactionCollisionBox = new Rectangle((int)position.X, (int)position.Y, 36, 36);
            this.prevPadState = GamePad.GetState(playerIndex);
            this.prevKeyboardState = Keyboard.GetState();
        }

        /// <summary>
        /// Must be called once before any player draws; the list order sets the item ids, so item 1
        /// shows the second texture loaded and so on.
        /// </summary>
        public static void LoadContent(ContentManager Content)
        {
            itemTextures = new List<Texture2D>();
            itemTextures.Add(Content.Load<Texture2D>("Graphics\\Items\\literally_nothing"));
            itemTextures.Add(Content.Load<Texture2D>("Graphics\\Items\\fish"));
            itemTextures.Add(Content.Load<Texture2D>("Graphics\\Items\\toiletPaper"));
            itemTextures.Add(Content.Load<Texture2D>("Graphics\\Items\\tools"));
            itemTextures.Add(Content.Load<Texture2D>("Graphics\\Items\\book"));
            itemTextures.Add(Content.Load<Texture2D>("Graphics\\Items\\flower"));
            frozenTexture = Content.Load<Texture2D>("Graphics\\UI\\icecube");
        }

        /// <summary>
        /// Order matters: input is read, facing and frame are set, effects change the input, the
        /// player moves, the interaction box follows, then pick-up and drop run against the new
        /// box.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            //Logic to support input on multiple input devices
            prevPadState = padState;
            // The old snapshots are shifted before new ones are read, so both edge tests and
            // teammates see one full Update between previous and current.
            prevKeyboardState = keyboardState;

            keyboardState = Keyboard.GetState();
            padState = GamePad.GetState(playerIndex);

            // The left stick is normalised so a half-tilted stick moves as fast as a full one;
            // only its direction is kept.
            Vector2 input = padState.ThumbSticks.Left;

            if (input.Length() > 0)
            {
                input.Normalize();
            }
            
            // The keyboard is used only when the stick is exactly centred, so any stick tilt
            // overrides keys.
            if (Game1.KeyboardEnabled)
            {
                if (input == new Vector2(0, 0))
                {
                    input = keyboardInput();
                    if (input.Length() > 0)
                    {
                        input.Normalize();
                    }
                }
            }

            #region Set animation direction

            // Atan2 works with a zero vector too, giving 0; the checks below then treat that case
            // as no input.
            float angle = (float)Math.Atan2(input.Y, input.X);
            float angleInDegrees = 0f;
            // Atan2 returns values from -pi to pi, so negative angles get 360 added, e.g. straight
            // down at -90 degrees becomes 270.
            if (angle < 0)
            {
                angleInDegrees = 360 + (angle * 57.29577f); //Convert angle from radians to degrees
            }
            else
            {
                angleInDegrees = angle * 57.29577f;
            }

            // Four 90-degree sectors centred on the axes; e.g. a diagonal up-left at 135 degrees
            // counts as up, because each upper bound is inclusive.
            if (angleInDegrees > 45 && angleInDegrees <= 135)
            {
                currentDirection = Direction.up;
                AnimateUp(gameTime);
            }
            if (angleInDegrees > 135 && angleInDegrees <= 225)
            {
                currentDirection = Direction.left;
                AnimateLeft(gameTime);
            }
            if (angleInDegrees > 225 && angleInDegrees <= 315)
            {
                currentDirection = Direction.down;
                AnimateDown(gameTime);
            }
            if (angleInDegrees > 315 && angleInDegrees <= 360)
            {
                currentDirection = Direction.right;
                AnimateRight(gameTime);
            }
            // Right is split across the wrap at 0/360, so it needs both this range and the one
            // above.
            if (angleInDegrees > 0 && angleInDegrees <= 45)
            {
                currentDirection = Direction.right;
                AnimateRight(gameTime);
            }
            // Exactly 0 degrees is a pure rightward push, told apart from no input by the vector's
            // length.
            if (angleInDegrees == 0 && input.Length() > 0)
            {
                currentDirection = Direction.right;
                AnimateRight(gameTime);
            }
            // Facing and animation use the raw input, before any status effect changes it, so a
            // confused player faces the way it was pushed.
            if (input.Length() == 0)
            {
                currentDirection = Direction.none;
            }

            // On leaving a direction, a frame in the middle of that row's cycle goes back to the
            // row's first frame; e.g. stopping while down is on frame 2 shows frame 0.
            if (prevDirection == Direction.down && currentDirection != Direction.down)
            {
                if (currentFrame > 0 && currentFrame < 3)
                {
                    currentFrame = 0;
                }
            }
            if (prevDirection == Direction.left && currentDirection != Direction.left)
            {
                if (currentFrame > 3 && currentFrame < 6)
                {
                    currentFrame = 3;
                }
            }
            if (prevDirection == Direction.right && currentDirection != Direction.right)
            {
                if (currentFrame > 6 && currentFrame < 9)
                {
                    currentFrame = 6;
                }
            }
            if (prevDirection == Direction.up && currentDirection != Direction.up)
            {
                if (currentFrame > 9 && currentFrame < 12)
                {
                    currentFrame = 9;
                }
            }

            #endregion

            // Column offset in the sheet; e.g. frame 7 reads the 32-pixel square starting at x =
            // 224.
            sourceRect = new Rectangle(currentFrame * TILESIZE, 0, TILESIZE, TILESIZE);

            #region Apply player status effects
            // Reversal flips both axes, so up-right input moves down-left.
            if (confusedTimer > 0) //Confusion effect - reverses movement
            {
                input *= -1;

                confusedTimer--;
            }

            // Zeroing the input stops movement, but a status applied after this one, such as fire,
            // can set a new input and still move the player.
            if (frozenTimer > 0) //Frozen effect - Sprite is frozen in place until a touching teammate presses their action button
            {
                input *= 0;

                // Each other player whose interaction box overlaps this one can end the freeze;
                // the key must be newly pressed, but pad A only has to be held down.
                foreach (Player friend in Game1.players)
                {
                    if (friend.PlayerIndex != this.playerIndex && this.interactionCollisionBox.Intersects(friend.InteractionCollisionBox))
                    {
                        bool keyboardButtonPressed = false;
                        if (friend.PlayerIndex == PlayerIndex.One)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.E) && friend.PrevKeyboardState.IsKeyUp(Keys.E))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PlayerIndex == PlayerIndex.Two)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.O) && friend.PrevKeyboardState.IsKeyUp(Keys.O))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PlayerIndex == PlayerIndex.Three)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.RightControl) && friend.PrevKeyboardState.IsKeyUp(Keys.RightControl))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PlayerIndex == PlayerIndex.Four)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.NumPad9) && friend.PrevKeyboardState.IsKeyUp(Keys.NumPad9))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PadState.Buttons.A == ButtonState.Pressed || keyboardButtonPressed)
                        {
                            frozenTimer = 0;
                        }
                        
                    }
                }

                // After a rescue the timer reaches -1; every check uses greater than zero, so that
                // still means not frozen.
                frozenTimer--;
            }

            // Applied last, so its random vector replaces whatever confusion or freezing set this
            // call.
            if (fireTimer > 0) //Fire effect - Move in a random direction for a short time. A touching teammate's action button ends it.
            {
                // Each component is drawn from -0.5 to 0.5 and then normalised, giving a
                // full-speed step in a fresh direction every Update.
                input = new Vector2((float)Game1.random.NextDouble() - 0.5f, (float)Game1.random.NextDouble() - 0.5f);
                input.Normalize();

                foreach (Player friend in Game1.players)
                {
                    if (friend.PlayerIndex != this.playerIndex && this.interactionCollisionBox.Intersects(friend.InteractionCollisionBox))
                    {
                        bool keyboardButtonPressed = false;
                        if (friend.PlayerIndex == PlayerIndex.One)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.E) && friend.PrevKeyboardState.IsKeyUp(Keys.E))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PlayerIndex == PlayerIndex.Two)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.O) && friend.PrevKeyboardState.IsKeyUp(Keys.O))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PlayerIndex == PlayerIndex.Three)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.RightControl) && friend.PrevKeyboardState.IsKeyUp(Keys.RightControl))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PlayerIndex == PlayerIndex.Four)
                        {
                            if (friend.CurrentKeyboardState.IsKeyDown(Keys.NumPad9) && friend.PrevKeyboardState.IsKeyUp(Keys.NumPad9))
                            {
                                keyboardButtonPressed = true;
                            }
                        }
                        if (friend.PadState.Buttons.A == ButtonState.Pressed || keyboardButtonPressed)
                        {
                            fireTimer = 0;
                        }

                    }
                }

                fireTimer--;
            }

            #endregion

            // Y is negated because stick and keyboard input treat up as positive Y, while screen
            // coordinates grow downward.
            Vector2 nextPosition;
            nextPosition.X = input.X * speed;
            nextPosition.Y = (-input.Y) * speed;
            bool notMoving = false;
            bool moved = false;

            // Tries the whole step first, then shorter ones; e.g. input (0.6, 0.8) at speed 5
            // tries (3, -4), then (2.4, -3.2), and so on down to a 1-pixel step, taking the first
            // one that does not collide.
            for (int i = speed; i > 0; i--)
            {
                if (!notMoving)
                {
                    nextPosition.X = input.X * i;
                    nextPosition.Y = (-input.Y) * i;
                    if (!CollisionOccurred(nextPosition))
                    {
                        position += nextPosition;
                        moved = true;
                        break;
                    }
                }
            }

            // Both axis loops run whenever the diagonal step failed, so a blocked diagonal can
            // still slide along X, then along Y, in the same Update.
            if (!moved) //If no movement has been made in one full axis, begin moving that way. Allows for limited movement when moving diagonal up against a wall
            {
                for (int i = speed; i > 0; i--)
                {
                    if (!notMoving)
                    {
                        nextPosition.X = input.X * i;
                        nextPosition.Y = 0;
                        if (!CollisionOccurred(nextPosition))
                        {
                            position += nextPosition;
                            moved = true;
                            break;
                        }
                    }
                }

                for (int i = speed; i > 0; i--)
                {
                    if (!notMoving)
                    {
                        nextPosition.X = 0;
                        nextPosition.Y = (-input.Y) * i;
                        if (!CollisionOccurred(nextPosition))
                        {
                            position += nextPosition;
                            moved = true;
                            break;
                        }
                    }
                }
            }

            // Updated only after moving, so pick-up and teammate checks use the new position.
            interactionCollisionBox.X = (int)(position.X);
            interactionCollisionBox.Y = (int)(position.Y);
            
            // Pressing A picks up only on the press, not while held; the first overlapping zone
            // wins, and a new item replaces the one held.
            if (padState.Buttons.A == ButtonState.Pressed && prevPadState.Buttons.A != ButtonState.Pressed)
            {
                //Pick up item
                foreach (ItemZone itemzone in TaskMaster.ItemZones)
                {
                    if (interactionCollisionBox.Intersects(itemzone.AreaCollisionBox))
                    {
                        itemHeld = itemzone.ItemId;
                        Game1.musicHandler.PlaySoundEffect(0);
                        break;
                    }
                }
            }
            // B drops on the press, whether anything is held or not.
            if (padState.Buttons.B == ButtonState.Pressed && prevPadState.Buttons.B != ButtonState.Pressed)
            {
                //Drop item
                itemHeld = 0;
            }

            // Keyboard pick-up and drop run after the gamepad ones, so in one Update a keyboard
            // action has the last word.
            if (Game1.KeyboardEnabled)
            {
                pickUpKeyboard();
                dropKeyboard();
            }

            // Stored last, so during the next Update the Animate methods and frame snapping
            // compare against this call's facing.
            prevDirection = currentDirection;
        }

        /// <summary>
        /// Shifts only the pad snapshots; Update shifts them as well, so calling both in one frame
        /// makes prevPadState the state read earlier that frame.
        /// </summary>
        public void UpdateInput(GameTime gameTime)
        {
            prevPadState = padState;
            padState = GamePad.GetState(playerIndex);
        }

        /// <summary>
        /// Each player index has its own action key (E, O, Right Ctrl, Numpad 9), the same keys
        /// teammates use to end freezing and fire; an index outside these four does nothing.
        /// </summary>
        private void pickUpKeyboard()
        {
            switch (playerIndex)
            {
                case PlayerIndex.One: //E
                    if (keyboardState.IsKeyDown(Keys.E) && prevKeyboardState.IsKeyUp(Keys.E))
                    {
                        foreach (ItemZone itemzone in TaskMaster.ItemZones)
                        {
                            if (interactionCollisionBox.Intersects(itemzone.AreaCollisionBox))
                            {
                                itemHeld = itemzone.ItemId;
                                Game1.musicHandler.PlaySoundEffect(0);
                                break;
                            }
                        }
                    }
                    break;
                case PlayerIndex.Two: //O
                    if (keyboardState.IsKeyDown(Keys.O) && prevKeyboardState.IsKeyUp(Keys.O))
                    {
                        foreach (ItemZone itemzone in TaskMaster.ItemZones)
                        {
                            if (interactionCollisionBox.Intersects(itemzone.AreaCollisionBox))
                            {
                                itemHeld = itemzone.ItemId;
                                Game1.musicHandler.PlaySoundEffect(0);
                                break;
                            }
                        }
                    }
                    break;
                case PlayerIndex.Three: //Right Ctrl
                    if (keyboardState.IsKeyDown(Keys.RightControl) && prevKeyboardState.IsKeyUp(Keys.RightControl))
                    {
                        foreach (ItemZone itemzone in TaskMaster.ItemZones)
                        {
                            if (interactionCollisionBox.Intersects(itemzone.AreaCollisionBox))
                            {
                                itemHeld = itemzone.ItemId;
                                Game1.musicHandler.PlaySoundEffect(0);
                                break;
                            }
                        }
                    }
                    break;
                case PlayerIndex.Four: //Numpad 9
                    if (keyboardState.IsKeyDown(Keys.NumPad9) && prevKeyboardState.IsKeyUp(Keys.NumPad9))
                    {
                        foreach (ItemZone itemzone in TaskMaster.ItemZones)
                        {
                            if (interactionCollisionBox.Intersects(itemzone.AreaCollisionBox))
                            {
                                itemHeld = itemzone.ItemId;
                                Game1.musicHandler.PlaySoundEffect(0);
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Drop keys per player are Q, U, Right Shift and Numpad 7, each acting once per press.
        /// </summary>
        private void dropKeyboard()
        {
            switch (playerIndex)
            {
                case PlayerIndex.One: //Q
                    if (keyboardState.IsKeyDown(Keys.Q) && prevKeyboardState.IsKeyUp(Keys.Q))
                    {
                        itemHeld = 0;
                    }
                    break;
                case PlayerIndex.Two: //U
                    if (keyboardState.IsKeyDown(Keys.U) && prevKeyboardState.IsKeyUp(Keys.U))
                    {
                        itemHeld = 0;
                    }
                    break;
                case PlayerIndex.Three: //Right Shift
                    if (keyboardState.IsKeyDown(Keys.RightShift) && prevKeyboardState.IsKeyUp(Keys.RightShift))
                    {
                        itemHeld = 0;
                    }
                    break;
                case PlayerIndex.Four: //Numpad 7
                    if (keyboardState.IsKeyDown(Keys.NumPad7) && prevKeyboardState.IsKeyUp(Keys.NumPad7))
                    {
                        itemHeld = 0;
                    }
                    break;
            }
        }
        /// <summary>
        /// The 4s only give a direction, since Update normalises the result; when opposite keys are
        /// both held, the later check wins, e.g. W and S together give down.
        /// </summary>
        private Vector2 keyboardInput()
        {
            Vector2 input = new Vector2(0, 0);
            switch (playerIndex)
            {
                case PlayerIndex.One: //WASD
                    if (keyboardState.IsKeyDown(Keys.W))
                    {
                        input.Y = 4;
                    }
                    if (keyboardState.IsKeyDown(Keys.A))
                    {
                        input.X = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.S))
                    {
                        input.Y = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.D))
                    {
                        input.X = 4;
                    }
                    return input;
                case PlayerIndex.Two: //IJKL
                    if (keyboardState.IsKeyDown(Keys.I))
                    {
                        input.Y = 4;
                    }
                    if (keyboardState.IsKeyDown(Keys.J))
                    {
                        input.X = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.K))
                    {
                        input.Y = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.L))
                    {
                        input.X = 4;
                    }
                    return input;
                case PlayerIndex.Three: //Arrow keys
                    if (keyboardState.IsKeyDown(Keys.Up))
                    {
                        input.Y = 4;
                    }
                    if (keyboardState.IsKeyDown(Keys.Left))
                    {
                        input.X = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.Down))
                    {
                        input.Y = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.Right))
                    {
                        input.X = 4;
                    }
                    return input;
                case PlayerIndex.Four: //Numpad 8456
                    if (keyboardState.IsKeyDown(Keys.NumPad8))
                    {
                        input.Y = 4;
                    }
                    if (keyboardState.IsKeyDown(Keys.NumPad4))
                    {
                        input.X = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.NumPad5))
                    {
                        input.Y = -4;
                    }
                    if (keyboardState.IsKeyDown(Keys.NumPad6))
                    {
                        input.X = 4;
                    }
                    return input;
                default:
                    return new Vector2(0, 0);
            }
        }

        /// <summary>
        /// Samples the 32 by 32 square of the collision map at the candidate position, after
        /// subtracting fixed offsets, and reports a collision if any pixel is not exactly gray.
        /// </summary>
        private bool CollisionOccurred(Vector2 nextPosition)
        {
            float x, y;
            x = (position.X + nextPosition.X) - 96;
            y = (position.Y + nextPosition.Y) - 30;
            int length = TILESIZE * TILESIZE;
            Color[] pixels = new Color[length];
            // The upper bounds leave room for the full 32-pixel square; the lower bounds keep the
            // corner inside the map.
            if ((x < Game1.CollisionMap.Width - TILESIZE) && (x >= 0) && (y >= 0) && (y < Game1.CollisionMap.Height - TILESIZE))
            {
                Game1.CollisionMap.GetData<Color>(0, new Rectangle((int)x, (int)y, TILESIZE, TILESIZE), pixels, 0, length);
            }

            bool collide = false;
            // When the square lies outside the map, the array stays at its default transparent
            // black, which is not gray, so outside the map always counts as blocked.
            foreach (Color color in pixels)
            {
                if (color != Color.Gray)
                {
                    collide = true;
                    break;
                }
            }

            return collide;
        }

        /// <summary>
        /// Entering the direction starts on the row's second frame, then steps 7, 8, 6, 7 and so on
        /// as timer passes interval; the other three methods do the same on their own rows.
        /// </summary>
        private void AnimateRight(GameTime gameTime)
        {
            if (prevDirection != Direction.right && currentDirection == Direction.right) { currentFrame = 7; }
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer > interval)
            {
                currentFrame++;
                if (currentFrame > 8) { currentFrame = 6; }
                timer = 0f;
            }
        }

        private void AnimateUp(GameTime gameTime)
        {
            // Up uses frames 9-11, starting on 10.
            if (prevDirection != Direction.up && currentDirection == Direction.up) { currentFrame = 10; }
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer > interval)
            {
                currentFrame++;
                if (currentFrame > 11) { currentFrame = 9; }
                timer = 0f;
            }
        }

        private void AnimateDown(GameTime gameTime)
        {
            // Down uses frames 0-2, starting on 1.
            if (prevDirection != Direction.down && currentDirection == Direction.down) { currentFrame = 1; }
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer > interval)
            {
                currentFrame++;
                if (currentFrame > 2) { currentFrame = 0; }
                timer = 0f;
            }
        }

        private void AnimateLeft(GameTime gameTime)
        {
            // Left uses frames 3-5, starting on 4.
            if (prevDirection != Direction.left && currentDirection == Direction.left) { currentFrame = 4; }
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer > interval)
            {
                currentFrame++;
                if (currentFrame > 5) { currentFrame = 3; }
                timer = 0f;
            }
        }

        /// <summary>
        /// The sprite is tinted with the team colour; while frozen, the ice texture is drawn on top
        /// at the same corner.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, sourceRect, color, 0f, origin, 1f, SpriteEffects.None, 0f);
            #region Display player status effects

            if (frozenTimer > 0)
            {
                spriteBatch.Draw(frozenTexture, position, Color.White);
            }

            #endregion
        }

        /// <summary>
        /// Draws the held item 24 pixels wide, one tile above the sprite and shifted 4 pixels
        /// right; with nothing held, entry 0 is drawn.
        /// </summary>
        public void DrawItem(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(itemTextures[itemHeld], new Rectangle((int)position.X + 4, (int)position.Y - TILESIZE, 24, 24), Color.White);
        }

    }
}
