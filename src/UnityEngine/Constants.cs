/*
 * Declares the game's shared enumerations: UI camera transitions, image and button identifiers,
 * sound clips, tween popup states, popup kinds, player, character, bike and enemy animation
 * states, and top-level game states. Each is a plain C# enum with no behaviour. Where values are
 * written out, the integer behind each name stays fixed when members are added elsewhere. Where
 * they are implicit, each member is one more than the one before, so inserting a member in the
 * middle renumbers every member after it.
 */
using UnityEngine;
using System;

namespace UnityEngine
{
/// <summary>
/// Constants for game
/// </summary>
public enum UICAMERA_STATES
{
    /// <summary>
    /// Explicitly numbered 0 to 2, so the first value, 0, is also the default of an unset field of
    /// this type.
    /// </summary>
    MAINMENU_TO_SCREEN = 0,
    SCREEN_TO_MAINMENU = 1,
    SHOW_SCREEN = 2


}
/// <summary>
/// Runs without gaps or repeats from NONE = 0 to 193, for 194 members; an unset field of this type
/// holds NONE.
/// </summary>
public enum IMAGE_TYPE
{
    NONE = 0,
    BTN_NO_NORMAL = 1,
    BTN_YES_NORMAL = 2,
    BTN_BACK_NORMAL = 3,
    BTN_BACK_RIGHT_NORMAL = 4,

    // LOGO BUTTONS
    BTN_CONT_NORMAL = 5,
    /// <summary>
    /// Most pairs put NORMAL directly before ACTIVE, so NORMAL + 1 gives ACTIVE, as with 5 and 6
    /// here.
    /// </summary>
    BTN_CONT_ACTIVE = 6,
    BTN_MENU_NORMAL = 7,
    BTN_MENU_ACTIVE = 8,
    BTN_REPLAY_NORMAL = 9,
    BTN_REPLAY_ACTIVE = 10,
    BTN_RESUME_NORMAL = 11,
    BTN_RESUME_ACTIVE = 12,
    BTN_PAUSE_NORMAL = 13,
    BTN_PAUSE_ACTIVE = 14,

    /// <summary>
    /// In this logo group the order is reversed: ACTIVE comes first, so ACTIVE + 1 gives NORMAL (15
    /// then 16), not the other way round.
    /// </summary>
    BTN_CONTINUE_LOGO_ACTIVE = 15,
    BTN_CONTINUE_LOGO_NORMAL = 16,
    BTN_MAINMENU_LOGO_ACTIVE = 17,
    BTN_MAINMENU_LOGO_NORMAL = 18,
    BTN_REPLAY_LOGO_ACTIVE = 19,
    BTN_REPLAY_LOGO_NORMAL = 20,

    // Textures
    TEX_DOT_NORMAL = 21,
    TEX_DOT_ACTIVE = 22,
    TEX_LOCK = 23,
    TEX_BACKGROUND = 24,
    TEX_LOADING = 25,
    TEX_STRIP = 26,
    TEX_INGAME_SPLASH = 27,
    TEX_DALTEBEX = 28,
    TEX_FADE = 29,
    TEX_FAILED_ROBBERY = 30,
    TEX_FAILED_ESCAPE = 31,
    TEX_BUSTED = 32,
    TEX_CLEAR = 33,
    TEX_CLEAR_FIGHT = 34,
    TEX_STAR_LEFT = 35,
    TEX_STAR_CENTER = 36,
    TEX_STAR_RIGHT = 37,
    TEX_BUSINESS_HOUSE = 38,
    TEX_MAYOR_MANSION = 39,
    TEX_BUEAROCRATS = 40,
    TEX_POLITICAINS = 41,
    TEX_PARTY =42,
    TEX_PAUSE_SCREEN = 43,

    // ACTIONS
    BTN_ACTION_BUTTON_NORMAL = 44,
    BTN_ACTION_BUTTON_ACTIVE = 45,
    BTN_ARROW_LEFT_NORMAL = 46,
    BTN_ARROW_LEFT_ACTIVE = 47,
    BTN_ARROW_RIGHT_NORMAL = 48,
    BTN_ARROW_RIGHT_ACTIVE = 49,

