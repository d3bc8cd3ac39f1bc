/*
 * Turns raw values into localized display text: byte counts, page counts, schedule strings,
 * severity names, peer status names and job status bit flags all map onto entries in the
 * application's resource strings. Most helpers are pure functions of their arguments.
 * GetJobStatusToolTip is the exception: in the error case it reads job and printer status through
 * DataManager. The two job status methods test the flags in the same fixed priority order, so the
 * label and the tooltip for one row always describe the same state.
 */
namespace Maestro.Application
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Formatting helpers for this application.
    /// </summary>
    public static class Formatting
    {
        /// <summary>
        /// Format the file size into a user readable string.
        /// </summary>
        /// <param name="fileSize">File size in bytes.</param>
        /// <returns>File size user formatted.</returns>
        public static string FileSize(uint fileSize)
        {
            // Formatting takes two passes: a numeric format item such as "{0:N2}" is first placed
            // into the resource template to build spec, then spec formats size. For example, 1536
            // bytes becomes 1.5 KB; that is under 10, so N2 gives "1.50". 15360 bytes becomes 15
            // KB and gets N1, giving "15.0".
            double size = (double)fileSize;
            string spec;

            // Values under 10 in a unit get two decimals and larger values get one, so the number
            // of significant digits shown stays roughly even.
            if (size < 1024)
            {
                spec = string.Format(Maestro.Application.Properties.Resources.fileSizeBytes, "{0:N0}");
            }
            else if (size < 1024 * 1024)
            {
                size = size / 1024;
                if (size < 10)
                {
                    spec = string.Format(Maestro.Application.Properties.Resources.fileSizeKB, "{0:N2}");
                }
                else
                {
                    spec = string.Format(Maestro.Application.Properties.Resources.fileSizeKB, "{0:N1}");
                }
            }
            else if (size < 1024 * 1024 * 1024)
            {
                size = size / (1024 * 1024);
                if (size < 10)
                {
                    spec = string.Format(Maestro.Application.Properties.Resources.fileSizeMB, "{0:N2}");
                }
                else
                {
                    spec = string.Format(Maestro.Application.Properties.Resources.fileSizeMB, "{0:N1}");
                }
            }
            else
            {
                // A uint tops out at 4294967295 bytes, just under 4 GB, so this branch always
                // takes the N2 format; the largest value rounds to "4.00".
                size = size / (1024 * 1024 * 1024);
                if (size < 10)
                {
                    spec = string.Format(Maestro.Application.Properties.Resources.fileSizeGB, "{0:N2}");
                }
                else
                {
                    spec = string.Format(Maestro.Application.Properties.Resources.fileSizeGB, "{0:N1}");
                }
            }

            return (string.Format(spec, size));
        }

        /// <summary>
        /// Format the number of pages printed in relation to the number of total pages to be printed.
        /// </summary>
        /// <param name="totalPages">Total pages.</param>
        /// <param name="pagesPrinted">Number of pages printed so far.</param>
        /// <returns>Formatted string of pages printed.</returns>
        public static string PagesPrinted(uint totalPages, uint pagesPrinted)
        {
            // With nothing printed yet only the total is shown; with 3 of 1234 pages done the
            // result is "3/1,234", using the current culture's digit grouping.
            if (pagesPrinted > 0)
            {
                return (string.Format("{0:N0}/{1:N0}", pagesPrinted, totalPages));
            }

            return (string.Format("{0:N0}", totalPages));
        }

        /// <summary>
        /// Formats the schedule into a user readable string.
        /// </summary>
        /// <param name="startTime">Job schedule start time.</param>
        /// <param name="untilTime">Job schedule end time.</param>
        /// <returns>Schedule that is user formatted.</returns>
        public static string Schedule(string startTime, string untilTime)
        {
            try
            {
                // A restriction is shown only when both times are present, both parse, and they
                // differ. Equal or missing times count as unrestricted, and any value that
                // DateTime.Parse rejects under the current culture yields an empty string.
                if (!string.IsNullOrEmpty(startTime) && !string.IsNullOrEmpty(untilTime))
                {
                    DateTime startDateTime = DateTime.Parse(startTime);
                    DateTime untilDateTime = DateTime.Parse(untilTime);

                    if (startDateTime != untilDateTime)
                    {
                        return (string.Format(Maestro.Application.Properties.Resources.scheduleRestricted, startDateTime, untilDateTime));
                    }
                }
            }
            catch (Exception)
            {
                return ("");
            }

            return (Maestro.Application.Properties.Resources.scheduleUnrestricted);
        }

        /// <summary>
        /// Format the event severity.
        /// </summary>
        /// <param name="severity">Event severity.</param>
        /// <returns>Event severity formatted.</returns>
        public static string Severity(string severity)
        {
            // The comparison is exact and case-sensitive; "error", null, or any other text falls
            // through to Information.
            if (severity == "Error")
            {
                return (Maestro.Application.Properties.Resources.severityError);
            }
            else if (severity == "Warning")
            {
                return (Maestro.Application.Properties.Resources.severityWarning);
            }
            else
            {
                return (Maestro.Application.Properties.Resources.severityInformation);
            }
        }

        /// <summary>
        /// Formats a yes/no string.
        /// </summary>
        /// <param name="value">Yes/No?</param>
        /// <returns>String yes/no</returns>
        public static string YesNo(bool value)
        {
            if (value)
            {
                return (Maestro.Application.Properties.Resources._Yes);
            }

            return (Maestro.Application.Properties.Resources._No);
        }

        /// <summary>
        /// Return a peer status string that can be shown to the user.
        /// </summary>
        /// <param name="peerStatusString">
        ///     PeerStatus flags string value. See <see cref="PeerStatus"/>.
        /// </param>
        /// <returns>
        ///     Localized string that represents the specified peer status.
        /// </returns>
        public static string GetDisplayedPeerStatus(string peerStatusString)
        {
            string displayedPeerStatus = "";
            try
            {
                // Enum.Parse accepts either a member name or a numeric string. Values that match
                // no single case below, such as combined flags or unnamed numbers, reach the
                // default branch and are shown as the raw input. Null or unparseable text throws,
                // and the method then returns the empty string it started with.
                PeerStatus peerStatus = (PeerStatus)Enum.Parse(typeof(PeerStatus), peerStatusString);
                switch (peerStatus)
                {
                    case PeerStatus.Unknown:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.unknown;
                        break;
                    case PeerStatus.ComputerOffline:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.computerOffline;
                        break;
                    case PeerStatus.ServiceRunning:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.serviceRunning;
                        break;
                    case PeerStatus.ServiceStopped:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.serviceStopped;
                        break;
                    case PeerStatus.ServiceStopping:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.serviceStopping;
                        break;
                    case PeerStatus.ServiceStarting:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.serviceStarting;
                        break;
                    case PeerStatus.ServicePaused:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.servicePaused;
                        break;
                    case PeerStatus.ServiceIncompatible:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.serviceIncompatible;
                        break;
                    case PeerStatus.ServiceUnavailable:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.serviceUnavailable;
                        break;
                    case PeerStatus.ServiceNotInstalled:
                        displayedPeerStatus = Maestro.Application.Properties.Resources.serviceNotInstalled;
                        break;
                    // An unmapped value is shown exactly as it was passed in, not localized.
                    default:
                        displayedPeerStatus = peerStatusString;
                        break;
                }
            }
            catch (Exception e)
            {
                // The error is written only when the shared trace switch allows errors; in every
                // case the empty string is returned.
                if (TraceControl.TraceLevelSwitch.TraceError)
                {
                    Trace.TraceError("Formatting.GetDisplayedPeerStatus   Exception Message: {0}\n", e.Message);
                }
            }

            return displayedPeerStatus;
        }

        /// <summary>
        /// Gets the text string from the job status.
        /// </summary>
        /// <param name="statusFlags">The status flags.</param>
        /// <returns>Text string corresponding to the status flags.</returns>
        public static string GetJobStatusText(uint statusFlags)
        {
            // The first set bit in this order decides the text, so Cancelled wins over everything
            // and Verified over Sent. For example, Error|Paused shows Error. A value with none of
            // the tested bits, including 0, shows Queued.
            if ((statusFlags & (uint)JobStatusFlags.Cancelled) != 0)
            {
                return Maestro.Application.Properties.Resources._Cancelled;
            }

            if ((statusFlags & (uint)JobStatusFlags.Verified) != 0)
            {
                return Maestro.Application.Properties.Resources.jobSentPrintingVerified;
            }

            if ((statusFlags & (uint)JobStatusFlags.Sent) != 0)
            {
                return Maestro.Application.Properties.Resources._Sent;
            }

            if ((statusFlags & (uint)JobStatusFlags.Error) != 0)
            {
                return Maestro.Application.Properties.Resources._Error;
            }

            if ((statusFlags & (uint)JobStatusFlags.Paused) != 0)
            {
                return Maestro.Application.Properties.Resources._Paused;
            }

            if ((statusFlags & (uint)JobStatusFlags.Spooling) != 0)
            {
                return Maestro.Application.Properties.Resources._Spooling;
            }

            if ((statusFlags & (uint)JobStatusFlags.Sending) != 0)
            {
                return Maestro.Application.Properties.Resources._Sending;
            }

            if ((statusFlags & (uint)JobStatusFlags.Restarted) != 0)
            {
                return Maestro.Application.Properties.Resources._Restarting;
            }

            return Maestro.Application.Properties.Resources._Queued;
        }

        /// <summary>
        /// Gets a preformatted localized string for the status row, suitable for a tooltip.
        /// </summary>
        /// <param name="statusRow">Status row.</param>
        /// <returns>A localized string.</returns>
        public static string GetJobStatusToolTip(NetworkDataSet.JobStatusRow statusRow)
        {
            // Checks the same flags in the same priority order as GetJobStatusText, so a row's
            // tooltip matches its status text.
            uint statusFlags = statusRow.StatusFlags;

            if ((statusFlags & (uint)JobStatusFlags.Cancelled) != 0)
            {
                return Maestro.Application.Properties.Resources.jobTooltipCancelled;
            }

            if ((statusFlags & (uint)JobStatusFlags.Verified) != 0)
            {
                return Maestro.Application.Properties.Resources.jobTooltipVerified;
            }

            if ((statusFlags & (uint)JobStatusFlags.Sent) != 0)
            {
                return Maestro.Application.Properties.Resources.jobTooltipSent;
            }

            if ((statusFlags & (uint)JobStatusFlags.Error) != 0)
            {
                string toolTip = "";

                // See if we have a failure message we can add.
                //
                DataManager dataManager = DataManager.Instance;
                // The error tooltip stays empty unless the job exists, its printer has a status
                // row, and that row has its Error flag set. Only then does it become the localized
                // "Error" followed by ": " and the printer's status text.
                NetworkDataSet.JobsRow jobsRow = dataManager.FindJob(statusRow.JobGuid);
                if (jobsRow != null)
                {
                    NetworkDataSet.PrinterStatusRow printerStatusRow = dataManager.FindPrinterStatus(jobsRow.PrinterGuid);
                    if (printerStatusRow != null)
                    {
                        // Check if there is a status message.
                        //
                        if (printerStatusRow.Error)
                        {
                            toolTip = Maestro.Application.Properties.Resources._Error + ": " + printerStatusRow.Status;
                        }
                    }
                }

                return toolTip;
            }

            if ((statusFlags & (uint)JobStatusFlags.Paused) != 0)
            {
                return Maestro.Application.Properties.Resources.jobTooltipPaused;
            }

            if ((statusFlags & (uint)JobStatusFlags.Spooling) != 0)
            {
                return Maestro.Application.Properties.Resources.jobTooltipSpooling;
            }

            if ((statusFlags & (uint)JobStatusFlags.Sending) != 0)
            {
                return Maestro.Application.Properties.Resources.jobTooltipSending;
            }

            if ((statusFlags & (uint)JobStatusFlags.Restarted) != 0)
            {
                return Maestro.Application.Properties.Resources.jobTooltipRestarted;
            }

            return Maestro.Application.Properties.Resources.jobTooltipQueued;
        }
    }
}
