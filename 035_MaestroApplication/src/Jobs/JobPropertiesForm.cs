using System;
using System.Collections.Generic;
using Maestro.Application.Controls;
using Maestro.Application.Properties;

namespace Maestro.Application.Jobs
{
    /// <summary>
    /// The properties of the selected jobs (copies of their Jobs and JobStatus rows).
    /// </summary>
    public class JobPropertiesForm : PropertyListForm
    {
        public JobPropertiesForm() : base(Resources.jobPropertiesMultipleValues)
        {
            Text = Resources.jobPropertiesTitle;
        }

        public NetworkDataSet Jobs
        {
            set
            {
                ClearProperties();
                AddProperty(Resources._Name, Values(value.Jobs, "DocumentName"));
                AddProperty(Resources._Status, StatusTexts(value));
                AddProperty(Resources._Printer, Values(value.Jobs, "PrinterName"));
                AddProperty(Resources._Computer, Values(value.Jobs, "ComputerName"));
                AddProperty(Resources._Owner, Values(value.Jobs, "UserName"));
                AddProperty(Resources._Client, Values(value.Jobs, "MachineName"));
                AddProperty(Resources._Submitted, Values(value.Jobs, "SubmittedTime"));
                AddProperty(Resources._Pages, Values(value.JobStatus, "PagesTotal"));
                AddProperty(Resources._Size, Values(value.JobStatus, "Size"));
                AddProperty(Resources._Priority, Values(value.Jobs, "SchedulePriority"));
                AddProperty(Resources._DataType, Values(value.Jobs, "DataType"));
                AddProperty(Resources._PrintProcessor, Values(value.Jobs, "PrintProcessor"));
            }
        }

        private static IEnumerable<string> StatusTexts(NetworkDataSet jobs)
        {
            foreach (NetworkDataSet.JobStatusRow row in jobs.JobStatus)
                yield return Formatting.GetJobStatusText(row.StatusFlags);
        }
    }
}
