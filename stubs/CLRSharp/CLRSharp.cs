// Stand-in for the L# (CLRSharp) IL interpreter. The game calls LSharpDLL.LSharpInterface directly, so the
// interpreter is never reached in a run: this only holds what src/CSharpRoot.cs calls. Types are looked up
// by reflection in the assemblies added with AddSerachAssembly; LoadModule (interpreting a module) is not
// available.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Cecil.Cil;

namespace CLRSharp
{
	public interface ICLRSharp_Logger
	{
		void Log(string str);
		void Log_Error(string str);
		void Log_Warning(string str);
	}

	public interface ICLRType
	{
		string Name { get; }
	}

	public interface IMethod
	{
	}

	// A type found by reflection.
	class Type_System : ICLRType
	{
		Type mType;
		public Type_System(Type type) { mType = type; }
		public string Name { get { return mType.Name; } }
	}

	public class CLRSharp_Environment
	{
		ICLRSharp_Logger mLogger;
		List<Assembly> mAssemblies = new List<Assembly>();

		public CLRSharp_Environment(ICLRSharp_Logger logger)
		{
			mLogger = logger;
		}

		public void AddSerachAssembly(Assembly assembly)
		{
			mAssemblies.Add(assembly);
		}

		public void LoadModule(Stream dllStream, Stream pdbStream, ISymbolReaderProvider symbolProvider)
		{
			mLogger.Log_Error("LoadModule: the L# interpreter is not part of this build");
			throw new NotSupportedException("L# interpreter");
		}

		// Returns null when no added assembly holds the type.
		public ICLRType GetType(string fullName)
		{
			foreach (Assembly assembly in mAssemblies)
			{
				Type type = assembly.GetType(fullName);
				if (type != null)
					return new Type_System(type);
			}
			return null;
		}

		public ICLRType GetType(Type type)
		{
			return new Type_System(type);
		}
	}

	public class ThreadContext
	{
		CLRSharp_Environment mEnv;

		public ThreadContext(CLRSharp_Environment env)
		{
			mEnv = env;
		}
	}

	// Binds host delegate types to interpreted methods; with no interpreter, RegBind only records
	// the tool per delegate type.
	public class Delegate_BindTool
	{
	}

	public class Delegate_BindTool<T> : Delegate_BindTool
	{
	}

	public class Delegate_BindTool<T1, T2> : Delegate_BindTool
	{
	}

	public static class Delegate_Binder
	{
		static Dictionary<Type, Delegate_BindTool> mBinds = new Dictionary<Type, Delegate_BindTool>();

		public static void RegBind(Type delegateType, Delegate_BindTool tool)
		{
			mBinds[delegateType] = tool;
		}
	}
}
