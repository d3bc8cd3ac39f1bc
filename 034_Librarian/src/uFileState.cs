using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Librarian
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class uFileState
	{

		private string _name;

		private int _id;

		private bool _published;

		private bool _allowOnAddOrCheckIn;

		private bool _defaultOnAddAndCheckIn;

		private bool _isInUse;

		private List<int> _allowedPreviousStates = new List<int>();

		private ChangeTypes _changes;

		private bool _allowedPreviousStatesSpecified;

		/// <summary>
		/// Creates an empty instance of a FileState.
		/// </summary>
		public uFileState()
		{
			_changes = ChangeTypes.Created;
		}

		/// <summary>
		/// Creates a new instance of a FileState with the given name and ID.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="id"></param>
		public uFileState(string name, int id)
		{
			_changes = ChangeTypes.Created;
			_name = name;
			_id = id;
		}

		/// <summary>
		/// Initializes the current instance of a FileState from a FileState passed as a parameter.
		/// </summary>
		/// <param name="state"></param>
		public uFileState(Seagull.Librarian.Core.FileState state)
		{
			_changes = ChangeTypes.NoChange;
			_name = state.Name;
			_id = state.Id;
			_allowOnAddOrCheckIn = state.AllowedOnCheckIn;
			_defaultOnAddAndCheckIn = state.DefaultOnCheckIn;
			_published = state.Published;
			_isInUse = state.IsInUse;
			if (state.AllowedPreviousStates.GetLength(0) > 0)
			{
				_allowedPreviousStates.AddRange(state.AllowedPreviousStates);
				_allowedPreviousStatesSpecified = true;
			}
			else
			{
				_allowedPreviousStatesSpecified = false;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (!IsCreated)
				{
					_changes |= ChangeTypes.Renamed;
				}
				_name = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool Published
		{
			get
			{
				return _published;
			}
			set
			{
				if (!IsCreated)
				{
					_changes |= ChangeTypes.Properties;
				}
				_published = value;
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool AllowOnAddOrCheckIn
		{
			get
			{
				return _allowOnAddOrCheckIn;
			}
			set
			{
				if (!IsCreated)
				{
					_changes |= ChangeTypes.Properties;
				}
				_allowOnAddOrCheckIn = value;
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool DefaultOnAddAndCheckIn
		{
			get
			{
				return _defaultOnAddAndCheckIn;
			}
			set
			{
				if (!IsCreated)
				{
					_changes |= ChangeTypes.Properties;
				}
				_defaultOnAddAndCheckIn = value;
			}
		}

		/// <summary>
		/// Gets whether the state is in use.
		/// </summary>
		[XmlIgnore]
		public bool IsInUse
		{
			get
			{
				return _isInUse;
			}
			set
			{
				_isInUse = value;
			}
		}
		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("StateID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public int[] AllowedPreviousStates
		{
			get
			{
				return _allowedPreviousStates.ToArray();
			}
			set
			{
				if (!IsCreated)
				{
					_changes |= ChangeTypes.Properties;
				}
				_allowedPreviousStates.Clear();
				if (value.GetLength(0) > 0)
				{
					_allowedPreviousStates.AddRange(value);
					_allowedPreviousStatesSpecified = true;
				}
				else
				{
					_allowedPreviousStatesSpecified = false;
				}
			}
		}
		[System.Xml.Serialization.XmlIgnore()]
		public bool AllowedPreviousStatesSpecified
		{
			get
			{
				return _allowedPreviousStatesSpecified;
			}
			set
			{
				_allowedPreviousStatesSpecified = value;
			}
		}

		[XmlIgnore]
		public bool IsCreated
		{
			get
			{
				return (_changes & ChangeTypes.Created) == ChangeTypes.Created;
			}
		}

		[XmlIgnore]
		public bool IsRenamed
		{
			get
			{
				return (_changes & ChangeTypes.Renamed) == ChangeTypes.Renamed;
			}
		}

		[XmlIgnore]
		public bool PropertiesChanged
		{
			get
			{
				return (_changes & ChangeTypes.Properties) == ChangeTypes.Properties;
			}
		}

		public void AddAllowedPreviousState(int stateID)
		{
			if (!IsCreated)
			{
				_changes |= ChangeTypes.Properties;
			}
			if (_allowedPreviousStates == null)
			{
				_allowedPreviousStates = new List<int>();
			}
			_allowedPreviousStates.Add(stateID);
			_allowedPreviousStatesSpecified = true;
		}

		public void RemoveAllowedPreviousState(int stateID)
		{
			if (_allowedPreviousStates.Contains(stateID))
			{
				if (!IsCreated)
				{
					_changes |= ChangeTypes.Properties;
				}
				_allowedPreviousStates.Remove(stateID);
				_allowedPreviousStatesSpecified = _allowedPreviousStates.Count > 0;
			}
		}

		public void UpdateAllowedPreviousStates(Dictionary<int, int> modifiedIDsMap)
		{
			int idx;
			foreach (KeyValuePair<int, int> pair in modifiedIDsMap)
			{
				idx = _allowedPreviousStates.IndexOf(pair.Key);
				if (idx >= 0)
				{
					_allowedPreviousStates[idx] = pair.Value;
					if (!IsCreated)
					{
						_changes |= ChangeTypes.Properties;
					}
				}
			}
		}

		public bool IsAnAllowedPreviousState(int stateID)
		{
			return _allowedPreviousStates.Contains(stateID);
		}

		public void ResetChangeFlags()
		{
			_changes = ChangeTypes.NoChange;
		}

		public void SetPropertiesChanged()
		{
			_changes |= ChangeTypes.Properties;
		}

		public override string ToString()
		{
			return _name;
		}

		/// <summary>
		/// Identifies the possible change types for a file state instance ID.
		/// Changes types are usually cumulative.
		/// </summary>
		[Flags]
		private enum ChangeTypes
		{
			/// <summary>
			/// Identifies that no changes took place.
			/// </summary>
			NoChange = 0x0,

			/// <summary>
			/// Identifies that a file state instance has been created.
			/// </summary>
			Created = 0x00000001,

			/// <summary>
			/// Identifies that a file state instance has been renamed.
			/// </summary>
			Renamed = 0x00000002,

			/// <summary>
			/// Identifies that a file state instance properties have been modified.
			/// </summary>
			Properties = 0x00000004,

		}
	}
}
