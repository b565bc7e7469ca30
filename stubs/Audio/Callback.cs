// Stand-in: calls the player's callback objects on the thread that created the engine object.
using System;
using System.Reflection;
using System.Threading;

namespace AudioProc
{
	/// <summary>
	/// A COM object made on a UI thread calls its sinks back on that thread; the stand-in posts the
	/// call to the creator's SynchronizationContext when it has one. Sinks whose interface the
	/// engine does not know (the player's own declarations) are called by method name.
	/// </summary>
	internal sealed class Callback
	{
		private readonly SynchronizationContext context;

		internal Callback()
		{
			this.context = SynchronizationContext.Current;
		}

		internal object Sink;

		internal void Post(string method, params object[] args)
		{
			object sink = this.Sink;
			if (sink == null)
			{
				return;
			}
			if (context != null)
			{
				context.Post(delegate { Call(sink, method, args); }, null);
			}
			else
			{
				Call(sink, method, args);
			}
		}

		internal static void Call(object sink, string method, object[] args)
		{
			foreach (Type t in sink.GetType().GetInterfaces())
			{
				MethodInfo m = t.GetMethod(method);
				if (m != null && m.GetParameters().Length == args.Length)
				{
					try
					{
						m.Invoke(sink, args);
					}
					catch (TargetInvocationException)
					{
						// A sink's own failure does not stop the engine.
					}
					return;
				}
			}
		}
	}
}