    // ROBBERY TEXT
    TEXT_ROBBERTSOUNDBG = 50,
    TEXT_ROBBERTSOUNDBAR = 51,
    TEXT_CASH_COLLECTBG = 52,
    TEXT_CASHCOLLECTBAR = 53,
    TEXT_BLACKSTRIP = 54,
    TEXT_CYREN_OFF = 55,
    TEXT_CYREN_ON = 56,

    TEXT_DIGITAL_CLOCK = 57,



    // BIKE TEXTURES
    // Action Button
    BTN_BREAK_NORMAL = 58,
    BTN_BREAK_ACTIVE = 59,
    BTN_NITRO_NORMAL = 60,
    /// <summary>
    /// The five nitro levels follow NITRO_NORMAL at 60, so level k has the value 60 + k; for
    /// example, BTN_NITRO_03 is 63.
    /// </summary>
    BTN_NITRO_01 = 61,
    BTN_NITRO_02 = 62,
    BTN_NITRO_03 = 63,
    BTN_NITRO_04 = 64,
    BTN_NITRO_05 = 65,

    // Header row
    DIST_TRAVELLED_BG = 66,
    DIST_TRAVELLED = 67,
    DISTANCE_BIKE = 68,

    // Bike HUD
    BIKE_HUD_BG = 69,
    HEALTH = 70,
    HEALTH_BG = 71,
    TIMER_BG = 72,



    BTN_PLAY_INGAME_NORMAL = 73,
    BTN_PLAY_INGAME_ACTIVE = 74,

    BTN_PAUSE_INGAME_NORMAL = 75,
    BTN_PAUSE_INGAME_ACTIVE = 76,

    BTN_OBJECTIVE_NORMAL  = 77,
    BTN_OBJECTIVE_ACTIVE = 78,

    TEXT_PROGRESSBARBG = 79,
    TEXT_PROGRESSBAR = 80,

    TEXT_AVOIDCAMERA_POPUP = 81,
    TEXT_FINDKEY_POPUP = 82,
    TEXT_GOINSIDE_POPUP = 83,
    TEXT_ROBPOPUP = 84,




    TEXT_ROBLIMIT = 85,


    // ROBBERY EVENTS

    // GUARD DOOR DRAWN EVENT
    TEX_LOCKER_BG = 86,
    TEX_LASER_BG = 87,

    TEX_CORRECT = 88,
    TEX_WRONG = 89,


    BTN_CLOSE_NORMAL = 90,
    BTN_CLOSE_ACTIVE = 91,

    /// <summary>
    /// The letter buttons step by two from 92, so letter k (A = 0) has NORMAL at 92 + 2k; for
    /// example, C gives 92 + 4 = 96, with ACTIVE one higher.
    /// </summary>
    BTN_A_NORMAL = 92,
    BTN_A_ACTIVE = 93,

    BTN_B_NORMAL = 94,
    BTN_B_ACTIVE = 95,

    BTN_C_NORMAL = 96,
    BTN_C_ACTIVE = 97,

    /// <summary>
    /// Digit n has NORMAL at 98 + 2n and ACTIVE at 99 + 2n; for example, BTN_7_NORMAL is 98 + 14 =
    /// 112 and BTN_7_ACTIVE is 113.
    /// </summary>
    BTN_0_NORMAL = 98,
    BTN_0_ACTIVE = 99,

    BTN_1_NORMAL = 100,
    BTN_1_ACTIVE = 101,

    BTN_2_NORMAL = 102,
    BTN_2_ACTIVE = 103,

    BTN_3_NORMAL = 104,
    BTN_3_ACTIVE = 105,

    BTN_4_NORMAL = 106,
    BTN_4_ACTIVE = 107,

    BTN_5_NORMAL = 108,
    BTN_5_ACTIVE = 109,

    BTN_6_NORMAL = 110,
    BTN_6_ACTIVE = 111,

