// Stand-in: makes an engine object answer to the COM interfaces the player declares, by method name.
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace AudioProc
{
	/// <summary>
	/// The player declares the engine's interfaces itself (COM interop), so an engine object does
	/// not implement them as .NET types. This proxy can be cast to any interface whose methods the
	/// engine object has (same name and parameter count) and forwards each call, converting enum
	/// values to and from their numbers, and handing back other engine objects as proxies too.
	/// </summary>
	public sealed class ComObjectProxy : RealProxy, IRemotingTypeInfo
	{
		private readonly object target;

		private ComObjectProxy(object target) : base(typeof(MarshalByRefObject))
		{
			this.target = target;
		}

		public static object Wrap(object target)
		{
			if (target == null)
			{
				return null;
			}
			return new ComObjectProxy(target).GetTransparentProxy();
		}

		/// <summary>The engine object behind a proxy made here, or null.</summary>
		internal static object TargetOf(object proxy)
		{
			ComObjectProxy p = RemotingServices.GetRealProxy(proxy) as ComObjectProxy;
			return p == null ? null : p.target;
		}

		public string TypeName
		{
			get { return target.GetType().FullName; }
			set { }
		}

		public bool CanCastTo(Type toType, object o)
		{
			if (toType.IsInstanceOfType(target))
			{
				return true;
			}
			if (!toType.IsInterface)
			{
				return false;
			}
			foreach (Type t in Flatten(toType))
			{
				foreach (MethodInfo m in t.GetMethods())
				{
					if (Find(m) == null)
					{
						return false;
					}
				}
			}
			return true;
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			MethodInfo im = (MethodInfo)call.MethodBase;
			try
			{
				if (im.DeclaringType == typeof(object))
				{
					// Equals with another proxy made here compares the engine objects behind them
					object[] plain = Array.ConvertAll(call.Args, a => RemotingServices.IsTransparentProxy(a) ? TargetOf(a) ?? a : a);
					return new ReturnMessage(im.Invoke(target, plain), null, 0, call.LogicalCallContext, call);
				}
				MethodInfo tm = Find(im);
				ParameterInfo[] ip = im.GetParameters();
				ParameterInfo[] tp = tm.GetParameters();
				object[] args = new object[ip.Length];
				for (int i = 0; i < args.Length; i++)
				{
					args[i] = ToEngine(call.Args[i], ElementType(tp[i].ParameterType));
				}
				object ret = tm.Invoke(target, args);
				object[] outArgs = new object[ip.Length];
				for (int i = 0; i < args.Length; i++)
				{
					if (ip[i].ParameterType.IsByRef)
					{
						outArgs[i] = ToCaller(args[i], ElementType(ip[i].ParameterType));
					}
				}
				return new ReturnMessage(ToCaller(ret, im.ReturnType), outArgs, outArgs.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
			catch (Exception e)
			{
				return new ReturnMessage(e, call);
			}
		}

		private MethodInfo Find(MethodInfo im)
		{
			int count = im.GetParameters().Length;
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.Name == im.Name && m.GetParameters().Length == count)
				{
					return m;
				}
			}
			return null;
		}

		private static Type[] Flatten(Type t)
		{
			Type[] bases = t.GetInterfaces();
			Type[] all = new Type[bases.Length + 1];
			all[0] = t;
			bases.CopyTo(all, 1);
			return all;
		}

		private static Type ElementType(Type t)
		{
			return t.IsByRef ? t.GetElementType() : t;
		}

		private static object ToEngine(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			if (value.GetType().IsEnum)
			{
				return Convert.ChangeType(value, type);
			}
			return value;
		}

		private static object ToCaller(object value, Type type)
		{
			if (value == null || type == typeof(void) || type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, value);
			}
			if (type.IsInterface)
			{
				return Wrap(value);
			}
			return value;
		}
	}
}
