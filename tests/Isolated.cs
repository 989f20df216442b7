using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

// The game's world is static, as in Unity, where each start is a new process. A test that starts the game begins
// with `if (Isolated.Fork(this)) return;`: the test then runs again in a fresh load context, with fresh copies of
// the game, the host and the tests, so it starts like a new process whatever ran before it.
public static class Isolated
{
    public static bool Fork(object test, object[] arguments = null, [CallerMemberName] string method = null)
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Isolated).Assembly) != AssemblyLoadContext.Default) return false;
        Fresh context = new Fresh();
        try
        {
            Type type = context.LoadFromAssemblyPath(typeof(Isolated).Assembly.Location).GetType(test.GetType().FullName);
            type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(type), arguments);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
        return true;
    }

    sealed class Fresh : AssemblyLoadContext
    {
        public Fresh() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            if (name.Name != "Game" && name.Name != "Host" && name.Name != "Game.Tests") return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }
}
