// Stand-in for the game's own classes: plain data and methods that run through the On hooks.
// The game's behaviour is not rebuilt; each method's own body is empty unless noted.
public class RainWorld
{
    public PlayerProgression progression = new();
    public Options options = new();

    public void OnModsInit() => On.RainWorld.RunOnModsInit(this, self => { });

    public class Options
    {
        public bool validation;
    }
}

public class PlayerProgression
{
    public MiscProgressionData miscProgressionData = new();

    public class MiscProgressionData
    {
        public bool redHasVisitedPebbles;
    }
}

public class ProcessManager
{
    public RainWorld rainWorld;
}

public class RainWorldGame
{
    public ProcessManager manager;
    public AbstractCreature FirstAlivePlayer;

    public void Update() => On.RainWorldGame.RunUpdate(this, self => { });

    public void ShutDownProcess() => On.RainWorldGame.RunShutDownProcess(this, self => { });
}

public class GameSession
{
    public GameSession(RainWorldGame game) => On.GameSession.Runctor(this, game, (self, g) => { });
}

public class AbstractCreature
{
    public Creature realizedCreature;
}

public class Creature
{
    public Room room;
}

public class Player : Creature { }

public class AbstractRoom
{
    public string name;
}

public class Room
{
    public AbstractRoom abstractRoom;
    public RainWorldGame game;
}

public class Oracle
{
    public OracleID ID;
    public Room room;
    public OracleBehavior oracleBehavior;

    public enum OracleID { SS }
}

public class OracleBehavior { }

public class SSOracleBehavior : OracleBehavior
{
    public Action action;
    public int inActionCounter;
    public bool playerEnteredWithMark;

    // Its own body: the oracle gets this behaviour.
    public SSOracleBehavior(Oracle oracle) => On.SSOracleBehavior.Runctor(this, oracle, (self, o) => o.oracleBehavior = self);

    public void NewAction(Action nextAction) => action = nextAction;

    public void Update(bool eu) => On.SSOracleBehavior.RunUpdate(this, eu, (self, e) => { });

    public enum Action { MeetWhite_Shocked, MeetWhite_Curious }

    public class SSOracleMeetWhite
    {
        public Oracle oracle;

        public void Update() => On.SSOracleBehavior.SSOracleMeetWhite.RunUpdate(this, self => { });
    }
}