    BTN_7_NORMAL = 112,
    BTN_7_ACTIVE = 113,

    BTN_8_NORMAL = 114,
    BTN_8_ACTIVE = 115,

    BTN_9_NORMAL = 116,
    BTN_9_ACTIVE = 117,
 

    TEX_LETTERPAD = 118,

    // BIKE EVENTS       

    TEX_CLEAR_BIKE = 119, // Level clear pop up      


    TEX_FAILED_BIKE = 120,  // Level failed pop up


    // CYCLE EVENTs

    TEX_KEY = 121,  // key positioning
    BIKE_ICON = 122,
    CYCLE_ICON = 123,
    COINS = 124,
    BTN_CYCLE_BREAK_NORMAL = 125,
    BTN_CYCLE_BREAK_ACTIVE = 126,
    TEX_HELP_BIKE = 127,
    DISTANCE_CYCLE = 128,
    TEX_MAX_SPEED_DIST = 129,
    TEX_INAPP_PUR = 130,


    // ROBBERY EVENTS 
    BTN_ALRIGHT_NORMAL = 131,
    BTN_ALRIGHT_ACTIVE = 132,


	TEX_HELP_ROBERY = 133,

	BTN_BUY_COINS_NORMAL =134,
	BTN_BUY_COINS_ACTIVE = 135,

	TEX_COINTEXTBG = 136,
	TEXT_KEYBG = 137,
    TEX_CONGRATS_SCREEN = 138,

    // Go to Next Level
    BTN_COOL_NORMAL = 139,
    BTN_COOL_ACTIVE= 140,

    TEX_GAMEOVER_CHASE_SURVIVAL =141,   
    TEX_GAMEOVER_FIGHT_SURVIVAL = 142,

    TEX_KM_BG = 143,
    TEX_MAX = 144,

    TEX_MAXKM_BG = 145,

    TEX_OVERTAKE_BG = 146,

    TEX_SPEED_BG =147,

    TEX_COIN=148,

    //SALMAN ENEMY
    Salman_Khan_Enemy_01_01 = 149,
    Salman_Khan_Enemy_01_02 = 150,
    Salman_Khan_Enemy_03_V01 = 151,
    Salman_Khan_Enemy_04_V01 = 152,
    Salman_Khan_Enemy_05_V01 = 153,
    
    //GO to next wave
    BTN_MASK_NORMAL = 154,
    BTN_MASK_ACTIVE = 155,
    //SALMAN HEALTH 
    TEX_SALMAN_HEALTH = 156,
    TEX_SALMAN_HEALTH_BG = 157,

    // Combo event
    TEX_NEXT_WAVE = 158,
    TEX_COMBO_ATTACK = 159,
    TEX_DEATH_BLOW = 160,
    TEX_FIRST_STRIKE = 161,
    TEX_ROB_BAR = 162,
    TEX_ROB_BAR_BG = 163,
    TEX_KEY_ACTIVE = 164,
    TEX_KEY_NORMAL = 165,
    TEX_FIGHT_NOW = 166,
    TEX_ROB_NOW = 167,
    TEX_FIND_KEY = 168,
    TEX_GO_TO_EXIT = 169,

    TEXT_CASH =170,


    //FIGHT
    BTN_PUNCH_COMB_ACTIVE = 171,
    BTN_PUNCH_COMBO_NORMAL = 172,
    BTN_PUNCH_ACTIVE = 173,
    BTN_PUNCH_NORMAL = 174,
    BTN_SWEET_ACTIVE =175,
    BTN_SWEET_NORMAL = 176,

    TEX_ENEMY_KILL_BG = 177,

    BTN_FB_ACTIVE =178,
    BTN_FB_NORMAL = 179,

    //health icon for purchase 
    BTN_HEALTH_ICON_ACTIVE =180,
    BTN_HEALTH_ICON_NORMAL = 181,
    BTN_HEALTH_ICON_LOCK = 182,

    TEX_FADE_FIGHT = 183,
    TEX_INAPP_FIGHT =184,

