/*
 * Hooks Rain World through BepInEx so that, while the IsActive option is on, Five Pebbles (the SS
 * oracle) is held in its MeetWhite_Shocked action for 120 of its MeetWhite updates and then moved
 * to MeetWhite_Curious. Hooks are installed once, when mods initialise. Each game update caches
 * the player and their room, and building the SS behaviour caches the oracle and resets the
 * reroute. Ending the game or starting a session clears the cached references. The reroute flag
 * and counter are shared between hooks, and they are reset when the player leaves SS_AI.
 */
using System;
using BepInEx;
using BepInEx.Logging;

using MoreSlugcats;
using System.Security.Permissions;
using On;


namespace ForcePebblesCutscene;

[BepInPlugin(MOD_ID, MOD_NAME, VERSION)]
public class ForcePebblesCutscene : BaseUnityPlugin
{
    public const string MOD_ID = "NORRETIX.ForcePebblesCutscene";
    public const string MOD_NAME = "Force Pebbles Cutscene";
    public const string VERSION = "1.0.5";

    // Instances
    public static new ManualLogSource Logger{get; private set;}

    /// <summary>
    /// Built in the constructor; every hook reads its IsActive value, so it must exist before any
    /// hook runs.
    /// </summary>
    private ForcePebblesCutsceneOptions Options;

    /// <summary>
    /// Keeps hooks from being added twice if OnModsInit runs again.
    /// </summary>
    private bool IsInit;

    
    /// <summary>
    /// Room the player is currently in.
    /// </summary>
    public Room MyRoom;

    public Player MyPlayer;
    public Oracle MyOracle;
    /// <summary>
    /// The behaviour whose action the reroute overwrites; null until an SS behaviour is built in a
    /// session.
    /// </summary>
    public SSOracleBehavior MySSOracleBehaviour;


    public ForcePebblesCutscene()
    {
        try
        {
            Options = new ForcePebblesCutsceneOptions(this, Logger);
        }

        catch (Exception ex)
        {
            Logger.LogError(ex);
            throw;
        }
    }
    
    // Add hooks
    private void OnEnable()
    {
        // Copies the base logger into the static property so static access logs through this
        // plugin.
        Logger = base.Logger;
        On.RainWorld.OnModsInit += RainWorldOnOnModsInit;
    }

    private void RainWorldOnOnModsInit(On.RainWorld.orig_OnModsInit orig, RainWorld self)
    {
        // Lets the game finish its own mod initialisation before hooks and the options interface
        // are registered.
        orig(self);

        try
        {
            if (IsInit) return;

            On.RainWorldGame.ShutDownProcess += RainWorldGameOnShutDownProcess;
            On.GameSession.ctor += GameSessionOnctor;
            On.SSOracleBehavior.ctor += SSOracleBehavior_ctor;
            On.SSOracleBehavior.SSOracleMeetWhite.Update += SSOracleMeetWhite_Update;
            On.SSOracleBehavior.Update += SSOracleBehavior_Update;

            On.RainWorldGame.Update += RainWorldGame_Update;

            MachineConnector.SetRegisteredOI(MOD_ID, Options);

            IsInit = true;
        }

        catch (Exception ex)
        {
            Logger.LogError(ex);
            throw;
        }
    }

    private void RainWorldGameOnShutDownProcess(On.RainWorldGame.orig_ShutDownProcess orig, RainWorldGame self)
    {
        orig(self);
        // Drops references to the finished game so none carry over into the next one.
        ClearMemory();
    }

    private void GameSessionOnctor(On.GameSession.orig_ctor orig, GameSession self, RainWorldGame game)
    {
        orig(self, game);
        ClearMemory();
    }

    private void ClearMemory()
    {
        MyRoom = null;
        MyPlayer = null;
        MyOracle = null;
        MySSOracleBehaviour = null;
    }



    /// <summary>
    /// Keeps MyPlayer and MyRoom current each frame. For example, if the player leaves SS_AI while
    /// the reroute is running, the flag drops to false and the counter to 0.
    /// </summary>
    private void RainWorldGame_Update(On.RainWorldGame.orig_Update orig, RainWorldGame self)
    {
        orig(self);

        if (!Options.IsActive.Value) return;

        //store exist instances at the time
        if (self.FirstAlivePlayer?.realizedCreature is Player player)
        {
            MyPlayer = player;
        }

        if(MyPlayer != null && MyPlayer.room != null)
        {
            MyRoom = MyPlayer.room;

            if(FivePebblesReroute && MyRoom.abstractRoom.name != "SS_AI")
            {
                FivePebblesReroute = false;
                rerouteCounter = 0;
            }
        }
    }

