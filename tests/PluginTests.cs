/*
 * Exercises the cutscene plug-in against the stubbed game: a static constructor loads it once
 * through its private OnEnable and OnModsInit, and every test reads that same plug-in and options
 * instance. StartGame builds a fresh world whose oracle is in MeetWhite_Shocked inside SS_AI, and
 * each test then drives the stubs' Update, ShutDownProcess and GameSession calls, so only the
 * plug-in's hooks can change state. Because the hooks and these statics are shared by the whole
 * process, the assembly attribute turns off parallel runs and the tests that change options put
 * them back to true.
 */
using System.Linq;
using System.Reflection;
using ForcePebblesCutscene;
using Menu.Remix.MixedUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

// Loads the plug-in once, as its host does: the hooks are process-wide.
public class PluginTests
{
    static readonly ForcePebblesCutscene.ForcePebblesCutscene Plugin = new();
    static readonly ForcePebblesCutsceneOptions Options;

    static PluginTests()
    {
        typeof(ForcePebblesCutscene.ForcePebblesCutscene).GetMethod("OnEnable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Plugin, null);
        new RainWorld().OnModsInit();
        Options = (ForcePebblesCutsceneOptions)MachineConnector.GetRegisteredOI(ForcePebblesCutscene.ForcePebblesCutscene.MOD_ID);
    }

    RainWorldGame game;
    Player player;
    SSOracleBehavior behavior;
    SSOracleBehavior.SSOracleMeetWhite meetWhite;

    /// <summary>
    /// The defaults describe a visit that arms the reroute once MeetWhite updates, given ForceMark
    /// and IsActive are true as the other tests leave them.
    /// </summary>
    void StartGame(bool visited = true, bool validation = false, bool withMark = false)
    {
        var rainWorld = new RainWorld();
        rainWorld.progression.miscProgressionData.redHasVisitedPebbles = visited;
        rainWorld.options.validation = validation;
        game = new RainWorldGame { manager = new ProcessManager { rainWorld = rainWorld } };
        // Constructing a session runs the GameSession ctor hook, which the last test shows clears
        // the plug-in's remembered objects.
        new GameSession(game);
        var room = new Room { abstractRoom = new AbstractRoom { name = "SS_AI" }, game = game };
        player = new Player { room = room };
        game.FirstAlivePlayer = new AbstractCreature { realizedCreature = player };
        var oracle = new Oracle { ID = Oracle.OracleID.SS, room = room };
        behavior = new SSOracleBehavior(oracle) { action = SSOracleBehavior.Action.MeetWhite_Shocked, playerEnteredWithMark = withMark };
        meetWhite = new SSOracleBehavior.SSOracleMeetWhite { oracle = oracle };
    }

    [Fact]
    public void LoadingTwiceRegistersHooksOnce()
    {
        StartGame();
        // A second OnModsInit must not add the hooks again; if it did, the single MeetWhite update
        // below would count 2.
        new RainWorld().OnModsInit();
        meetWhite.Update();
        Assert.Equal(1, Plugin.rerouteCounter);
    }

    [Fact]
    public void OptionsShowOneLabelByIsActive()
    {
        Options.Initialize();
        Assert.Equal("Options", Options.Tabs.Single().name);
        var items = Options.Tabs[0].items;
        Assert.Equal(7, items.Count);
        var overrides = items.OfType<OpLabel>().Single(l => l.text.StartsWith("Now overrides"));
        var inactive = items.OfType<OpLabel>().Single(l => l.text == "Patch is not active currently");
        Options.Update();
        Assert.Equal((false, true), (overrides.Hidden, inactive.Hidden));
        // IsActive is restored before the assert with no Update in between, so the labels still
        // show the inactive state while a failing assert cannot leave the shared option off.
        Options.IsActive.Value = false;
        Options.Update();
        Options.IsActive.Value = true;
        Assert.Equal((true, false), (overrides.Hidden, inactive.Hidden));
    }

    [Fact]
    public void CutsceneHeldFor120UpdatesThenHandedOver()
    {
        StartGame();
        // A non-zero start shows that the hand-over resets inActionCounter to 0 rather than
        // finding it there.
        behavior.inActionCounter = 7;
        for (int i = 1; i <= 120; i++)
        {
            meetWhite.Update();
            // Interleaved oracle updates must neither advance the counter nor change the action.
            behavior.Update(true);
            Assert.Equal((SSOracleBehavior.Action.MeetWhite_Shocked, i), (behavior.action, Plugin.rerouteCounter));
        }
        // With the counter at 120, this 121st MeetWhite update switches the action to Curious and
        // disarms the reroute.
        meetWhite.Update();
        Assert.Equal((SSOracleBehavior.Action.MeetWhite_Curious, 0, false), (behavior.action, behavior.inActionCounter, Plugin.FivePebblesReroute));
    }

    /// <summary>
    /// The first two rows differ only in validation, which arms the reroute even when Pebbles was
    /// not visited; rows three and four show that with the mark already taken it arms only when
    /// ForceMark is on; the last row shows IsActive off keeps it unarmed.
    /// </summary>
    [Theory]
    [InlineData(false, true, false, true, true, true)]
    [InlineData(false, false, false, true, true, false)]
    [InlineData(true, false, true, false, true, false)]
    [InlineData(true, false, true, true, true, true)]
    [InlineData(true, false, false, true, false, false)]
    public void RerouteArmsOnlyWhenAllowed(bool visited, bool validation, bool withMark, bool forceMark, bool isActive, bool armed)
    {
        StartGame(visited, validation, withMark);
        (Options.ForceMark.Value, Options.IsActive.Value) = (forceMark, isActive);
        meetWhite.Update();
        (Options.ForceMark.Value, Options.IsActive.Value) = (true, true);
        // Both options were set back to true on the line above, before this assert can throw, so
        // the other tests keep seeing them on.
        Assert.Equal(armed, Plugin.FivePebblesReroute);
    }

    [Fact]
    public void ReachingCuriousDropsReroute()
    {
        StartGame();
        meetWhite.Update();
        // Setting the action directly, without the 120 updates, is enough for the next MeetWhite
        // update to drop the reroute and zero the counter.
        behavior.action = SSOracleBehavior.Action.MeetWhite_Curious;
        meetWhite.Update();
        Assert.Equal((false, 0, SSOracleBehavior.Action.MeetWhite_Curious), (Plugin.FivePebblesReroute, Plugin.rerouteCounter, behavior.action));
    }

    [Fact]
    public void LeavingSSAICancelsReroute()
    {
        StartGame();
        meetWhite.Update();
        // A game update while the player is still in SS_AI keeps the reroute armed.
        game.Update();
        Assert.True(Plugin.FivePebblesReroute);
        // The new room is named SS_A, not SS_AI, so the next game update cancels the reroute.
        player.room = new Room { abstractRoom = new AbstractRoom { name = "SS_A" } };
        game.Update();
        Assert.Equal((false, 0), (Plugin.FivePebblesReroute, Plugin.rerouteCounter));
    }

    [Fact]
    public void ShutDownAndNewSessionClearMemory()
    {
        StartGame();
        // This game update is what records the player; Assert.Same checks it is the very instance
        // built in StartGame.
        game.Update();
        Assert.Same(player, Plugin.MyPlayer);
        game.ShutDownProcess();
        Assert.All(new object[] { Plugin.MyRoom, Plugin.MyPlayer, Plugin.MyOracle, Plugin.MySSOracleBehaviour }, Assert.Null);
        StartGame();
        game.Update();
        // The update above filled the memory again, so this null check shows the session
        // constructor itself clears it, not only shutdown.
        new GameSession(game);
        Assert.All(new object[] { Plugin.MyRoom, Plugin.MyPlayer, Plugin.MyOracle, Plugin.MySSOracleBehaviour }, Assert.Null);
    }
}