    BTN_BUY_HEALTH_ACTIVE =185,
    BTN_BUY_HEALTH_NORMAL = 186,

    TEX_PURCHASE_BG = 187,
    /// <summary>
    /// Each purchase image is followed by its _D counterpart, one higher, as in 188 and 189.
    /// </summary>
    TEX_BUY_2000 =188,
    TEX_BUY_2000_D =189,
    TEX_BUY_4500 = 190,
    TEX_BUY_4500_D =191,
    TEX_BUY_10000 =192,
    TEX_BUY_10000_D = 193
    

    
}


public enum SOUND_CLIP
{
    /// <summary>
    /// Only the first three values are written out; the rest count on implicitly from 2, so
    /// BGROBBERY is 3 and the last member, RUN_3, is 59, for 60 members in all.
    /// </summary>
    BG = 0,
    BUTTON_CLICK = 1,
    TWEEN_SOUND = 2,
    BGROBBERY,
    WALKSOUND,
    BTN_PRESS_ALPHA,
    BTN_PRESS_NUM,
    WRONG,
    ACCESS,
    PUZZLE_SWAP,
    PUZZLE_COMPLETE,
    BACKGROUND,
    BIKE_DRIVE,
    BIKE_HIT,
    BIKE_JUMP,
    CAMERA_ROTATE,
    COIN_COLLECT,
    CYCLE,
    CYCLE_HIT,
    CYCLE_JUMP,
    NITRO,
    POWER_UP_COLLECT,
    SKID,
    TICK,
    TING,
    TONG,
    BIKE_BRAKE,
    CYCLE_BRAKE,
    COUNT_DOWN,
    LEVEL_FAIL,
    ALARM,
    BEEP,
    CAMERA_TURN,
    CASH_COLLECT,
    NOISE_BOOK,
    NOISE_COIN,
    NOISE_RACK,
    NOISE_TOOLBOX,
    NOTE,
    PUNCH,
    RUN,
    SALMAN_HURT,
    SIREN,
    STAIRS_DOWN,
    STAIRS_UP,
    SWITCH,
    LIFT,
    LEVEL_FAILROB,
    LEVELCLEARROB,

    /// <summary>
    /// With ENEMY_DIE at 49 and ENEMY_BLOCK at 50, hit sound n has the value 50 + n; for example,
    /// ENEMY_HIT_3 is 53.
    /// </summary>
    ENEMY_DIE,
    ENEMY_BLOCK,
    ENEMY_HIT_1,
    ENEMY_HIT_2,
    ENEMY_HIT_3,
    ENEMY_HIT_4,
    ENEMY_HIT_5,
    FIGHT_MUSIC,
    /// <summary>
    /// These continue after FIGHT_MUSIC at 56, so RUN_n is 56 + n and RUN_2 is 58.
    /// </summary>
    RUN_1,
    RUN_2,
    RUN_3



}


public enum LEANTWEEN_STATES
{
    /// <summary>
    /// Explicitly numbered 0 to 10; NONE = 0 is what an unset field of this type holds.
    /// </summary>
    NONE = 0,
    MAIN_MENU = 1,
    GAME_POPUP = 2,
    LEVELCLEARED_POPUP = 3,
    LEVELFAILD_POPUP = 4,

    LEVELCLEARED_BIKE_POPUP = 5,
    LEVELFAILED_BIKE_POPUP = 6,
    LEVELCLEARED_FIGHT_POPUP = 7,

    //Gameover
    GAMEOVER_FIGHT_SURVIVAL = 8,
    GAMEOVER_CHASE_SURVIVAL = 9,

