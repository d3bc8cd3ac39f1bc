using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Maestro.Library.Scripting.Interpreter
{
	/// <summary>
	/// Marks a handler: "Name" runs when the element Name opens (its attributes are known), "/Name"
	/// when it closes (its text is known).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class CommandAttribute : Attribute
	{
		public CommandAttribute(string path)
		{
			Path = path;
		}

		public string Path { get; private set; }
	}

	/// <summary>
	/// Runs a script written by XScript: every element is a command handed to the handler its
	/// name is registered for. A failing command is passed to LogException and the rest of the
	/// script goes on; when an opening handler fails, the element's content is skipped.
	/// </summary>
	public class XScriptInterpreter
	{
		private Dictionary<string, MethodInfo> _handlers = new Dictionary<string, MethodInfo>();
		private Stack<Command> _commandStack = new Stack<Command>();
		private StringDictionary _variables = new StringDictionary();

		public StringDictionary Variables
		{
			get { return _variables; }
			set { _variables = value ?? new StringDictionary(); }
		}

		/// <summary>
		/// The open commands, innermost first.
		/// </summary>
		public IEnumerable<Command> CommandStack
		{
			get { return _commandStack; }
		}

		public void RegisterHandlers(Type type)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				foreach (CommandAttribute attribute in method.GetCustomAttributes(typeof(CommandAttribute), true))
				{
					_handlers[attribute.Path] = method;
				}
			}
		}

		public virtual void LogException(Exception exception, Command command)
		{
			Trace.TraceError("XScriptInterpreter   Command {0} failed: {1}\n", command.Name, exception.Message);
		}

		public void Execute(byte[] script)
		{
			using (XmlReader reader = XmlReader.Create(new MemoryStream(script), new XmlReaderSettings { IgnoreWhitespace = true }))
			{
				reader.MoveToContent();
				// The root element names the script; its content are the commands.
				if (reader.IsEmptyElement)
					return;
				int rootDepth = reader.Depth;
				reader.Read();
				while (!reader.EOF && reader.Depth > rootDepth)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						Command command = new Command();
						command.Name = reader.Name;
						bool empty = reader.IsEmptyElement;
						for (bool more = reader.MoveToFirstAttribute(); more; more = reader.MoveToNextAttribute())
							command.Attributes[reader.Name] = reader.Value;
						reader.MoveToElement();
						_commandStack.Push(command);
						if (!Run(command, command.Name, true))
						{
							_commandStack.Pop();
							reader.Skip();
							continue;
						}
						if (empty)
							Close(command);
					}
					else if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
					{
						if (_commandStack.Count > 0)
							_commandStack.Peek().Data.Text += reader.Value;
					}
					else if (reader.NodeType == XmlNodeType.EndElement && _commandStack.Count > 0)
					{
						Close(_commandStack.Peek());
					}
					reader.Read();
				}
			}
		}

		private void Close(Command command)
		{
			string name = command.Name;
			command.Name = "/" + name;
			Run(command, command.Name, false);
			if (command.Output.Length > 0)
				_variables[name] = command.Output;
			_commandStack.Pop();
		}

		// False when the command failed or is unknown.
		private bool Run(Command command, string path, bool opening)
		{
			MethodInfo handler;
			try
			{
				if (!_handlers.TryGetValue(path, out handler))
				{
					string other = opening ? "/" + path : path.Substring(1);
					if (_handlers.ContainsKey(other))
						return true;
					throw new NotSupportedException(string.Format("Unknown command '{0}'.", path.TrimStart('/')));
				}
				handler.Invoke(this, new object[] { command });
				return true;
			}
			catch (Exception exception)
			{
				if (exception is TargetInvocationException && exception.InnerException != null)
					exception = exception.InnerException;
				LogException(exception, command);
				return false;
			}
		}
	}
}
