// Stand-in for the hook events generated from the game's assembly. Each game method runs through
// its event: hooks added later wrap those added before, and the innermost orig is the method's own body.
using System;

namespace On
{
    static class Hooks
    {
        internal static T Chain<T>(Delegate hooks, T body, Func<Delegate, T, T> wrap)
        {
            foreach (var hook in hooks?.GetInvocationList() ?? [])
            {
                body = wrap(hook, body);
            }
            return body;
        }
    }

    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        public static event hook_OnModsInit OnModsInit;

        internal static void RunOnModsInit(global::RainWorld self, orig_OnModsInit body) =>
            Hooks.Chain(OnModsInit, body, (hook, orig) => s => ((hook_OnModsInit)hook)(orig, s))(self);
    }

    public static class RainWorldGame
    {
        public delegate void orig_Update(global::RainWorldGame self);
        public delegate void hook_Update(orig_Update orig, global::RainWorldGame self);
        public static event hook_Update Update;

        public delegate void orig_ShutDownProcess(global::RainWorldGame self);
        public delegate void hook_ShutDownProcess(orig_ShutDownProcess orig, global::RainWorldGame self);
        public static event hook_ShutDownProcess ShutDownProcess;

        internal static void RunUpdate(global::RainWorldGame self, orig_Update body) =>
            Hooks.Chain(Update, body, (hook, orig) => s => ((hook_Update)hook)(orig, s))(self);

        internal static void RunShutDownProcess(global::RainWorldGame self, orig_ShutDownProcess body) =>
            Hooks.Chain(ShutDownProcess, body, (hook, orig) => s => ((hook_ShutDownProcess)hook)(orig, s))(self);
    }

    public static class GameSession
    {
        public delegate void orig_ctor(global::GameSession self, global::RainWorldGame game);
        public delegate void hook_ctor(orig_ctor orig, global::GameSession self, global::RainWorldGame game);
        public static event hook_ctor ctor;

        internal static void Runctor(global::GameSession self, global::RainWorldGame game, orig_ctor body) =>
            Hooks.Chain(ctor, body, (hook, orig) => (s, g) => ((hook_ctor)hook)(orig, s, g))(self, game);
    }

    public static class SSOracleBehavior
    {
        public delegate void orig_ctor(global::SSOracleBehavior self, global::Oracle oracle);
        public delegate void hook_ctor(orig_ctor orig, global::SSOracleBehavior self, global::Oracle oracle);
        public static event hook_ctor ctor;

        public delegate void orig_Update(global::SSOracleBehavior self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::SSOracleBehavior self, bool eu);
        public static event hook_Update Update;

        internal static void Runctor(global::SSOracleBehavior self, global::Oracle oracle, orig_ctor body) =>
            Hooks.Chain(ctor, body, (hook, orig) => (s, o) => ((hook_ctor)hook)(orig, s, o))(self, oracle);

        internal static void RunUpdate(global::SSOracleBehavior self, bool eu, orig_Update body) =>
            Hooks.Chain(Update, body, (hook, orig) => (s, e) => ((hook_Update)hook)(orig, s, e))(self, eu);

        public static class SSOracleMeetWhite
        {
            public delegate void orig_Update(global::SSOracleBehavior.SSOracleMeetWhite self);
            public delegate void hook_Update(orig_Update orig, global::SSOracleBehavior.SSOracleMeetWhite self);
            public static event hook_Update Update;

            internal static void RunUpdate(global::SSOracleBehavior.SSOracleMeetWhite self, orig_Update body) =>
                Hooks.Chain(Update, body, (hook, orig) => s => ((hook_Update)hook)(orig, s))(self);
        }
    }
}