    GAME_COMPLETE = 10
}

public enum POPUPTYPE
{
	/// <summary>
	/// NONE is last here and has the value 3, so an unset field of this type holds ROBPOPUP (0),
	/// not NONE.
	/// </summary>
	ROBPOPUP = 0,        
	AVOIDCAMERA_POPUP,                
	GOINSIDE_POPUP,
	NONE
}

public enum PLAYER_STATES
{
    /// <summary>
    /// IDLE is the only explicit value; every later state counts up by one from 0, so
    /// OPEN_EXIT_DOOR is 31.
    /// </summary>
    IDLE = 0,
    HERO_IDLE,                    // hero mode						
    HERO_TO_ATTACK_IDLE,
    ATTACK_IDLE,
    ATTACK_TO_HERO_IDLE,
    MOVE,
    PUNCH,
    DOUBLE_PUNCH,
    PUNCH_KICK,
    FLYING_KICK,
    KICK,
    KICK_PRO,
    COMBO_ATTACK,
    COMBO_ATTACK_2,
    ROUND_KICK,
    COMBO_3_1,
    COMBO_3_2,
    COMBO_3_3,
    COMBO_3_1_TO_IDLE,
    COMBO_3_2_TO_IDLE,
    HURT,
    KICK_HURT,
    FLYING_JUMP_KICK,
    COMBO_KICK,
    COMBO_GRAB,
    SIDE_KICK,
    COMBO_GROUND_LIFT,
    COMBO_PUNCH_HIT,
    DOUBLE_PUNCH_HURT,
    MIX_PUNCH_KICK,
    LOCK_OPEN,
    OPEN_EXIT_DOOR
}

public enum SALMAN_STATES
{
    /// <summary>
    /// Every value is written out from 0 to 10, so STANDINGIDLE is the default.
    /// </summary>
    STANDINGIDLE = 0,
    SNEAKWALK = 1,
    NORMALWALK = 2,
    PUNCH = 3,
    SNEAKTOIDLE = 4,
    IDLETOSNEAK = 5,
    ENTERINGDOOR = 6,
    LEAVINGDOOR = 7,
    OPENLIFT = 8,
    CLOSELIFT = 9,
    HURT = 10
}

public enum INGAME_STATES
{
    /// <summary>
    /// NONE = 0 is the default; GAMEPLAY and GAMEFINISHED are 1 and 2.
    /// </summary>
    NONE = 0,
    GAMEPLAY = 1,
    GAMEFINISHED = 2
}

public enum GAME_STATE
{
    /// <summary>
    /// No values are written, so SPLASHSCREEN is 0 and the default, and EXIT is 14; reordering
    /// these members changes every integer after the change.
    /// </summary>
    SPLASHSCREEN,
    NIF_SCREEN,
    MAINMENU,
    LOADING,
    LEVELSELECTION,
    LEVELSURVIVAL,
    CUTSCENE,
    INGAME,
    INGAMEROBERY,
    INGAMEFIGHT,
    PAUSEMENU,
    CREDITS,
    HELP,
    STORE,
    EXIT
}

public enum BIKE_STATES
{
    /// <summary>
    /// Implicitly numbered from 0, so an unset bike state is IDLE_WITH_LEG_DOWN, not IDLE, which is
    /// 2.
    /// </summary>
    IDLE_WITH_LEG_DOWN,
    IDLE_TO_SITTING_IDLE,
    IDLE,
    SKID,
    JUMP,
    WIN_ACTION
}

/// <summary>
/// NONE = 0 comes first, so an enemy whose state was never set holds NONE.
/// </summary>
public enum ENEMY_FIGHT_STATES
{
    NONE = 0,
    IDLE,
    MOVE,
    LEFTPUNCH,
    RIGHTPUNCH,
    DOUBLE_PUNCH,
    PUNCH_KICK,
    ROUND_KICK,
    HURT,
    KICK_HURT,
    FRONT_KICK_HURT,
    COMBO_HURT,
    FLYING_JUMP_KICK_HURT,
    PUNCH_KICK_HURT,
    DEATH,
    COMBO_KICK_FALL,
    BACK_GETUP,
    FRONT_GETUP,
    BLOCK,
    COMBO_GRAB_HURT,
    COMBO_PUNCH_HURT,
    MOVE_TO_SPAWN_POINT,
    /// <summary>
    /// MOVE_SIDEWAYS is the last member, at 22, counting from NONE = 0.
    /// </summary>
    MOVE_SIDEWAYS
}
}
