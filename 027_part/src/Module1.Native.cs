// Stands in for the native half of Module1 (the CRT start-up state and the program's native functions),
// which is not in the repo: its fields are declared, and each function throws, as its native body is absent.
using System;
using ATL;

internal static class c
{
	internal static class Progress { internal enum State { } }
	internal struct ahj { }
	internal struct LanguageSupport { }
	internal static class ThisModule { }
}

internal unsafe partial class Module1
{
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static SSecurityCenterSupport* apx;
	internal static char* aov;
	internal static uint ajx;
	internal static int asp;
	internal static bool asm, asn, aso, asx;
	internal static delegate*<void>* ate;
	internal static delegate*<void>* atf;
	internal static uint atd;

	static NotSupportedException Absent() => new NotSupportedException("The native half of Module1 is not in the repo.");

	internal static int License_GetGraceDaysRemaining(bool b) => throw Absent();
	internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> pfn, void* p) => throw Absent();
	internal static void _app_exit_callback() => throw Absent();
	internal static void _exit_callback() => throw Absent();
	internal static void _atexit_m(delegate*<void> pfn) => throw Absent();
	internal static void _atexit_m_appdomain(delegate*<void> pfn) => throw Absent();
	internal static CRuntimeClass* auk() => throw Absent();
	internal static SMsgTargetDataServices* auo(SMsgTargetDataServices* b) => throw Absent();
	internal static SMsgTargetDataServices* auo(SMsgTargetDataServices* b, SMsgTargetDataServices* src) => throw Absent();
	internal static int avr(_SYSTEMTIME* st, double* d) => throw Absent();
	internal static void bbo() => throw Absent();
	internal static void bcf() => throw Absent();
	internal static void bfa() => throw Absent();
	internal static SSecurityCenterSupport* bci(SSecurityCenterSupport* b) => throw Absent();
	internal static void bcl(SSecurityCenterSupport* b) => throw Absent();
	internal static bool bdp() => throw Absent();
	internal static bool bdq() => throw Absent();
	internal static void bdt() => throw Absent();
	internal static void beh(c.LanguageSupport* b) => throw Absent();
	internal static void bek() => throw Absent();
	internal static void bev() => throw Absent();
	internal static bool bew() => throw Absent();
	internal static void bfi(c.ahj* b, object value) => throw Absent();
	internal static CArchive* bhq(CArchive* ar, int* i) => throw Absent();
	internal static void lq(MRecipient* self, MRecipient* other) => throw Absent();
	internal static void lp(MRecipient* self) => throw Absent();
	internal static void lr(NativeCellHandle* self, NativeCellHandle* other) => throw Absent();
	internal static void ls(NativeCellHandle* self) => throw Absent();
}
