using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using EventSystem.Configuration.Properties;

namespace EventSystem.Configuration
{
	public class EventConfiguration
	{
		private XmlDocument _eventRouterXml;
		private Assembly _messagesAssembly;
		private ResourceManager _messagesResx;

        public void SetXML(XmlDocument inputXMLDocument)
        {
            _eventRouterXml = inputXMLDocument;
        }
		
		/// <summary>
		/// Contains the assembly containing the event messages resource file.
		/// </summary>
		public Assembly MessagesAssembly
		{
			get { return _messagesAssembly; }
			set 
			{ 
				_messagesAssembly = value;

				// By convention the base file name of an assembly containing a resx
				// file must be the same as the resource file.  Therefore we can get the
				// base file name if we know the qualified resouce name of something that is
				// contained in the resource file.
				string[] resources = _messagesAssembly.GetManifestResourceNames();
				// Takes the first manifest resource, e.g. "Msgs.Strings.resources" gives base name
				// "Msgs.Strings". This throws if the assembly has no resources or the first one
				// lacks ".resources".
				string baseName = resources[0].Remove(resources[0].IndexOf(".resources"));
				_messagesResx = new ResourceManager(baseName, _messagesAssembly);
			}
		}

		public String MessagesPath 
		{
			set 
			{ 
				// Loads the assembly from a file path and then derives the resource base name the
				// same way MessagesAssembly does. Only a setter exists, so the path itself is not
				// kept.
				_messagesAssembly = Assembly.LoadFrom(value);

				// By convention the base file name of an assembly containing a resx
				// file must be the same as the resource file.  Therefore we can get the
				// base file name if we know the qualified resouce name of something that is
				// contained in the resource file.
				string[] resources = _messagesAssembly.GetManifestResourceNames();
				string baseName = resources[0].Remove(resources[0].IndexOf(".resources"));
				_messagesResx = new ResourceManager(baseName, _messagesAssembly);
			}
		}

		/// <summary>
		/// Displays the user interface editor for configuring Printer Alerts Enterprise
		/// to send the appropriate SNMP traps and make the appropriate calls to other
		/// dll's to fire other events.
		/// </summary>
		/// <param name="parent">The parent for the dialog, if null the notification dialog will be
		/// a top level dialog and will not be modal with respect to other dialogs.</param>
		/// <param name="usingPrintServerLicense">True of the current PrintServer license supports
		/// SNMP traps.</param>
		/// <returns>True if the OK or Select was pressed on the user interface.  If
		/// false the Cancel button was pressed or an internal error occured thus
		/// the configuration has not been modified.</returns>
		public bool DisplayUserInterface(IWin32Window parent, bool usingPrintServerLicense)
		{
			bool userPressedOk = false;
			
			EventConfigurationForm eventConfigForm = null;
            // The form gets the current XML and the message resources; either can be null if
            // SetXML or a messages setter was never called.
            eventConfigForm = new EventConfigurationForm(_eventRouterXml, _messagesResx, usingPrintServerLicense);
            
			DialogResult dialogResult = eventConfigForm.ShowDialog(parent);

			if (dialogResult == DialogResult.OK)
			{
				userPressedOk = true;
				// The stored XML is replaced only on OK, so Cancel leaves the previous
				// configuration untouched.
				_eventRouterXml = eventConfigForm.GetXml();
			}
			
			return userPressedOk;
		}

		/// <summary>
		/// Translates a display name from the message file to a format that meets the localization specification
		/// from the message file.
		/// </summary>
		/// <param name="untranslatedResource">The display name from the message file.</param>
		/// <returns>The localized display name.</returns>
		public string TranslateMessageResource(string untranslatedResource)
		{
			string translatedResource = null;

			try
			{
				// Any failure, including a null resource manager when no messages assembly was
				// set, a null key or a missing resource, falls back to returning the key
				// unchanged. An empty translation is treated as missing as well.
				translatedResource = _messagesResx.GetString(untranslatedResource);

				if (String.IsNullOrEmpty(translatedResource))
				{
					translatedResource = untranslatedResource;
				}
			}
			catch (Exception) //We want to catch all the exceptions that GetString throws.
			{
				translatedResource = untranslatedResource;
			}

			return translatedResource;
		}

		/// <summary>
		/// Returns the same document instance that was stored, not a copy.
		/// </summary>
		public XmlDocument GetXML()
		{
			return _eventRouterXml;
		}
	}
}
