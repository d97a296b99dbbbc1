/*
 * Runs a two-paddle pong round. It moves the ball itself on each physics step, reacts to trigger
 * contacts with goals, paddles and walls, draws scores and messages with the immediate-mode GUI,
 * and steps a string-based screen state machine. Start finds both paddles and resets the match.
 * Update advances statusGame on key presses and timers, and FixedUpdate moves the ball only while
 * statusGame is "game". Each NewBall draws a random rule level 0–9 that reshapes paddle B, speeds
 * and visibility, and pushes flags onto paddle B's PaddleA component. BallDied scores a point,
 * ends the match at 9 and always calls NewBall.
 */
using System;
using UnityEngine;
		
[Serializable]
public class Ball : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Per-fixed-step displacement of the ball in world units. NewBall sets it to a unit vector
	/// times speedFactor, and paddle or wall contacts flip one component.
	/// </summary>
	private UnityEngine.Vector2 direction;

	/// <summary>
	/// Rule index 0–9 drawn at random by NewBall. It selects the paddle and speed tweaks, the logo
	/// and the description text.
	/// </summary>
	private int level;

	private int playedParties;

	private int wonWhite;

	private int wonBlack;

	private int totalWhite;

	private int totalBlack;

	/// <summary>
	/// Number of archived matches whose points were added to totalWhite and totalBlack; OnGUI
	/// divides by it for the averages.
	/// </summary>
	private int counted;

	private int pointsWhite;

	private int pointsBlack;

	/// <summary>
	/// Past match scores as "black:white" lines, newest first.
	/// </summary>
	private string historyText;

	private bool paused;

	private UnityEngine.GameObject paddleObjectA;

	private UnityEngine.GameObject paddleObjectB;

	public UnityEngine.Texture2D logo0;

	public UnityEngine.Texture2D logo1;

	public UnityEngine.Texture2D logo2;

	public UnityEngine.Texture2D logo3;

	public UnityEngine.Texture2D logo4;

	public UnityEngine.Texture2D logo5;

	public UnityEngine.Texture2D logo6;

	public UnityEngine.Texture2D logo7;

	public UnityEngine.Texture2D logo8;

	public UnityEngine.Texture2D logo9;

	public UnityEngine.Texture2D claim0;

	public UnityEngine.GUIStyle graphicStyleHistory;

	public UnityEngine.GUIStyle graphicStyle;

	public UnityEngine.GUIStyle graphicStyleMiddle;

	public UnityEngine.GUIStyle graphicStyleMessage;

	public object messageTime;

	public string message;

	public string messageHistory;

	/// <summary>
	/// Threshold for the serve direction: a uniform draw above it sends the ball toward negative x,
	/// so 0.5 gives an even split.
	/// </summary>
	private float factorBallToBlack;

	private bool detectionOnFlag;

	private float speedFactorWhite;

	private float paddleSize;

	private float paddleSizeFactor;

	private float paddleSpeed;

	private float paddleSpeedBlack;

	private float paddleVisibility;

	private bool unfairScoreFlag;

	private bool ballInvisible;

	private bool invisiblePad;

	private bool collisionPad;

	private float speedFactor;

	private float colorGrey;

	private bool specialBlackControllers;

	/// <summary>
	/// Screen state string. The values used are intro, introwait, newgame, newgamewait, game,
	/// nextlevel, nextlevelwait, gameover and gameoverwait.
	/// </summary>
	private string statusGame;

	private string statusArgument;

	/// <summary>
	/// Real time of the last key press, read through timeSinceLastInput for idle timeouts and
	/// blinking.
	/// </summary>
	private float statusTimer;

	private bool slowMotion;

	private int slowMotionFactor;

	private int slowMotionCounter;

	public UnityEngine.GameObject logoObject;

	/// <summary>
	/// Whole seconds of real time when the current message screen began, truncated to int.
	/// </summary>
	public int menuTypeTime;

	public string messageTitle;

	public string messageText;

	/// <summary>
	/// Paddle B's position at Start. NewBall restores its z from here before any per-level offset.
	/// </summary>
	private UnityEngine.Vector3 startPosition;

	public Ball()
	{
		this.direction = new UnityEngine.Vector2(-0.2f, 0.1f);
		this.historyText = string.Empty;
		this.message = string.Empty;
		this.messageHistory = string.Empty;
		this.factorBallToBlack = 0.6f;
		this.detectionOnFlag = true;
		this.speedFactorWhite = 1f;
		this.paddleSize = 3f;
		this.paddleSizeFactor = 0.75f;
		this.paddleSpeed = 1f;
		this.paddleSpeedBlack = 1f;
		this.paddleVisibility = 0.5f;
		this.unfairScoreFlag = true;
		this.collisionPad = true;
		this.speedFactor = 0.2f;
		this.colorGrey = 0.5f;
		this.statusGame = "intro";
		this.statusArgument = string.Empty;
		this.slowMotionFactor = 2;
		this.messageTitle = string.Empty;
		this.messageText = string.Empty;
	}

	/// <summary>
	/// Paddles must be looked up before StartGame, because NewBall writes to paddleObjectB.
	/// BallDied(-1) matches neither goal branch, so with zero points it only serves a fresh ball.
	/// </summary>
	public virtual void Start()
	{
		UnityEngine.Screen.showCursor = false;
		this.paddleObjectA = UnityEngine.GameObject.Find("paddleA");
		this.paddleObjectB = UnityEngine.GameObject.Find("paddleB");
		this.startPosition = this.paddleObjectB.transform.position;
		this.messageTime = UnityEngine.Time.realtimeSinceStartup;
		this.StartGame();
		this.BallDied(-1);
		this.newInput();
		this.SetStatus("intro");
	}

	/// <summary>
	/// Every call restarts the message timer and plays the click sound; only intro and newgame also
	/// reset the idle timer and toggle the logo. A non-string argument fails the cast with
	/// InvalidCastException.
	/// </summary>
	public virtual void SetStatus(object newstatus)
	{
		this.startMenuPoint();
		this.PlaySoundObject("soundClick");
		if (object.Equals(newstatus, "intro"))
		{
			this.newInput();
			this.logoObject.SetActiveRecursively(true);
		}
		if (object.Equals(newstatus, "newgame"))
		{
			this.newInput();
			this.logoObject.SetActiveRecursively(false);
		}
		this.statusGame = (string)newstatus;
	}

	public virtual void newInput()
	{
		this.statusTimer = UnityEngine.Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Seconds since the last key press, returned boxed; callers cast it back to float.
	/// </summary>
	[Boo.Lang.DuckTyped()]
	public virtual object timeSinceLastInput()
	{
		return UnityEngine.Time.realtimeSinceStartup - this.statusTimer;
	}

	/// <summary>
	/// The checked cast throws OverflowException if real time exceeds the int range.
	/// </summary>
	public virtual void startMenuPoint()
	{
		this.menuTypeTime = checked((int)UnityEngine.Time.realtimeSinceStartup);
	}

	/// <summary>
	/// Because menuTypeTime is truncated, the result runs up to one second ahead. Starting at 12.7
	/// s stores 12, so at 14.8 s it reports 2.8, and a 2-second wait ends early.
	/// </summary>
	public virtual float timeSinceMenuPoint()
	{
		return UnityEngine.Time.realtimeSinceStartup - this.menuTypeTime;
	}

	/// <summary>
	/// Archives the finished match only when some point was scored: a 9:4 result puts "9:4" on top
	/// of historyText and adds to the totals. It then zeroes the scores and serves.
	/// </summary>
	public virtual void StartGame()
	{
		// Starting grey shade of paddle B; each NewBall darkens it by 0.03 until it reaches 0.
		this.colorGrey = 0.4f;
		if (this.pointsBlack != 0 || this.pointsWhite != 0)
		{
			this.historyText = this.pointsBlack + ":" + this.pointsWhite + "\n" + this.historyText;
			this.totalWhite += this.pointsWhite;
			this.totalBlack += this.pointsBlack;
			this.counted++;
		}
		this.playedParties = 0;
		this.pointsWhite = 0;
		this.pointsBlack = 0;
		this.NewBall();
	}

	/// <summary>
	/// Paddle A is always paddleSize tall, while paddle B is scaled by paddleSizeFactor: 3 becomes
	/// 1.5 at level 1 and 7.5 at level 6. Only the y scale changes.
	/// </summary>
	public virtual void LevelSetUp()
	{
		UnityEngine.Vector3 scaleA = this.paddleObjectA.transform.localScale;
		scaleA.y = this.paddleSize;
		this.paddleObjectA.transform.localScale = scaleA;
		UnityEngine.Vector3 scaleB = this.paddleObjectB.transform.localScale;
		scaleB.y = this.paddleSize * this.paddleSizeFactor;
		this.paddleObjectB.transform.localScale = scaleB;
	}

	/// <summary>
	/// Code 0 (ball entered dieBlack) scores for white and 1 (dieWhite) scores for black; any other
	/// value scores nothing. NewBall then overwrites level with a fresh random draw.
	/// </summary>
	public virtual void BallDied(object intType)
	{
		if (object.Equals(intType, 0))
		{
			this.level++;
			this.pointsWhite++;
			this.PlaySoundObject("soundDieBlack");
			this.startMenuPoint();
			this.statusGame = "nextlevel";
		}
		if (object.Equals(intType, 1))
		{
			this.level++;
			this.pointsBlack++;
			this.PlaySoundObject("soundDieWhite");
			this.startMenuPoint();
			this.statusGame = "nextlevel";
		}
		// The check runs after scoring, so the ninth point switches the state to gameover in place
		// of nextlevel.
		if (this.pointsWhite == 9)
		{
			this.wonWhite++;
			this.PlaySoundObject("soundWonWhite");
			this.startMenuPoint();
			this.statusGame = "gameover";
		}
		if (this.pointsBlack == 9)
		{
			this.wonBlack++;
			this.PlaySoundObject("soundWonBlack");
			this.startMenuPoint();
			this.statusGame = "gameover";
		}
		this.NewBall();
	}

	/// <summary>
	/// Resets the ball to the origin and restores every rule field to its default. It then applies
	/// the one override for the drawn level, so effects never stack across balls. Levels 0 and 4
	/// keep the defaults here; level 4 acts in FixedUpdate.
	/// </summary>
	public virtual void NewBall()
	{
		UnityEngine.Vector3 ballPosition = this.transform.position;
		ballPosition.x = 0;
		this.transform.position = ballPosition;
		ballPosition = this.transform.position;
		ballPosition.y = 0;
		this.transform.position = ballPosition;
		// Integer Random.Range excludes its upper bound, so this yields 0–9.
		this.level = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range(0, 10));
		this.factorBallToBlack = 0.5f;
		this.speedFactorWhite = 1f;
		this.paddleSize = 3f;
		this.paddleSizeFactor = 1f;
		this.paddleSpeed = 1.5f;
		this.paddleSpeedBlack = 1f;
		this.paddleVisibility = 0.5f;
		this.unfairScoreFlag = true;
		this.ballInvisible = false;
		this.invisiblePad = false;
		this.collisionPad = true;
		this.specialBlackControllers = false;
		this.speedFactor = 0.3f;
		// Settings are written by property name onto paddle B's PaddleA component, which reads
		// them in its own FixedUpdate.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.paddleObjectB.GetComponent(typeof(PaddleA)), "randomFlag", false);
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.paddleObjectB.GetComponent(typeof(PaddleA)), "specialBlackFlags", false);
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.paddleObjectB.GetComponent(typeof(PaddleA)), "paddleSpeedFactor", 1f);
		if (this.level == 1)
		{
			this.paddleSizeFactor = 0.5f;
			this.speedFactor = 0.4f;
		}
		if (this.level == 2)
		{
			this.collisionPad = false;
		}
		if (this.level == 3)
		{
			this.paddleSizeFactor = 1f;
			this.speedFactor = 0.2f;
			this.speedFactorWhite = 3f;
		}
		if (this.level == 5)
		{
			this.paddleSpeedBlack = 0.3f;
			// Paddle B moves at 0.3 of its normal step: 0.5 * 0.3 = 0.15 units per physics step.
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.paddleObjectB.GetComponent(typeof(PaddleA)), "paddleSpeedFactor", this.paddleSpeedBlack);
		}
		if (this.level == 6)
		{
			this.paddleSizeFactor = 2.5f;
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.paddleObjectB.GetComponent(typeof(PaddleA)), "randomFlag", true);
		}
		if (this.level == 7)
		{
			this.invisiblePad = true;
		}
		if (this.level == 8)
		{
			this.ballInvisible = true;
		}
		if (this.level == 9)
		{
			this.specialBlackControllers = true;
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.paddleObjectB.GetComponent(typeof(PaddleA)), "specialBlackFlags", true);
		}
		// From 0.4 after StartGame the shade reads 0.37, 0.34 and so on. The clamp holds it at 0
		// from the fourteenth ball.
		this.colorGrey -= 0.03f;
		if (this.colorGrey < 0)
		{
			this.colorGrey = 0;
		}
		if (!this.invisiblePad)
		{
			// At level 7 paddle B is drawn black instead of grey.
			this.paddleObjectB.renderer.material.color = new UnityEngine.Color(this.colorGrey, this.colorGrey, this.colorGrey);
		}
		else
		{
			this.paddleObjectB.renderer.material.color = new UnityEngine.Color(0, 0, 0);
		}
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.paddleObjectB.GetComponent(typeof(UnityEngine.MeshRenderer)), "active", true);
		// z is reset first, so the level 2 offset below is applied once from the start depth and
		// never accumulates.
		UnityEngine.Vector3 paddlePosition = this.paddleObjectB.transform.position;
		paddlePosition.z = this.startPosition.z;
		this.paddleObjectB.transform.position = paddlePosition;
		if (!this.collisionPad)
		{
			paddlePosition = this.paddleObjectB.transform.position;
			paddlePosition.z += 5f;
			this.paddleObjectB.transform.position = paddlePosition;
		}
		this.LevelSetUp();
		// Serve: x is ±0.1 and y is uniform in [-0.1, 0.1), then the vector is normalised and
		// scaled by speedFactor. For y = 0.05 and speed 0.3, (0.1, 0.05) normalises to about
		// (0.894, 0.447) and becomes (0.268, 0.134) per step.
		float spread = 0.2f;
		float directionX = 0.1f;
		if (UnityEngine.Random.Range(0, 1f) > this.factorBallToBlack)
		{
			directionX = directionX * -1f;
		}
		float directionY = UnityEngine.Random.Range(0, spread) - spread / 2f;
		this.direction.x = directionX;
		this.direction.y = directionY;
		this.direction.Normalize();
		this.direction *= this.speedFactor;
		// The ball is placed at x = 0, y = 0 again after the paddle changes, with z unchanged.
		ballPosition = this.transform.position;
		ballPosition.x = 0;
		this.transform.position = ballPosition;
		ballPosition = this.transform.position;
		ballPosition.y = 0;
		this.transform.position = ballPosition;
	}

	/// <summary>
	/// Draws either the blinking intro line or the match screen. The match screen shows black's
	/// score left of centre and white's right of it, history to the right of the logo width, the
	/// rule name and key hints, and a centred message for the current state.
	/// </summary>
	public virtual void OnGUI()
	{
		int width = UnityEngine.Screen.width;
		int height = UnityEngine.Screen.height;
		if (this.statusGame == "intro" || this.statusGame == "introwait")
		{
			string msg = "THE BEST ALWAYS WIN!";
			if (this.statusGame == "introwait")
			{
				msg = msg + "\nPRESS <ANY KEY> TO PLAY";
			}
			int offset = 500;
			// floor(t * 2) % 2 is 0 in the first half of each second, so the line is shown for 0.5
			// s and hidden for 0.5 s.
			if (UnityEngine.Mathf.FloorToInt((float)this.timeSinceLastInput() * 2) % 2 == 0)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f - offset, height - UnityEngine.Screen.height * 0.08f, offset * 2, 50), msg, this.graphicStyleMiddle);
			}
		}
		if (this.statusGame != "intro" && this.statusGame != "introwait")
		{
			int scorex = 50;
			int scorewidth = 50;
			UnityEngine.Texture2D logo = null;
			if (this.level == 0)
			{
				logo = this.logo0;
			}
			if (this.level == 1)
			{
				logo = this.logo1;
			}
			if (this.level == 2)
			{
				logo = this.logo2;
			}
			if (this.level == 3)
			{
				logo = this.logo3;
			}
			if (this.level == 4)
			{
				logo = this.logo4;
			}
			if (this.level == 5)
			{
				logo = this.logo5;
			}
			if (this.level == 6)
			{
				logo = this.logo6;
			}
			if (this.level == 7)
			{
				logo = this.logo7;
			}
			if (this.level == 8)
			{
				logo = this.logo8;
			}
			if (this.level == 9)
			{
				logo = this.logo9;
			}
			float boxy = UnityEngine.Screen.height * 0.95f;
			// The history column sits right of centre by the current level's logo width plus 10
			// pixels.
			int boxx = logo.width + 10;
			UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f + boxx, height - boxy + 60, scorewidth, UnityEngine.Screen.height * 0.8f), this.historyText, this.graphicStyleHistory);
			UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f - scorex - scorewidth, height - boxy, scorewidth, 150), string.Empty + this.pointsBlack, this.graphicStyle);
			UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f + scorex, height - boxy, scorewidth, 150), string.Empty + this.pointsWhite, this.graphicStyle);
			if (this.wonBlack > 0 || this.wonWhite > 0)
			{
				// Averages are totals divided by archived matches: totalBlack 18 and totalWhite 8
				// over 2 matches show "(9:4)".
				float whitemid = this.totalWhite * 1f / (this.counted * 1f);
				float blackmid = this.totalBlack * 1f / (this.counted * 1f);
				string historyLeft = "...................\n" + this.wonBlack + ":" + this.wonWhite + "  (" + blackmid + ":" + whitemid + ")";
				UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f + boxx, height - UnityEngine.Screen.height * 0.15f, 300, 50), historyLeft, this.graphicStyleHistory);
			}
			string pad2Keys = "<W> & <S>";
			// Level 9 changes paddle B's down key from S to G, matching specialBlackFlags in
			// PaddleA.
			if (this.specialBlackControllers)
			{
				pad2Keys = "<W> & <G>";
			}
			string pad1keys = "<UP> & <DOWN>";
			string typeText = "TYPE: " + this.getLevelDescription(this.level);
			int offsetx = 500;
			UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f - offsetx, height - UnityEngine.Screen.height * 0.08f, offsetx * 2, 50), typeText, this.graphicStyleMiddle);
			UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f - offsetx, height - UnityEngine.Screen.height * 0.05f, offsetx * 2, 50), pad1keys + "- <ESC> FOR MENU - " + pad2Keys, this.graphicStyleMiddle);
			// messageText is rebuilt on every GUI pass from statusGame, and the wait states add
			// the blinking prompt.
			this.messageText = string.Empty;
			string pressmsg = string.Empty;
			if (this.statusGame == "newgame" || this.statusGame == "newgamewait")
			{
				this.messageText = "DISCRIMINATION PONG\nTHE SAME CHANCE FOR EVERYONE!";
			}
			if (this.statusGame == "newgamewait")
			{
				pressmsg = "PRESS A KEY";
			}
			if (this.statusGame == "nextlevel" || this.statusGame == "nextlevelwait")
			{
				this.messageText = "NEXT DISCRIMINATION TYPE:\n";
				this.messageText = this.messageText + this.getLevelDescription(this.level);
			}
			if (this.statusGame == "nextlevelwait")
			{
				pressmsg = "PRESS A KEY";
			}
			if (this.statusGame == "gameover" || this.statusGame == "gameoverwait")
			{
				// The winner is read from which score reached 9; pointsBlack is the score drawn on
				// the left.
				this.messageText = "RIGHT  PLAYER HAS WON.\nLEFT PLAYER WORK HARDER!";
				if (this.pointsBlack == 9)
				{
					this.messageText = "LEFT  PLAYER HAS WON.\nRIGHT PLAYER TAKE THE LONG RUN.";
				}
			}
			if (this.statusGame == "gameoverwait")
			{
				pressmsg = "PRESS A KEY";
			}
			if (this.messageText != string.Empty)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f - offsetx, height - UnityEngine.Screen.height * 0.5f, offsetx * 2, 100), this.messageText, this.graphicStyleMessage);
			}
			if (pressmsg != string.Empty)
			{
				// Returning early skips drawing the prompt during even half-seconds since the
				// screen began. Nothing else is drawn after it.
				if (UnityEngine.Mathf.FloorToInt(this.timeSinceMenuPoint() * 2) % 2 == 0)
				{
					return;
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(width * 0.5f - offsetx, height - UnityEngine.Screen.height * 0.4f, offsetx * 2, 100), pressmsg, this.graphicStyleMessage);
			}
		}
	}

	/// <summary>
	/// Matches with object.Equals, so only a boxed int from 0 to 9 gives text. A long or float such
	/// as 1L returns the empty string.
	/// </summary>
	public virtual string getLevelDescription(object ilevel)
	{
		string ret = string.Empty;
		if (object.Equals(ilevel, 0))
		{
			ret = "FAIRPLAY: IT'S THE EXCEPTION";
		}
		if (object.Equals(ilevel, 1))
		{
			ret = "SIZE: IT JUST SEEMS SMALLER!";
		}
		if (object.Equals(ilevel, 2))
		{
			ret = "PADDLE: NOT EVERYTHING IS COMPACT!";
		}
		if (object.Equals(ilevel, 3))
		{
			ret = "SPEED: IT'S A CHALLENGE!";
		}
		if (object.Equals(ilevel, 4))
		{
			ret = "MONEY: BUY AN EXTRA!";
		}
		if (object.Equals(ilevel, 5))
		{
			ret = "TABULA RASA: SLOW IT DOWN!";
		}
		if (object.Equals(ilevel, 6))
		{
			ret = "BIG, WILD - BUT UNCONTROLLED!";
		}
		if (object.Equals(ilevel, 7))
		{
			ret = "VISIBILITY IS EVERYINTHING";
		}
		if (object.Equals(ilevel, 8))
		{
			ret = "!!!";
		}
		if (object.Equals(ilevel, 9))
		{
			ret = "ATTENTION PLEASE";
		}
		return ret;
	}

	/// <summary>
	/// Runs once per frame: advances the screen states, handles Escape and idle timeouts, clamps
	/// both paddles to y within ±16.75, and re-serves a ball that left the ±25 square.
	/// </summary>
	public virtual void Update()
	{
		if (this.statusGame == "introwait" && UnityEngine.Input.anyKey)
		{
			this.SetStatus("newgame");
		}
		// Any key resets the idle timer, so the 15-second fallbacks below fire only after 15 s
		// without input.
		if (UnityEngine.Input.anyKey)
		{
			this.newInput();
		}
		// Escape on an intro screen opens a web address and quits. On any other screen it returns
		// to intro. In introwait both branches run, so SetStatus("intro") also executes.
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape))
		{
			if (this.statusGame == "intro" || this.statusGame == "introwait")
			{
				UnityEngine.Application.OpenURL("http://pong.example/?action=quit");
				UnityEngine.Application.Quit();
			}
			if (this.statusGame != "intro")
			{
				this.SetStatus("intro");
			}
		}
		// Each message screen has a timed phase (2 s, or 4 s for gameover) and then a wait phase
		// that ends on a key or after 15 s idle. The timed phase uses the menu timer set by
		// SetStatus and BallDied.
		if (this.statusGame == "intro" && (this.timeSinceMenuPoint() > 2f || (float)this.timeSinceLastInput() > 15f))
		{
			this.statusGame = "introwait";
		}
		if (this.statusGame == "introwait" && (UnityEngine.Input.anyKey || (float)this.timeSinceLastInput() > 15f))
		{
			this.SetStatus("newgame");
		}
		if (this.statusGame == "newgame" && (this.timeSinceMenuPoint() > 2f || (float)this.timeSinceLastInput() > 15f))
		{
			this.statusGame = "newgamewait";
		}
		if (this.statusGame == "newgamewait" && (UnityEngine.Input.anyKey || (float)this.timeSinceLastInput() > 15f))
		{
			this.statusGame = "game";
		}
		if (this.statusGame == "nextlevel" && (this.timeSinceMenuPoint() > 2f || (float)this.timeSinceLastInput() > 15f))
		{
			this.statusGame = "nextlevelwait";
		}
		if (this.statusGame == "nextlevelwait" && (UnityEngine.Input.anyKey || (float)this.timeSinceLastInput() > 15f))
		{
			this.statusGame = "game";
		}
		if (this.statusGame == "gameover" && (this.timeSinceMenuPoint() > 4f || (float)this.timeSinceLastInput() > 15f))
		{
			this.statusGame = "gameoverwait";
		}
		// Leaving game over archives the score through StartGame and returns to intro.
		if (this.statusGame == "gameoverwait" && (UnityEngine.Input.anyKey || (float)this.timeSinceLastInput() > 15f))
		{
			this.StartGame();
			this.newInput();
			this.SetStatus("intro");
		}
		// While in intro, the idle timer is restarted every 20 s.
		if ((float)this.timeSinceLastInput() > 20f && this.statusGame == "intro")
		{
			this.newInput();
		}
		// 40 s without input on any other screen drops back to intro.
		if ((float)this.timeSinceLastInput() > 40f && this.statusGame != "intro")
		{
			this.SetStatus("intro");
			this.newInput();
		}
		// Unity runs physics steps before Update within a frame, so these clamps apply after
		// PaddleA's movement and after the level 6 jitter for that frame.
		float maxheight = 16.75f;
		UnityEngine.Vector3 paddlePosition;
		if (this.paddleObjectA.transform.position.y > maxheight)
		{
			paddlePosition = this.paddleObjectA.transform.position;
			paddlePosition.y = maxheight;
			this.paddleObjectA.transform.position = paddlePosition;
		}
		if (this.paddleObjectB.transform.position.y > maxheight)
		{
			paddlePosition = this.paddleObjectB.transform.position;
			paddlePosition.y = maxheight;
			this.paddleObjectB.transform.position = paddlePosition;
		}
		maxheight = -16.75f;
		if (this.paddleObjectA.transform.position.y < maxheight)
		{
			paddlePosition = this.paddleObjectA.transform.position;
			paddlePosition.y = maxheight;
			this.paddleObjectA.transform.position = paddlePosition;
		}
		if (this.paddleObjectB.transform.position.y < maxheight)
		{
			paddlePosition = this.paddleObjectB.transform.position;
			paddlePosition.y = maxheight;
			this.paddleObjectB.transform.position = paddlePosition;
		}
		// A ball outside ±25 on x or y is re-served without scoring.
		if (this.transform.position.x < -25f || this.transform.position.x > 25f || this.transform.position.y < -25f || this.transform.position.y > 25f)
		{
			this.NewBall();
		}
	}

	/// <summary>
	/// Moves the ball by direction times two factors. totalfactor is speedFactorWhite in the
	/// negative-x half; slowfactor drops to 0.1 on the negative side or 0.7 on the positive side
	/// beyond |x| 16.2. For example, direction.x 0.3 at x = 17 advances 0.21 per step. Rule effects
	/// run in every state except intro, but the ball moves only in "game".
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (this.statusGame == "intro")
		{
			return;
		}
		float totalfactor = 1f;
		if (this.transform.position.x < 0)
		{
			totalfactor = this.speedFactorWhite;
		}
		// Level 8 turns the ball black once x is below -7 and keeps it white elsewhere.
		if (this.ballInvisible)
		{
			if (this.transform.position.x < -7f)
			{
				this.renderer.material.color = new UnityEngine.Color(0, 0, 0);
			}
			else
			{
				this.renderer.material.color = new UnityEngine.Color(1f, 1f, 1f);
			}
		}
		else
		{
			this.renderer.material.color = new UnityEngine.Color(1f, 1f, 1f);
		}
		// Level 4: while the ball is on the positive-x side, each step lowers direction.x by 0.004
		// and raises the negative-side multiplier by 0.015. Twenty such steps give 1.3, and
		// NewBall resets the multiplier to 1.
		if (this.level == 4)
		{
			if (this.transform.position.x > 0)
			{
				this.direction.x = this.direction.x - 0.004f;
				this.speedFactorWhite += 0.015f;
			}
		}
		// Level 6 shakes paddle B by up to 0.7 units on y per step.
		if (this.level == 6 && this.paddleObjectB != null)
		{
			UnityEngine.Vector3 paddlePosition = this.paddleObjectB.transform.position;
			paddlePosition.y += UnityEngine.Random.Range(-0.7f, 0.7f);
			this.paddleObjectB.transform.position = paddlePosition;
		}
		if (this.transform.position.x < -16.2f || this.transform.position.x > 16.2f)
		{
			this.slowMotion = true;
		}
		else
		{
			this.slowMotion = false;
		}
		float slowfactor = 1f;
		if (this.slowMotion)
		{
			if (this.transform.position.x < 0)
			{
				slowfactor = 0.1f;
			}
			else
			{
				slowfactor = 0.7f;
			}
		}
		if (this.statusGame == "game")
		{
			UnityEngine.Vector3 ballPosition = this.transform.position;
			ballPosition.x += this.direction.x * totalfactor * slowfactor;
			this.transform.position = ballPosition;
			ballPosition = this.transform.position;
			ballPosition.y += this.direction.y * totalfactor * slowfactor;
			this.transform.position = ballPosition;
		}
	}

	/// <summary>
	/// Looks the sound object up by name on each call. A missing object is ignored, and a clip
	/// already playing is not restarted.
	/// </summary>
	public virtual void PlaySoundObject(object soundname)
	{
		UnityEngine.GameObject soundobj = UnityEngine.GameObject.Find((string)soundname);
		if (soundobj != null && !soundobj.audio.isPlaying)
		{
			soundobj.audio.Play();
		}
	}

	public virtual void PlayBounceSound()
	{
		this.PlaySoundObject("soundWall");
	}

	/// <summary>
	/// The other object's name decides the effect: goal zones score through BallDied, paddles flip
	/// x and may steepen y, and walls flip y.
	/// </summary>
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.name == "dieBlack")
		{
			this.BallDied(0);
		}
		if (other.gameObject.name == "dieWhite")
		{
			this.BallDied(1);
		}
		if (other.gameObject.name == "paddleA")
		{
			// direction.x is flipped here, because doPaddleReflect changes only direction.y.
			this.direction.x = this.direction.x * -1f;
			this.doPaddleReflect(1);
		}
		if (other.gameObject.name == "paddleB")
		{
			this.direction.x = this.direction.x * -1f;
			this.doPaddleReflect(0);
		}
		if (other.gameObject.name == "wall")
		{
			this.direction.y = this.direction.y * -1f;
			this.PlayBounceSound();
		}
	}

	/// <summary>
	/// A flag of true (1) measures against paddle A and false (0) against paddle B. If the ball
	/// meets the paddle farther than 30% of its y scale from centre, direction.y grows by 0.2 in
	/// magnitude and keeps its sign, with 0 treated as positive. With scale 3 the threshold is 0.9,
	/// and an offset of 1.2 turns 0.1 into 0.3 or -0.1 into -0.3.
	/// </summary>
	public virtual void doPaddleReflect(object whiteFlag)
	{
		float diffy;
		if (System.Convert.ToBoolean(whiteFlag))
		{
			diffy = this.paddleObjectA.transform.position.y - this.transform.position.y;
			this.PlaySoundObject("soundPad");
		}
		else
		{
			diffy = this.paddleObjectB.transform.position.y - this.transform.position.y;
			this.PlaySoundObject("soundPadBlack");
		}
		float padheight = this.paddleObjectA.transform.localScale.y;
		float absDiff = UnityEngine.Mathf.Abs(diffy);
		float limit = 0.2f;
		if (!System.Convert.ToBoolean(whiteFlag))
		{
			padheight = this.paddleObjectB.transform.localScale.y;
		}
		// The vector is not renormalised, so off-centre hits also raise the ball's overall speed
		// per step.
		if (absDiff > padheight * 0.3f)
		{
			if (diffy < 0)
			{
				if (this.direction.y < 0)
				{
					this.direction.y = this.direction.y - limit;
				}
				else
				{
					this.direction.y = this.direction.y + limit;
				}
			}
			if (diffy > 0)
			{
				if (this.direction.y < 0)
				{
					this.direction.y = this.direction.y - limit;
				}
				else
				{
					this.direction.y = this.direction.y + limit;
				}
			}
		}
	}
}