    private void SSOracleBehavior_ctor(On.SSOracleBehavior.orig_ctor orig, SSOracleBehavior self, Oracle oracle)
    {
        orig(self, oracle);

        if (!Options.IsActive.Value) return;

        // Only Five Pebbles' behaviour is cached; other oracles leave the state untouched.
        if (oracle.ID == Oracle.OracleID.SS)
        {
            rerouteCounter = 0;
            FivePebblesReroute = false;
            MyOracle = oracle;
            MySSOracleBehaviour = self;

            Logger.LogInfo("Game tries to construct SSOracleBehaviour! Resetting reroute logic.");
        }
    }




    #region Behaviour overrides for FivePebbles

    private void SSOracleMeetWhite_Update(On.SSOracleBehavior.SSOracleMeetWhite.orig_Update orig, SSOracleBehavior.SSOracleMeetWhite self)
    {
        orig(self);
        if (!Options.IsActive.Value) return;
        if (MySSOracleBehaviour == null) { return; }
        if (self.oracle.ID != Oracle.OracleID.SS) { return; }

        // The reroute starts only on the Shocked action, and only if redHasVisitedPebbles or
        // options.validation is set.
        if (!FivePebblesReroute && (MySSOracleBehaviour.action == SSOracleBehavior.Action.MeetWhite_Shocked) && 
            (MyOracle.room.game.manager.rainWorld.progression.miscProgressionData.redHasVisitedPebbles || 
            MyOracle.room.game.manager.rainWorld.options.validation))
        {
            // With ForceMark off, a player who already has the mark gets the unmodified behaviour.
            if ((self.oracle.oracleBehavior as SSOracleBehavior).playerEnteredWithMark && !Options.ForceMark.Value) { return; }

            Logger.LogInfo("Toggled on Five Pebbles reroute.");
            FivePebblesReroute = true;
            rerouteCounter = 0;
        }

        // If the behaviour has reached Curious while the reroute is on, the reroute is stopped.
        if (MySSOracleBehaviour.action == SSOracleBehavior.Action.MeetWhite_Curious &&
            FivePebblesReroute)
        {
            Logger.LogInfo("Toggled off Five Pebbles reroute.");
            FivePebblesReroute = false;
            rerouteCounter = 0;
        }

        // Each update with the counter from 0 to 119 re-applies Shocked, so there are 120 forced
        // calls before the handover.
        if (FivePebblesReroute &&
            rerouteCounter < 120)
        {
            MySSOracleBehaviour.NewAction(SSOracleBehavior.Action.MeetWhite_Shocked);
            // Note: That kinda conclusion avoids two things:
            // 1) StackOverflow exception of huge damage from calling code from MeetWhite_Curious action.
            // 2) Player will NOT see transition, so cutscene will be more immersive and smoother as a result.
            Logger.LogInfo($"Trying to prevent Five Pebbles from insta-giving mark. Current iteration: {rerouteCounter}");
            rerouteCounter += 1;
        }

        else if (FivePebblesReroute && rerouteCounter >= 120)
        {
            // Zeroes the action counter so Curious starts its timing fresh.
            MySSOracleBehaviour.inActionCounter = 0;
            FivePebblesReroute = false;
            MySSOracleBehaviour.NewAction(SSOracleBehavior.Action.MeetWhite_Curious);

            Logger.LogInfo($"Trying to setup next SSOracle behaviour as MeetWhite_Curious");
        }
    }

    /// <summary>
    /// Shared by the game update, constructor and MeetWhite hooks; the counter counts forced
    /// Shocked updates.
    /// </summary>
    public bool FivePebblesReroute = false;
    public int rerouteCounter = 0;


    private void SSOracleBehavior_Update(On.SSOracleBehavior.orig_Update orig, SSOracleBehavior self, bool eu)
    {
        // Runs the original update unchanged; nothing follows the active check.
        orig(self, eu);
        if (!Options.IsActive.Value) return;
    }


    #endregion
}
