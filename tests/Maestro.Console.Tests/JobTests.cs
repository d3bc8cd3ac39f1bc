using System.Collections.Generic;
using System.Windows.Forms;
using Maestro.Application;
using Xunit;
using Actions = Maestro.Application.Jobs.Actions;

namespace Maestro.Console.Tests
{
	[Collection("Console")]
	public class JobTests
	{
		readonly ConsoleFixture _console;

		public JobTests(ConsoleFixture console)
		{
			_console = console;
		}

		string JobGuid(string document)
		{
			foreach (NetworkDataSet.JobsRow job in _console.Data.Jobs)
			{
				if (job.DocumentName == document)
					return job.JobGuid;
			}
			return null;
		}

		uint Flags(string jobGuid)
		{
			NetworkDataSet.JobStatusRow status = _console.Data.FindJobStatus(jobGuid);
			return status == null ? 0 : status.StatusFlags;
		}

		/// <summary>
		/// Pause, resume, restart and cancel reach the spooler; the cancelled job leaves the active
		/// jobs for the recent jobs, which Clear empties.
		/// </summary>
		[Fact]
		public void JobActionsReachTheServiceAndFinishedJobsMoveToRecentJobs()
		{
			ConsoleFixture.WaitFor(() => JobGuid("Pallet 17") != null, "the job is not listed");
			string guid = JobGuid("Pallet 17");
			List<string> jobs = new List<string> { guid };

			_console.Run(delegate { Actions.PauseJob(jobs); });
			ConsoleFixture.WaitFor(() => (Flags(guid) & (uint)JobStatusFlags.Paused) != 0, "not paused");
			_console.Run(delegate { Actions.ResumeJob(jobs); });
			ConsoleFixture.WaitFor(() => (Flags(guid) & (uint)JobStatusFlags.Paused) == 0, "not resumed");
			_console.Run(delegate { Actions.RestartJob(jobs); });
			ConsoleFixture.WaitFor(() => (Flags(guid) & (uint)JobStatusFlags.Restarted) != 0, "not restarted");

			_console.AnswerMessage(DialogResult.Yes);
			_console.Run(delegate { Actions.CancelJob(jobs); });
			ConsoleFixture.WaitFor(() => _console.Data.FindJob(guid) == null, "the cancelled job is still active");
			ConsoleFixture.WaitFor(() => _console.Get(() => _console.Window.RecentJobsPane.RowCount) >= 1, "the job is not among the recent jobs");

			_console.Run(delegate { ConsoleFixture.Field<ToolStripMenuItem>(_console.Window.RecentJobsPane, "jobMenu_ClearJobs").PerformClick(); });
			Assert.Equal(0, _console.Get(() => _console.Window.RecentJobsPane.RowCount));
		}
	}
}
