// Plays the host's part: the loader, the engine, the options menu and the game's frames.
using System;
using System.Reflection;
using Menu.Remix.MixedUI;
using Plugin = ForcePebblesCutscene.ForcePebblesCutscene;

// OnEnable is non-public, so it is invoked by reflection as the loader would, on the same instance
// whose static-free state the later frames report.
var plugin = new Plugin();
typeof(Plugin).GetMethod("OnEnable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
var rainWorld = new RainWorld();
rainWorld.OnModsInit();

// GetRegisteredOI indexes a dictionary, so it throws if nothing was registered under MOD_ID by the
// two calls above.
var options = MachineConnector.GetRegisteredOI(Plugin.MOD_ID);
options.Initialize();
options.Update();
foreach (var element in options.Tabs[0].items)
{
    // Only labels and check boxes are expected among the items; any other element type makes the
    // cast throw.
    string name = element is OpLabel label ? $"label \"{label.text}\"" : $"check box {((OpCheckBox)element).description}";
    Console.WriteLine($"{(element.Hidden ? "hidden" : "shown ")} {name}");
}

rainWorld.progression.miscProgressionData.redHasVisitedPebbles = true;
var game = new RainWorldGame { manager = new ProcessManager { rainWorld = rainWorld } };
new GameSession(game);
var room = new Room { abstractRoom = new AbstractRoom { name = "SS_AI" }, game = game };
game.FirstAlivePlayer = new AbstractCreature { realizedCreature = new Player { room = room } };
var oracle = new Oracle { ID = Oracle.OracleID.SS, room = room };
var behavior = new SSOracleBehavior(oracle) { action = SSOracleBehavior.Action.MeetWhite_Shocked };
var meetWhite = new SSOracleBehavior.SSOracleMeetWhite { oracle = oracle };

Console.WriteLine($"Action before: {behavior.action}");
int frames = 0;
// The stubs' own bodies change nothing, so only the plug-in's hooks can end this loop; the tests
// expect the hand-over on the 121st MeetWhite update.
while (behavior.action == SSOracleBehavior.Action.MeetWhite_Shocked)
{
    game.Update();
    behavior.Update(true);
    meetWhite.Update();
    frames++;
}
Console.WriteLine($"Action after {frames} frames: {behavior.action}");
// Shutting down runs the hook that clears the room, player and oracle the plug-in remembered.
game.ShutDownProcess();
