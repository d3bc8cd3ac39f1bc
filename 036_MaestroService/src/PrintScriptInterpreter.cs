/*
 * Runs print-management scripts by mapping script commands onto printer and print-job operations,
 * and turns each failure into an XML exception record. Commands come in open/close pairs. A
 * "Printer" command opens a queue and pushes it on printerStack, and a "Job" command finds a job
 * on that printer and pushes it on jobStack. The matching "/Printer" and "/Job" commands pop them,
 * so every other handler acts on whatever is on top of those stacks. Handlers read input from
 * command attributes or command.Data.Text and write results to command.Output. When a handler
 * fails, LogException works out from the command name and the enclosing commands whether the
 * failure concerns the computer, a printer or a job. It writes an XML description of that context,
 * has the event router wrap it with a matching event index, and adds the result to the Exceptions
 * list.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Maestro.Library.Scripting.Interpreter;
using DriverInteropLibrary;
using DriverAutomationLibrary;
using Printer = DriverInteropLibrary.Printer;
using PrinterCommand = DriverInteropLibrary.PrinterCommand;
using EventSystem;
using System.Runtime.InteropServices;

namespace Maestro.Service
{
    /// <summary>
    /// An instance keeps its open printers, open jobs and logged exceptions between commands. No
    /// member of this class resets them, so they build up over every command the instance handles.
    /// </summary>
    public class PrintScriptInterpreter : XScriptInterpreter
    {
        // event indices used when raising exception events
        private const int ComputerExceptionEvent = 90;
        /// <summary>
        /// LogException starts from ComputerExceptionEvent and replaces it with one of these by the
        /// command's type and, for jobs, by the second part of the command name. The chosen number
        /// is passed unchanged to GenerateExceptionXml.
        /// </summary>
        private const int EditingPrinterExceptionEvent = 127;
        private const int PrinterExceptionEvent = 190;
        private const int PausingJobExceptionEvent = 211;
        private const int CancelingJobExceptionEvent = 212;
        private const int RestartingJobExceptionEvent = 213;
        private const int ResumingJobExceptionEvent = 214;
        private const int JobExceptionEvent = 290;

        /// <summary>
        /// The top of this stack is CurrentPrinter. Nested Printer blocks push further printers,
        /// and closing the inner block makes the outer printer current again.
        /// </summary>
        private Stack<Printer> printerStack;
        /// <summary>
        /// The top of this stack is CurrentJob. Entries are jobs found on whichever printer was
        /// current when the Job command ran, and they are popped without any close call.
        /// </summary>
        private Stack<DriverInteropLibrary.Job> jobStack;        

        //when a printer fails to open, keep track of it so we can generate an exception
        private string _mostRecentAttemptedOpenPrinter;

        // list of exceptions encountered
        private List<string> _exceptions = new List<string>();

        public PrintScriptInterpreter()
        {
            // Both stacks are created before RegisterHandlers is called, and the handlers below
            // read them.
            printerStack = new Stack<Printer>();
            jobStack = new Stack<DriverInteropLibrary.Job>();

            // Hands this class's type to the base class so the CommandAttribute-tagged handlers
            // below are registered for this interpreter.
            RegisterHandlers(typeof(PrintScriptInterpreter));
        }

        /// <summary>
        /// whether or not an exceptions were encountered
        /// </summary>
        public bool HasExceptions()
        {
            // True once LogException has run on this instance, since that is the only place
            // entries are added.
            return _exceptions.Count > 0;
        }

        /// <summary>
        /// list of exceptions encountered
        /// </summary>
        public List<string> Exceptions
        {
            get 
            {
                // Returns the live list, not a copy, so a caller that changes it also changes what
                // HasExceptions reports.
                return _exceptions;
            }
        }

        /// <summary>
        /// log an exception during the execution of one of the print scripts
        /// </summary>
        /// <param name="exception">an exception to log</param>
        /// <param name="command">the command that was being handled when the exception occurred</param>
        public override void LogException(Exception exception, Command command)
        {
            // The base class logs first. Everything after this builds the extra XML record kept by
            // this interpreter.
            base.LogException(exception, command);

            // extract just the name of the command
            String commandName = command.Name.Trim('/');

            // Example: "/Job.Pause" is trimmed to "Job.Pause" and split into ["Job", "Pause"],
            // giving commandType Job and jobCommand Pause. "/Printer.Name.Set" gives commandType
            // Printer.
            String[] parts = commandName.Split('.');
            // Anything not traced to a printer or job below stays a computer-level exception with
            // ComputerExceptionEvent.
            String commandType = "Computer";
            int riseEventExceptionIndex = ComputerExceptionEvent;

            String jobCommand = null;

            if (parts.Length >= 1)
            {
                if (parts[0] == "Printer")
                {
                    commandType = "Printer";
                }
                else if (parts[0] == "Job")
                {
                    commandType = "Job";

                    if (parts.Length > 1)
                    {
                        jobCommand = parts[1];
                    }
                }
                else
                {
                    // if type not matched, scan the command stack
                    // stack is in reverse order which means the deeper we go into the stack
                    // the more general the commands
                    foreach (Command c in CommandStack)
                    {
                        // Reached for commands whose own name starts with neither Printer nor Job,
                        // such as "/PaperAvailable.Get" inside a Printer block. The first
                        // enclosing Job, Printer or Computer command decides the type. jobCommand
                        // stays null on this path, so a job here gets the general
                        // JobExceptionEvent.
                        string name = c.Name.Trim('/');
                        if (name == "Job")
                        {
                            commandType = "Job";
                            break;
                        }
                        else if (name == "Printer")
                        {
                            commandType = "Printer";
                            break;
                        }
                        else if (name == "Computer")
                        {
                            commandType = "Computer";
                            break;
                        }
                    }
                }
            }

            // create our simple exception XML
            MemoryStream ms = new MemoryStream();
            // The XML is written to an in-memory buffer, and only its bytes leave this method,
            // handed to GenerateExceptionXml below.
            XmlWriter xw = XmlWriter.Create(ms);

            xw.WriteStartElement("Exception");

            xw.WriteStartElement("Command");

            // output name without leading slash
            xw.WriteAttributeString("Error", exception.Message);
            // Name is the trimmed command name, such as "Printer.Name.Set" for
            // "/Printer.Name.Set".
            xw.WriteAttributeString("Name", commandName);
            
            xw.WriteEndElement();
            
            xw.WriteStartElement("Computer");
            xw.WriteAttributeString("Name", MaestroService.LocalHostUpperInvariant);
            xw.WriteAttributeString("GUID", MaestroService.ComputerGuid);
            xw.WriteAttributeString("IPAddress", MaestroService.ComputerIpAddress);

            // A new PrintServerClass supplies the domain or workgroup details and the description
            // for the Computer element.
            PrintServer printServer = new DriverAutomation.PrintServerClass();
            // When NetworkDomain is non-empty, the Domain, DNSName and DNSDomain attributes are
            // written. When it is empty, only Workgroup is written.
            if (printServer.NetworkDomain.Length > 0)
            {
                xw.WriteAttributeString("Domain", printServer.NetworkDomain);
                xw.WriteAttributeString("DNSName", printServer.DNSName);
                xw.WriteAttributeString("DNSDomain", printServer.DNSDomain);
            }
            else
            {
                xw.WriteAttributeString("Workgroup", printServer.NetworkWorkgroup);
            }
            xw.WriteAttributeString("Comment", printServer.Description);

            xw.WriteEndElement();
            
            // Both printer and job failures get a Printer element, because JobOpen finds its job
            // through the current printer.
            if (commandType == "Printer" || commandType == "Job")
            {
                xw.WriteStartElement("Printer");
                
                String printerName = "";
                // With a printer open, its details are read again through a new Printer object
                // built from its name. With none open, the failure is treated as happening while
                // opening one.
                if (CurrentPrinter != null)
                {
                    printerName = CurrentPrinter.Name;

                    xw.WriteAttributeString("Name", printerName);

                    try
                    {
                        // Any failure reading these details is traced and swallowed, so the Name
                        // attribute already written and the rest of the record are still produced.
                        Printer pr = new Printer(printerName);
                    
                        xw.WriteAttributeString("Port", pr.PortName);
                        xw.WriteAttributeString("Status", GetPrinterStatusString(pr.Status));
                        xw.WriteAttributeString("Location", pr.Location);
                        xw.WriteAttributeString("Comment", pr.Comment);
                        xw.WriteAttributeString("Priority", pr.Priority.ToString());
                    }
                    catch (Exception exc)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("PrintScriptInterpreter.LogException   Error while logging printer information.  Exception message:{0}\n", exc.Message);
                        }

                    }

                    // A printer command with an open printer uses PrinterExceptionEvent. A job
                    // command keeps its current index here and gets its own below.
                    if (commandType == "Printer")
                    {
                        riseEventExceptionIndex = PrinterExceptionEvent;
                    }
                }
                else
                {
                    // This covers a failed PrinterOpen, where the name was stored before Open ran
                    // but nothing was pushed. The field is never cleared, so the last name tried
                    // is reported. An empty name is written if no open was ever tried.
                    if (_mostRecentAttemptedOpenPrinter != null)
                    {
                        printerName = _mostRecentAttemptedOpenPrinter;   
                    }
                    
                    xw.WriteAttributeString("Name", printerName);
                    if (commandType == "Printer")
                    {
                        riseEventExceptionIndex = EditingPrinterExceptionEvent;
                    }
                }
                
                xw.WriteEndElement();

                // The job type overrides whatever printer index was chosen above. Pause, Cancel,
                // Restart and Resume each get their own index, and any other job command, such as
                // "Job.Priority.Set", keeps JobExceptionEvent.
                if (commandType == "Job")
                {
                    riseEventExceptionIndex = JobExceptionEvent;

                    if (jobCommand != null)
                    {
                        if (jobCommand == "Pause")
                        {
                            riseEventExceptionIndex = PausingJobExceptionEvent;
                        }
                        else if (jobCommand == "Cancel")
                        {
                            riseEventExceptionIndex = CancelingJobExceptionEvent;
                        }
                        else if (jobCommand == "Restart")
                        {
                            riseEventExceptionIndex = RestartingJobExceptionEvent;
                        }
                        else if (jobCommand == "Resume")
                        {
                            riseEventExceptionIndex = ResumingJobExceptionEvent;
                        }
                    }
                    
                    xw.WriteStartElement("Job");
                    // CurrentJob peeks the stack and throws when it is empty, so the ID is written
                    // only when a job is open. A failed JobOpen pushes nothing, so the ID is left
                    // out.
                    if (jobStack.Count > 0)
                    {
                        xw.WriteAttributeString("ID", CurrentJob.ID.ToString());
                    }

                    String jobName = null;
                    try
                    {
                        // This is inside a try for the same reason: with no job open, Peek throws
                        // and the placeholder "%JobName%" is written instead.
                        jobName = CurrentJob.Name;
                    }
                    catch (Exception)
                    {
                        jobName = "%JobName%";
                    }
                    
                    xw.WriteAttributeString("Name", jobName);

                    // printerName here holds the open printer's name, set above.
                    if (CurrentPrinter != null)
                    {
                        // A separate PrintJob COM object is initialised for the same printer and
                        // job ID to read status text and submitted time. Failures, including an
                        // empty job stack, are traced and the remaining attributes are skipped.
                        PrintJob job = new DriverAutomation.PrintJobClass();

                        try
                        {
                            job.Initialize(printerName, (int)CurrentJob.ID);

                            xw.WriteAttributeString("TotalPages", CurrentJob.TotalPages.ToString());
                            xw.WriteAttributeString("PagesPrinted", CurrentJob.PagesPrinted.ToString());
                            xw.WriteAttributeString("Size", CurrentJob.Size.ToString());
                            xw.WriteAttributeString("MachineName", MaestroService.LocalHostUpperInvariant);
                            xw.WriteAttributeString("Status", job.Status.Text);
                            xw.WriteAttributeString("SubmittedTime", job.SubmittedTime.ToString());
                            xw.WriteAttributeString("User", CurrentJob.NotifyUser);
                        }
                        catch (Exception exc)
                        {
                            if (MaestroService.TraceLevelSwitch.TraceError)
                            {
                                Trace.TraceError("PrintScriptInterpreter.LogException   Error while logging job information.  Exception message:{0}\n", exc.Message);
                            }

                        }
                        finally
                        {
                            // Releases the COM object whether or not initialisation succeeded.
                            Marshal.FinalReleaseComObject(job);
                        }
                    }

                    xw.WriteEndElement();
                }
            }

            
            // Closes the root Exception element.
            xw.WriteEndElement();

            // Closing the writer flushes buffered XML into ms before ms.ToArray reads it. Without
            // this, the byte array could be empty or cut short.
            xw.Close();

            // The event router turns the chosen index and the XML bytes into the string that is
            // stored. This string, not the raw XML, is what Exceptions returns.
            string xml = MaestroService.globalEventRouter.GenerateExceptionXml(riseEventExceptionIndex, ms.ToArray());

            _exceptions.Add(xml);

            ms.Close();
        }

        /// <summary>
        /// Matches the status exactly against the listed values. A value equal to none of these
        /// cases, such as two flags combined, yields String.Empty, which LogException then writes
        /// as the Status attribute.
        /// </summary>
        private string GetPrinterStatusString(PrinterStatusFlags status)
        {
            string statusString = String.Empty;

            switch (status)
            {
                case PrinterStatusFlags.Paused:
                    statusString = "Paused";
                    break;
                case PrinterStatusFlags.PendingDeletion:
                    statusString = "PendingDeletion";
                    break;
                case PrinterStatusFlags.PaperJam:
                    statusString = "PaperJam";
                    break;
                case PrinterStatusFlags.PaperOut:
                    statusString = "PaperOut";
                    break;
                case PrinterStatusFlags.ManualFeed:
                    statusString = "ManualFeed";
                    break;
                case PrinterStatusFlags.PaperProblem:
                    statusString = "PaperProblem";
                    break;
                case PrinterStatusFlags.Offline:
                    statusString = "Offline";
                    break;
                case PrinterStatusFlags.IOActive:
                    statusString = "IOActive";
                    break;
                case PrinterStatusFlags.Busy:
                    statusString = "Busy";
                    break;
                case PrinterStatusFlags.Printing:
                    statusString = "Printing";
                    break;
                case PrinterStatusFlags.OutputBinFull:
                    statusString = "OutputBinFull";
                    break;
                case PrinterStatusFlags.NotAvailable:
                    statusString = "NotAvailable";
                    break;
                case PrinterStatusFlags.Waiting:
                    statusString = "Waiting";
                    break;
                case PrinterStatusFlags.Processing:
                    statusString = "Processing";
                    break;
                case PrinterStatusFlags.Initializing:
                    statusString = "Initializing";
                    break;
                case PrinterStatusFlags.WarmingUp:
                    statusString = "WarmingUp";
                    break;
                case PrinterStatusFlags.TonerLow:
                    statusString = "TonerLow";
                    break;
                case PrinterStatusFlags.NoToner:
                    statusString = "NoToner";
                    break;
                case PrinterStatusFlags.PagePunt:
                    statusString = "PagePunt";
                    break;
                case PrinterStatusFlags.UserIntervention:
                    statusString = "UserIntervention";
                    break;
                case PrinterStatusFlags.OutOfMemory:
                    statusString = "OutOfMemory";
                    break;
                case PrinterStatusFlags.DoorOpen:
                    statusString = "DoorOpen";
                    break;
                case PrinterStatusFlags.ServerUnknown:
                    statusString = "ServerUnknown";
                    break;
                case PrinterStatusFlags.PowerSave:
                    statusString = "PowerSave";
                    break;
            }

            return statusString;
        }

        #region convenience properties

        /// <summary>
        /// virtual printer that should be at the top of the stack
        /// </summary>
        private Printer CurrentPrinter
        {
            // Returns null rather than throwing when no printer is open, so LogException can test
            // it. Handlers that dereference it fail with a NullReferenceException outside a
            // Printer block.
            get
            {
                if (printerStack.Count > 0)
                {
                    return printerStack.Peek();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// virtual job that should be at the top of the stack
        /// </summary>
        private DriverInteropLibrary.Job CurrentJob
        {
            get
            {
                // Unlike CurrentPrinter, this does not check for an empty stack. Stack.Peek throws
                // InvalidOperationException when no job is open, and LogException catches that
                // where it reads the job name and details.
                return jobStack.Peek();
            }
        }

        #endregion



        #region printer commands

        
        /// <summary>
        /// basic open of a printer
        /// this navigates the print scripting interpreter over to a virtual printer to change settings
        /// the printer should already exist as a queue on the system
        /// </summary>
        [CommandAttribute("Printer")]
        public void PrinterOpen(Command command)
        {
            // The name is read from the command's "name" attribute and converted to a printer path
            // before opening.
            string printerName = command.Attributes["name"];

            // Stored before the open so that, if PrinterPath or Open throws, LogException can
            // still name the printer even though nothing was pushed.
            _mostRecentAttemptedOpenPrinter = printerName;

            // use this call to parse a string into a printer path
            string virtualPrinter = PrinterUtility.PrinterPath(printerName);
            
            Printer p = new Printer();
            p.Open(virtualPrinter);
            // Pushed only after Open returns, so a printer that fails to open never becomes
            // CurrentPrinter.
            printerStack.Push(p);
        }

        /// <summary>
        /// basic close method
        /// </summary>
        [CommandAttribute("/Printer")]
        public void PrinterClose(Command command)
        {
            // Pops the most recently opened printer and closes it, making any outer printer
            // current again. With no printer open, Pop throws InvalidOperationException.
            Printer p = printerStack.Pop();
            p.Close();
        }

        /// <summary>
        /// pause the printer/spooler
        /// </summary>
        [CommandAttribute("/Printer.Pause")]
        public void PrinterPause(Command command)
        {
            // Acts on the top printer only. Like the other printer handlers, it needs an enclosing
            // Printer block.
            CurrentPrinter.Pause();
        }

        /// <summary>
        /// unpause the printer/spooler
        /// </summary>
        [CommandAttribute("/Printer.Resume")]
        public void PrinterResume(Command command)
        {
            CurrentPrinter.Resume();
        }

        /// <summary>
        /// clear all print jobs from the spooler
        /// </summary>
        [CommandAttribute("/Printer.Purge")]
        public void PrinterPurge(Command command)
        {
            CurrentPrinter.Purge();
        }

        /// <summary>
        /// delete the print queue
        /// </summary>
        [CommandAttribute("/Printer.Delete")]
        public void PrinterDelete(Command command)
        {
            CurrentPrinter.Delete();
        }

        /// <summary>
        /// get the queue name
        /// </summary>
        [CommandAttribute("/Printer.Name.Get")]
        public void PrinterNameGet(Command command)
        {
            // Get handlers return their value through command.Output, and Set handlers take theirs
            // from command.Data.Text.
            command.Output = CurrentPrinter.Name;
        }

        /// <summary>
        /// set the queue name
        /// will rename the queue
        /// </summary>
        [CommandAttribute("/Printer.Name.Set")]
        public void PrinterNameSet(Command command)
        {
            CurrentPrinter.Name = command.Data.Text;
        }

        /// <summary>
        /// get the comment
        /// </summary>
        [CommandAttribute("/Printer.Comment.Get")]
        public void PrinterCommentGet(Command command)
        {
            command.Output = CurrentPrinter.Comment;
        }

        /// <summary>
        /// set the comment
        /// </summary>
        [CommandAttribute("/Printer.Comment.Set")]
        public void PrinterCommentSet(Command command)
        {
            CurrentPrinter.Comment = command.Data.Text;
        }

        /// <summary>
        /// get the location
        /// </summary>
        [CommandAttribute("/Printer.Location.Get")]
        public void PrinterLocationGet(Command command)
        {
            command.Output = CurrentPrinter.Location;
        }

        /// <summary>
        /// set the location
        /// </summary>
        [CommandAttribute("/Printer.Location.Set")]
        public void PrinterLocationSet(Command command)
        {
            CurrentPrinter.Location = command.Data.Text;
        }

        /// <summary>
        /// get the port name
        /// </summary>
        [CommandAttribute("/Printer.PortName.Get")]
        public void PrinterPortNameGet(Command command)
        {
            command.Output = CurrentPrinter.PortName;
        }

        /// <summary>
        /// set the port name
        /// </summary>
        [CommandAttribute("/Printer.PortName.Set")]
        public void PrinterPortNameSet(Command command)
        {
            CurrentPrinter.PortName = command.Data.Text;
        }

        /// <summary>
        /// get share name ..only make sense in the context of a local queue
        /// </summary>
        [CommandAttribute("/Printer.ShareName.Get")]
        public void PrinterShareNameGet(Command command)
        {
            command.Output = CurrentPrinter.ShareName;
        }

        /// <summary>
        /// set share name .. only make sense in the context of a local queue
        /// </summary>
        [CommandAttribute("/Printer.ShareName.Set")]
        public void PrinterShareNameSet(Command command)
        {
            CurrentPrinter.ShareName = command.Data.Text;
        }

        /// <summary>
        /// get the queue's priority
        /// </summary>
        [CommandAttribute("/Printer.Priority.Get")]
        public void PrinterPriorityGet(Command command)
        {
            // Written as a decimal string, the same form the Set handler below parses.
            command.Output = CurrentPrinter.Priority.ToString();
        }

        /// <summary>
        /// set the queue's priority
        /// </summary>
        [CommandAttribute("/Printer.Priority.Set")]
        public void PrinterPrioritySet(Command command)
        {
            // Convert.ToUInt32 throws FormatException on non-numeric text and OverflowException on
            // negative values or values above 4294967295. Either way the assignment does not
            // happen.
            CurrentPrinter.Priority = Convert.ToUInt32(command.Data.Text);
        }

        /// <summary>
        /// get the queue's daily start time
        /// </summary>
        [CommandAttribute("/Printer.StartTime.Get")]
        public void PrinterStartTimeGet(Command command)
        {
            // The TimeSpan is formatted as hh:mm:ss in UTC, as stored by the Set handler, and is
            // not converted back to local time.
            command.Output = CurrentPrinter.StartTime.ToString();
        }

        /// <summary>
        /// set the queue's daily start time
        /// </summary>
        [CommandAttribute("/Printer.StartTime.Set")]
        public void PrinterStartTimeSet(Command command)
        {
            // Only the UTC time of day is kept. Example: "08:30" parsed on a machine at UTC+2
            // becomes today at 08:30 local, which is 06:30 UTC, so 06:30:00 is stored and the date
            // is dropped.
            CurrentPrinter.StartTime = DateTime.Parse(command.Data.Text).ToUniversalTime().TimeOfDay;
        }

        /// <summary>
        /// get the queue's daily end time
        /// </summary>
        [CommandAttribute("/Printer.UntilTime.Get")]
        public void PrinterUntilTimeGet(Command command)
        {
            command.Output = CurrentPrinter.UntilTime.ToString();
        }

        /// <summary>
        /// set the queue's daily end time.
        /// </summary>
        [CommandAttribute("/Printer.UntilTime.Set")]
        public void PrinterUntilTimeSet(Command command)
        {
            // Uses the same conversion as StartTime: the text is read as local time and stored as
            // the UTC time of day. In a zone ahead of UTC this can wrap; for example, "01:00" at
            // UTC+2 stores 23:00:00.
            CurrentPrinter.UntilTime = DateTime.Parse(command.Data.Text).ToUniversalTime().TimeOfDay;
        }

        /// <summary>
        /// set the attributes of this queue
        /// (PRINTER_ATTRIBUTE_DEFAULT, PRINTER_ATTRIBUTE_DIRECT, PRINTER_ATTRIBUTE_DO_COMPLETE_FIRST,
        /// PRINTER_ATTRIBUTE_ENABLE_BIDI, PRINTER_ATTRIBUTE_ENABLE_DEVQ, PRINTER_ATTRIBUTE_FAX,
        /// PRINTER_ATTRIBUTE_HIDDEN, PRINTER_ATTRIBUTE_KEEPPRINTEDJOBS, PRINTER_ATTRIBUTE_LAN_MANAGER,
        /// PRINTER_ATTRIBUTE_LOCAL, PRINTER_ATTRIBUTE_NETWORK, PRINTER_ATTRIBUTE_NEVER_NOTIFY,
        /// PRINTER_ATTRIBUTE_SHARED)
        /// </summary>
        [CommandAttribute("/Printer.Attributes.Set")]
        public void PrinterAttributesSet(Command command)
        {
            // Enum.Parse accepts one member name or a comma-separated list whose values are
            // combined, and throws ArgumentException on an unknown name. ORing the result in sets
            // those bits and leaves all other attribute bits as they were.
            PrinterAttributes attr = (PrinterAttributes)Enum.Parse(typeof(PrinterAttributes), command.Data.Text);
            CurrentPrinter.Attributes |= attr;
        }

        /// <summary>
        /// clear an attribute
        /// </summary>
        [CommandAttribute("/Printer.Attributes.Clear")]
        public void PrinterAttributesClear(Command command)
        {
            // Parses the same way as Attributes.Set. ANDing with the complement clears only the
            // named bits, so clearing a bit that is not set changes nothing.
            PrinterAttributes attr = (PrinterAttributes)Enum.Parse(typeof(PrinterAttributes), command.Data.Text);
            CurrentPrinter.Attributes &= ~attr;
        }

        /// <summary>
        /// set the Discretionary ACL
        /// </summary>
        [CommandAttribute("/Printer.Security.DACL.Set")]
        public void PrinterSecurityDACLSet(Command command)
        {
            // The ACL text is passed to the Security object as given, with no parsing or checking
            // in this class. The same holds for the SACL, owner and group handlers below.
            CurrentPrinter.Security.DACL = command.Data.Text;
        }

        /// <summary>
        /// get the Discretionary ACL
        /// </summary>
        [CommandAttribute("/Printer.Security.DACL.Get")]
        public void PrinterSecurityDACLGet(Command command)
        {
            command.Output = CurrentPrinter.Security.DACL;
        }

        /// <summary>
        /// set the System ACL
        /// </summary>
        [CommandAttribute("/Printer.Security.SACL.Set")]
        public void PrinterSecuritySACLSet(Command command)
        {
            CurrentPrinter.Security.SACL = command.Data.Text;
        }

        /// <summary>
        /// get the System ACL
        /// </summary>
        [CommandAttribute("/Printer.Security.SACL.Get")]
        public void PrinterSecuritySACLGet(Command command)
        {
            command.Output = CurrentPrinter.Security.SACL;
        }

        /// <summary>
        /// set the owner
        /// </summary>
        [CommandAttribute("/Printer.Security.Owner.Set")]
        public void PrinterSecurityOwnerSet(Command command)
        {
            CurrentPrinter.Security.Owner = command.Data.Text;
        }

        /// <summary>
        /// get the owner
        /// </summary>
        [CommandAttribute("/Printer.Security.Owner.Get")]
        public void PrinterSecurityOwnerGet(Command command)
        {
            command.Output = CurrentPrinter.Security.Owner;
        }

        /// <summary>
        /// set the group
        /// </summary>
        [CommandAttribute("/Printer.Security.Group.Set")]
        public void PrinterSecurityGroupSet(Command command)
        {
            CurrentPrinter.Security.Group = command.Data.Text;
        }

        /// <summary>
        /// get the group
        /// </summary>
        [CommandAttribute("/Printer.Security.Group.Get")]
        public void PrinterSecurityGroupGet(Command command)
        {
            command.Output = CurrentPrinter.Security.Group;
        }

        /// <summary>
        /// Print a test page using the connected printer.
        /// </summary>
        [CommandAttribute("/Printer.TestPage")]
        public void PrinterTestPage(Command command)
        {
            // Goes by queue name rather than by the open Printer object, so the test page goes to
            // the queue with the name CurrentPrinter reports at this moment.
            PrinterUtility.PrintTestPage(CurrentPrinter.Name);
        }

        /// <summary>
        /// execute a simple printer command on the current printer
        /// </summary>
        [CommandAttribute("/Printer.Command")]
        public void PrinterCommand(Command command)
        {
            // The text must name a PrinterCommand member or a comma-separated list of them.
            // Anything else makes Enum.Parse throw ArgumentException before the printer is
            // touched.
            PrinterCommand cmd = (PrinterCommand)Enum.Parse(typeof(PrinterCommand), command.Data.Text);
            CurrentPrinter.ExecuteCommand(cmd);
        }

        /// <summary>
        /// send file to the spooler
        /// </summary>
        [CommandAttribute("/Printer.SendFile")]
        public void PrinterSendFile(Command command)
        {
            string path = command.Data.Text;

            // replace builtin tokens in the data
            string filename = path.Replace("%TRANSFER%", Storage.Directory.Transfer);

            // Example: "%TRANSFER%\report.prn" becomes the transfer directory followed by
            // "\report.prn", and "report.prn" is passed as the second argument. Text without the
            // token is used as given.
            CurrentPrinter.SendFile(filename, Path.GetFileName(filename));
        }


        #endregion


        #region print job commands

        /// <summary>
        /// open a print job of the current printer for editing .. command /Job does the opposite
        /// </summary>
        [CommandAttribute("Job")]
        public void JobOpen(Command command)
        {
            // The id attribute must be a decimal integer. int.Parse throws on anything else,
            // before anything is pushed.
            int id = int.Parse(command.Attributes["id"]);

            // Looks the job up on the current printer, so a Job block must sit inside a Printer
            // block. Whatever FindJob returns is pushed as CurrentJob.
            DriverInteropLibrary.Job job = CurrentPrinter.FindJob(id);
            jobStack.Push(job);
        }

        /// <summary>
        /// this is the other end of Job
        /// </summary>
        [CommandAttribute("/Job")]
        public void JobClose(Command command)
        {
            // Only pops. The job object gets no close call, and the printer below stays open and
            // current.
            jobStack.Pop();
        }

        /// <summary>
        /// pause the job
        /// </summary>
        [CommandAttribute("/Job.Pause")]
        public void JobPause(Command command)
        {
            // Job handlers work on the top job. With no job open, CurrentJob's Peek throws
            // InvalidOperationException.
            CurrentJob.Pause();
        }

        /// <summary>
        /// resume the current job
        /// </summary>
        [CommandAttribute("/Job.Resume")]
        public void JobResume(Command command)
        {
            CurrentJob.Resume();
        }

        /// <summary>
        /// restart the job
        /// </summary>
        [CommandAttribute("/Job.Restart")]
        public void JobRestart(Command command)
        {
            CurrentJob.Restart();
        }

        /// <summary>
        /// delete the job from the queue
        /// </summary>
        [CommandAttribute("/Job.Cancel")]
        public void JobCancel(Command command)
        {
            CurrentJob.Cancel();
        }

        /// <summary>
        /// get the job's priority
        /// </summary>
        [CommandAttribute("/Job.Priority.Get")]
        public void JobPriorityGet(Command command)
        {
            command.Output = CurrentJob.Priority.ToString();
        }

        /// <summary>
        /// set the job's priority
        /// </summary>
        [CommandAttribute("/Job.Priority.Set")]
        public void JobPrioritySet(Command command)
        {
            // Uses the same parsing and limits as Printer.Priority.Set.
            CurrentJob.Priority = Convert.ToUInt32(command.Data.Text);
        }

        /// <summary>
        /// get this job's start time
        /// </summary>
        [CommandAttribute("/Job.StartTime.Get")]
        public void JobStartTimeGet(Command command)
        {
            command.Output = CurrentJob.StartTime.ToString();
        }

        /// <summary>
        /// set the job's daily start time
        /// </summary>
        [CommandAttribute("/Job.StartTime.Set")]
        public void JobStartTimeSet(Command command)
        {
            // Uses the same local-to-UTC time-of-day conversion as Printer.StartTime.Set, so the
            // date part of the text is dropped.
            CurrentJob.StartTime = DateTime.Parse(command.Data.Text).ToUniversalTime().TimeOfDay;
        }

        /// <summary>
        /// get the job's daily end time
        /// </summary>
        [CommandAttribute("/Job.UntilTime.Get")]
        public void JobUntilTimeGet(Command command)
        {
            command.Output = CurrentJob.UntilTime.ToString();
        }

        /// <summary>
        /// set the job's daily end time.
        /// </summary>
        [CommandAttribute("/Job.UntilTime.Set")]
        public void JobUntilTimeSet(Command command)
        {
            // Uses the same conversion as JobStartTimeSet. The Get handler returns the stored UTC
            // value.
            CurrentJob.UntilTime = DateTime.Parse(command.Data.Text).ToUniversalTime().TimeOfDay;
        }

        /// <summary>
        /// get the user to send the notification to
        /// </summary>
        [CommandAttribute("/Job.NotifyUser.Get")]
        public void JobScheduleNotifyUserGet(Command command)
        {
            // This value is also what LogException writes as the job's User attribute.
            command.Output = CurrentJob.NotifyUser;
        }

        /// <summary>
        /// set the user to send the notification to
        /// </summary>
        [CommandAttribute("/Job.NotifyUser.Set")]
        public void JobScheduleNotifyUserSet(Command command)
        {
            CurrentJob.NotifyUser = command.Data.Text;
        }

        #endregion



        /// <summary>
        /// enumerate ports on the current computer
        /// </summary>
        [CommandAttribute("/PortInformation.Get")]
        public void PortInformationGet(Command command)
        {
            // An empty server string is passed to PortInformation.Enumerate unless the computer is
            // clustered. In that case the computer name is prefixed with two backslashes, so NODE
            // becomes \\NODE.
            String server = "";
            
            if (ComputerUtility.IsClustered())
            {
                server = "\\\\" + ComputerUtility.ComputerName;
            }

            PortInformation[] ports = PortInformation.Enumerate(server);

            // A null array produces no output at all, not an empty Ports element.
            if (ports != null)
            {
                MemoryStream ms = new MemoryStream();
                XmlWriter xw = XmlWriter.Create(ms);

                xw.WriteStartDocument();

                xw.WriteStartElement("Ports");

                // Each port becomes one Port element carrying its name, monitor name and
                // description.
                foreach (PortInformation info in ports)
                {
                    xw.WriteStartElement("Port");

                    xw.WriteAttributeString("Name", info.Name);
                    xw.WriteAttributeString("MonitorName", info.MonitorName);
                    xw.WriteAttributeString("Description", info.Description);

                    xw.WriteEndElement();
                }

                xw.WriteEndElement();

                // Closing the writer flushes it. ms.ToArray still works after ms.Close, because a
                // MemoryStream keeps its buffer once closed.
                xw.Close();
                ms.Close();

                // Appended with += rather than assigned, so the XML follows any text already in
                // command.Output.
                command.Output += Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// the list of available trays or paper given many trays
        /// </summary>
        [CommandAttribute("/PaperAvailable.Get")]
        public void PaperAvailableGet(Command command)
        {
            // Needs an open printer. A null list from the printer produces no output.
            String[] pa = CurrentPrinter.PaperAvailable;
            
            if (pa != null)
            {
                MemoryStream ms = new MemoryStream();
                XmlWriter xw = XmlWriter.Create(ms);

                xw.WriteStartDocument();

                xw.WriteStartElement("PaperAvailable");

                foreach (String s in pa)
                {
                    xw.WriteStartElement("PaperEntry");

                    xw.WriteAttributeString("Name", s);

                    xw.WriteEndElement();
                }

                xw.WriteEndElement();

                xw.Close();
                ms.Close();

                // Uses the same flush, encoding and append as PortInformationGet. Each tray or
                // paper name becomes one PaperEntry element.
                command.Output += Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
