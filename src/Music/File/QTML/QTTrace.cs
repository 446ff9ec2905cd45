using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Zalnodor.Music.File.QTML
{
	static class QTTrace
	{
		/// <summary>
		/// Traces the calling member now and again when the result is disposed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IDisposable AutoTrace()
		{
			return new TraceScope(new StackFrame(1).GetMethod());
		}

		private class TraceScope : IDisposable
		{
			private readonly string _name;

			public TraceScope(MethodBase method)
			{
				_name = method.DeclaringType.Name + "." + method.Name;
				Trace.WriteLine("QTTrace start " + _name);
			}

			public void Dispose()
			{
				Trace.WriteLine("QTTrace end " + _name);
			}
		}
	}
}
