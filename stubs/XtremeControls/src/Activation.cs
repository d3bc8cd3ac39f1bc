// Stands in for COM activation of ReportControlGlobalSettingsClass, the one class of the ReportControl
// interop that the suite creates with new. Off Windows Mono creates the object of a ComImport class
// from the IUnknown that the creation callback registered for the class returns; this assembly, when
// loaded, registers one that returns the COM-callable wrapper of the managed stand-in below, so calls
// on the class reach it. Mono keeps these callbacks in a table keyed by the class created.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeReportControl;

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Method)]
	sealed class ModuleInitializerAttribute : Attribute
	{
	}
}

namespace XtremeControls
{
	static class Activation
	{
		[ModuleInitializer]
		internal static void Register()
		{
			if (!StandInAxHost.NoActiveX)
			{
				return;
			}
			Hashtable callbacks = (Hashtable)typeof(ExtensibleClassFactory).GetField("hashtable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			callbacks[typeof(ReportControlGlobalSettingsClass)] = (ObjectCreationDelegate)(aggregator => Marshal.GetIUnknownForObject(new GlobalSettings()));
		}
	}

	public class GlobalSettings : ReportControlGlobalSettings
	{
		public string License { get; set; }
		public PropExchange CreatePropExchange() => new PropertyExchange();
		public bool UseReportCustomHeap() => throw new NotSupportedException();
		public bool UseBatchAllocation() => throw new NotSupportedException();
		public void FreeBatchExtraData() => throw new NotSupportedException();
	}
}
