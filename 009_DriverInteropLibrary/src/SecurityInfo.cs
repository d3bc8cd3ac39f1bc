/*
 * Reads and writes parts of a named object's security descriptor as SDDL strings. It goes to the
 * object on every get and set, without caching.
 */
namespace DriverInteropLibrary;

public partial class SecurityInfo {
	
	private SecurityObjectType _objectType;
	private string _objectName;
	
	#region Constructors

	/// <summary>
	/// Runs once, before the first instance or static member is used, so privileges are enabled
	/// before any descriptor call.
	/// </summary>
	static SecurityInfo() {
		EnableSecurityPrivileges();
	}
	
	#endregion

	public SecurityInfo(string objectName, SecurityObjectType objectType) {
		this._objectName = objectName;
		this._objectType = objectType;
	}
	
	public string DACL { 
		get { 
			return this.GetNamedSecuritySDDL(4); 
		}
		set {
			this.SetNamedSecuritySDDL(4, value);
		} 
	}

	public string SACL { 
		get { 
			return this.GetNamedSecuritySDDL(8); 
		}
		set {
			this.SetNamedSecuritySDDL(8, value);
		} 
	}

	public string Owner { 
		get { 
			return this.GetNamedSecuritySDDL(1); 
		}
		set {
			this.SetNamedSecuritySDDL(1, value);
		} 
	}

	public string Group {
		get {
			return this.GetNamedSecuritySDDL(2);
		}
		set {
			this.SetNamedSecuritySDDL(2, value);
		}
	}
}
