using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Support.Database;
using Xunit;

public class SupportTests
{
	class Capture : TraceListener
	{
		public readonly List<object> Objects = new List<object>();
		public readonly List<string> Texts = new List<string>();
		public override void Write(string message) { }
		public override void WriteLine(string message) { Texts.Add(message); }
		public override void WriteLine(object o) { Objects.Add(o); }
	}

	[Fact]
	public void TraceSendsDbMessagesAsObjectsAndNoDbMessagesAsTextByCategoryLevel()
	{
		var capture = new Capture();
		Trace.Listeners.Add(capture);
		try
		{
			DataServiceTrace.TraceError(MsgNum.JobItemError, DataServiceTrace.CategoryBtSystemService, "failed: ", new Exception("outer", new Exception("inner")));
			DataServiceTrace.TraceErrorNoDb(MsgNum.QueueLoadError, "not stored");
			DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_SENT, "Test Category", "below the default level");
			DataServiceTrace.GetOptions("Test Category").DbTraceLevel = TraceLevel.Verbose;
			DataServiceTrace.TraceVerbose(MsgNum.IDS_DEBUG_JOB_SENT, "Test Category", "now traced");

			Assert.Equal(2, capture.Objects.Count);
			var error = (DataServiceTraceMessage)capture.Objects[0];
			Assert.Equal(MsgNum.JobItemError, error.Id);
			Assert.Equal(TraceEventType.Error, error.Severity);
			Assert.Equal("failed: outer" + Environment.NewLine + "inner", error.Message);
			Assert.Equal("now traced", ((DataServiceTraceMessage)capture.Objects[1]).Message);
			Assert.Equal(new[] { DataServiceTrace.CategoryBtSystemService + ": not stored" }, capture.Texts.ToArray());
		}
		finally
		{
			Trace.Listeners.Remove(capture);
		}
	}

	[Fact]
	public void DataFoldersLieUnderCommonApplicationDataAndArchivePathTakesAFileName()
	{
		string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull");
		bool existed = Directory.Exists(root);
		try
		{
			string config, archive = null;
			Assert.True(Utils.GetConfigPath(out config));
			Assert.True(Utils.GetArchivePath(ref archive));
			Assert.Equal(Path.Combine(root, "System"), config);
			Assert.True(Directory.Exists(config));
			Assert.Equal(Path.Combine(config, "Archive") + Path.DirectorySeparatorChar, archive);
			Assert.True(Directory.Exists(Path.GetDirectoryName(archive + "Backup.bak")));
		}
		finally
		{
			if (!existed && Directory.Exists(root))
				Directory.Delete(root, true);
		}
	}

	[Fact]
	public void NetBiosNamesMatchWithoutDomainCaseOrCharactersPastFifteen()
	{
		Assert.True(Utils.CompareNetBiosName("SRV01.corp.local", "srv01"));
		Assert.True(Utils.CompareNetBiosName("averyveryverylongname", "AVERYVERYVERYLO"));
		Assert.False(Utils.CompareNetBiosName("srv01", "srv02"));
	}

	[Fact]
	public void BitFlagsAreAddressedByBitIndex()
	{
		var flags = new BitFlags();
		flags.Toggle(3, true);
		flags.Toggle(10, true);
		flags.Toggle(3, false);
		Assert.Equal(1 << 10, flags.Flags);
		Assert.True(flags.Test(10));
		Assert.False(flags.Test(3));
	}

	[Fact]
	public void Sha1KeysOfEqualBytesFindTheSameEntry()
	{
		var cache = new Dictionary<SHA1Key, string>();
		cache[new SHA1Key(SHA1Key.GenerateKey("image"))] = "file";
		Assert.Equal("file", cache[new SHA1Key(SHA1Key.GenerateKey("image"))]);
		Assert.False(SHA1Key.KeysEqual(SHA1Key.GenerateKey("image"), SHA1Key.GenerateKey("other")));
	}

	[Fact]
	public void BrowserAnswerNamesEachInstanceAndTheDefaultOneByServerOnly()
	{
		byte[] text = Encoding.ASCII.GetBytes("ServerName;SRV01;InstanceName;MSSQLSERVER;IsClustered;No;Version;10.0;tcp;1433;;ServerName;SRV01;InstanceName;SQLEXPRESS;IsClustered;No;Version;10.0;;");
		var answer = new byte[text.Length + 3];
		answer[0] = 0x05;
		text.CopyTo(answer, 3);
		Assert.Equal(new[] { "SRV01", @"SRV01\SQLEXPRESS" }, SqlBrowser.ParseResponse(answer).ToArray());
	}
}
